/*
 * Zooms bigImage between scale 1 and 5 using step buttons, a jump-to-maximum button, a reset
 * button and an optional slider. baseScale1 holds the current scale so that the step buttons and
 * the slider listener agree.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIScaleControl : MonoBehaviour
{
    /// <summary>
    /// Current uniform scale of bigImage; the buttons keep it within 1 to 5.
    /// </summary>
    private float baseScale1 = 1f;

    public GameObject add1, reduce1, bigAdd1, base1, bigImage, slider;

    private void Awake()
    {
        UIEventListener.Get(add1.gameObject).onClick = Add;
        UIEventListener.Get(reduce1.gameObject).onClick = Reduce;
        UIEventListener.Get(bigAdd1.gameObject).onClick = BigAdd;
        UIEventListener.Get(base1.gameObject).onClick = Base;

        // The slider is optional, and every slider path is skipped when it is not assigned.
        if (slider)
        {
            slider.GetComponent<Slider>().onValueChanged.AddListener(delegate (float value) {
                // The slider maps 0..1 onto scale 1..5, so 0.5 gives 3. Nothing changes while
                // MaximumMouse.isChangeValue is set. The step buttons go on from the scale shown.
                if (!MaximumMouse.isChangeValue)
                    bigImage.gameObject.transform.localScale = new Vector3(value * 4 + 1, value * 4 + 1, value * 4 + 1);
                baseScale1 = bigImage.gameObject.transform.localScale.x;
            });
        }
    }

    private void OnEnable()
    {
        // Each time the view opens it starts unzoomed.
        bigImage.gameObject.transform.localScale = new Vector3(1, 1, 1);
        baseScale1 = 1f;
        if (slider)
        {
            slider.GetComponent<Slider>().value = 0;
        }
    }

    private void Add(GameObject go)
    {
        // The clamp runs after the step, so a press at 5 stays at 5.
        baseScale1 += 0.1f;
        if (baseScale1 > 5)
            baseScale1 = 5;

        bigImage.gameObject.transform.localScale = new Vector3(baseScale1, baseScale1, baseScale1);
    }
    private void Reduce(GameObject go)
    {
        // Lowers the scale by 0.1 and holds it at 1, mirroring Add's upper clamp.
        baseScale1 -= 0.1f;
        if (baseScale1 < 1)
            baseScale1 = 1;
        bigImage.gameObject.transform.localScale = new Vector3(baseScale1, baseScale1, baseScale1);
    }
    private void BigAdd(GameObject go)
    {
        bigImage.gameObject.transform.localScale = new Vector3(5, 5, 5);
        baseScale1 = 5;
        // Setting the slider to 1 also fires its listener, which computes 1 * 4 + 1 = 5 and keeps
        // the two in step.
        if (slider)
            slider.GetComponent<Slider>().value = 1;
    }
    private void Base(GameObject go)
    {
        bigImage.gameObject.transform.localScale = new Vector3(1, 1, 1);
        baseScale1 = 1f;
        // Unlike the other buttons, reset also moves the image back to anchored position (0, 0).
        bigImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        if (slider)
            slider.GetComponent<Slider>().value = 0;
    }
}
