/*
 * Clicking this object opens a quit confirmation window; its cancel button hides the window, and
 * its confirm button quits the application.
 */
using UnityEngine;

public class QuitSystem : MonoBehaviour
{

    public GameObject quitWin;
    public GameObject cancelBtn;
    public GameObject enterBtn;
    void Start()
    {
        UIEventListener.Get(gameObject).onClick = QuitSystemOnClick;
        UIEventListener.Get(cancelBtn).onClick = CancelQuit;
        UIEventListener.Get(enterBtn).onClick = EnterQuit;
    }

    private void QuitSystemOnClick(GameObject go)
    {
        quitWin.SetActive(true);
    }

    private void CancelQuit(GameObject go)
    {
        quitWin.SetActive(false);
    }

    private void EnterQuit(GameObject go)
    {
        // Application.Quit has no effect in the Unity Editor, only in a built player.
        Application.Quit();
    }

}
