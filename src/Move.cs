using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Rotates this model while the left button is held over the UI element named "ModelImg", and
/// scales it with the scroll wheel.
/// </summary>
public class Move : MonoBehaviour
{
    float xSpeed = 200.0f;
    float ySpeed = 200.0f;
    float zSpeed = 40.0f;

    float maxDistance = 10.0f;

    float x = 0.0f;
    float y = 0.0f;
    float normalDistance = 0.0f;
    float minDistance = 0.0f;

    float s;

    GraphicRaycaster gr;
    // Start is called before the first frame update
    void Start()
    {
        // Update relies on gr, so an object named "MainWindow(Clone)" with a GraphicRaycaster must
        // exist when Start runs. If several match, the last one found wins.
        foreach (GameObject go in GameObject.FindObjectsOfType(typeof(GameObject)))
        {
            if (go.name == "MainWindow(Clone)")
            {
                 gr= go.GetComponent<GraphicRaycaster>();
            }
        }

    }



    // Update is called once per frame
    void Update()
    {
        //鼠标拖动
        PointerEventData pointerEventData = new PointerEventData(EventSystem.current);  //实例化点击事件
        pointerEventData.position = Input.mousePosition;                                 //将点击位置的屏幕坐标赋值给点击事件
        List<RaycastResult> results = new List<RaycastResult>();                         //声明一个UI射线检测结果集

        gr.Raycast(pointerEventData, results);                                           //该方法可以将screenPosition位置信息返回results结果集中
        if (results.Count>0)                                                            //通过判断是否有返回值可判断我们的点击是否在UI上
        {
            // Only the topmost UI hit counts, so any element drawn over ModelImg blocks rotation.
            RaycastResult first = results[0];                                            //在UI限制下，检测结果集中的第一帧即为第一个物体

            if (Input.GetMouseButton(0))

            {
                if (first.gameObject.name == "ModelImg")
                {
                    x = Input.GetAxis("Mouse X") * xSpeed;
                    y = Input.GetAxis("Mouse Y") * ySpeed;
                    // Yaw uses five times the horizontal input and pitch twice the vertical, both
                    // scaled by frame time so speed does not depend on frame rate.
                    transform.Rotate(Vector3.up * 5 * -x * Time.deltaTime);
                    transform.Rotate(Vector3.right * 2 * -y * Time.deltaTime);
                }

            }
        }




        s = Input.GetAxis("Mouse ScrollWheel");
        Vector3 scale = transform.localScale;
        // Zooming in stops once x scale reaches 9.5, and zooming out where it would take x scale
        // to 0.5 or below. A wheel value of 0.1 adds 0.1 to every axis, so 1.0 becomes 1.1.
        if (transform.localScale.x < 9.5f && s > 0)
        {
            transform.localScale = new Vector3(scale.x + s, scale.y + s, scale.z + s);
        }
        else if (Input.GetAxis("Mouse ScrollWheel") < 0 && scale.x + s > 0.5f)
        {
            transform.localScale = new Vector3(scale.x + s, scale.y + s, scale.z + s);
        }


    }

}
