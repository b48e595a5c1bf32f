using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Zooms bigImage with step buttons, a jump-to-maximum button, a reset button and an optional
/// slider. Scale always runs from 1 to 5.
/// </summary>
public class UIScaleControl : MonoBehaviour
{
    private float baseScale1 = 1f;

    public GameObject add1, reduce1, bigAdd1, base1, bigImage, slider;

    private void Awake()
    {
        UIEventListener.Get(add1.gameObject).onClick = Add;
        UIEventListener.Get(reduce1.gameObject).onClick = Reduce;
        UIEventListener.Get(bigAdd1.gameObject).onClick = BigAdd;
        UIEventListener.Get(base1.gameObject).onClick = Base;

        if (slider)
        {
            slider.GetComponent<Slider>().onValueChanged.AddListener(delegate (float value) {
                // The slider maps 0..1 onto scale 1..5, so 0.5 gives 3. Nothing changes while
                // MaximumMouse.isChangeValue is set.
                if (!MaximumMouse.isChangeValue)
                    bigImage.gameObject.transform.localScale = new Vector3(value * 4 + 1, value * 4 + 1, value * 4 + 1);
            });
        }
    }

    private void OnEnable()
    {
        // Each time the view opens it starts unzoomed, but baseScale1 keeps its last value.
        bigImage.gameObject.transform.localScale = new Vector3(1, 1, 1);
        if (slider)
        {
            slider.GetComponent<Slider>().value = 0;
        }
    }

    private void Add(GameObject go)
    {
        // The clamp runs before the step, so a press at 5 gives 5.1.
        if (baseScale1 > 5)
            baseScale1 = 5;

        baseScale1 += 0.1f;
        bigImage.gameObject.transform.localScale = new Vector3(baseScale1, baseScale1, baseScale1);
    }
    private void Reduce(GameObject go)
    {
        if (baseScale1 < 1)
            baseScale1 = 1;
        baseScale1 -= 0.1f;
        bigImage.gameObject.transform.localScale = new Vector3(baseScale1, baseScale1, baseScale1);
    }
    private void BigAdd(GameObject go)
    {
        bigImage.gameObject.transform.localScale = new Vector3(5, 5, 5);
        baseScale1 = 5;
        // Setting the slider raises onValueChanged, which sets scale 1*4+1 = 5 again.
        slider.GetComponent<Slider>().value = 1;
    }
    private void Base(GameObject go)
    {
        bigImage.gameObject.transform.localScale = new Vector3(1, 1, 1);
        baseScale1 = 1f;
        // Reset also puts the picture back in the centre.
        bigImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        slider.GetComponent<Slider>().value = 0;
    }
}
