/*
 * Swaps the web tile view for an embedded browser. Clicking this object shows the browser, loads
 * the link found by this object's name in JsonData.inforCompanysDir, hides the web view and shows
 * the exit button, which reverses all three changes.
 */
using UnityEngine;
using ZenFulcrum.EmbeddedBrowser;

public class WebBtn : MonoBehaviour
{
    /// <summary>
    /// 退出网页窗口的按钮
    /// </summary>
    public GameObject exitBtn;

    public Browser brows;
    /// <summary>
    /// 官网图
    /// </summary>
    public GameObject web;
    private void Start()
    {
        UIEventListener.Get(gameObject).onClick = ShowWebWindow;
        UIEventListener.Get(exitBtn.gameObject).onClick = HideWindow;
        exitBtn.SetActive(false);
    }

    void ShowWebWindow(GameObject go)
    {
        brows.gameObject.SetActive(true);
        // For an unknown name the browser is still shown, but no new page is loaded.
        if (JsonData.inforCompanysDir.TryGetValue(name, out var data))
        {
            brows.LoadURL(JsonData.IP + data.TextLinkaddress, true);
        }
        web.SetActive(false);
        exitBtn.SetActive(true);
    }
    void HideWindow(GameObject go)
    {
        web.SetActive(true);
        exitBtn.SetActive(false);
        brows.gameObject.SetActive(false);
    }
}
