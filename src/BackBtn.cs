using UnityEngine;

/// <summary>
/// The back button closes the view that pageState names.
/// </summary>
public class BackBtn : MonoBehaviour
{
    public static PageState pageState;

    /// <summary>
    /// 打图 the detail panel, 对比 the compare window, 打样间 the proofing room
    /// </summary>
    public GameObject daTu, duiBi, daYangJian;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = BackOnClick;
    }

    void BackOnClick(GameObject go)
    {
        switch (pageState)
        {
            case PageState.daTu:
                daTu.SetActive(false);
                break;
            case PageState.duiBi:
                duiBi.SetActive(false);
                break;
            case PageState.daYangJian:
                daYangJian.SetActive(false);
                break;
        }
    }
}
