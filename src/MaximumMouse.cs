/*
 * Zooms the object with the scroll wheel, keeping its scale between 1 and 5. It mirrors the zoom
 * on an optional slider and sets the static isChangeValue flag only on frames with wheel input.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class MaximumMouse : MonoBehaviour {
    public GameObject slider;
    float value;
    public static bool isChangeValue = false;
    float s = 1;
    void Start()
    {
       
    }

    void Update()
    {
        if (Input.GetAxis("Mouse ScrollWheel") != 0)
        {
            s = transform.localScale.x;
            s += Input.GetAxis("Mouse ScrollWheel");
            isChangeValue = true;
            // Maps scale to the slider as s / 5, while the clamped ends give 0 and 1. For example,
            // a scale of 2 plus a wheel delta of 0.5 gives s = 2.5 and a slider value of 0.5.
            value = s / 5;
            if (s >= 5)
            {
                s = 5;
                value = 1;
            }
            if (s <= 1)
            {
                s = 1;
                value = 0;
            }


            transform.localScale = new Vector3(s, s, s);
            if (slider)
            {
                slider.GetComponent<Slider>().value = value;
            }
        }
        else
        {
            isChangeValue = false;
        }
    }
}
