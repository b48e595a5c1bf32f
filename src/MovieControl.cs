/*
 * Controls a video panel whose play, pause and two view-toggling buttons are bound in Start. Stop
 * switches the video's parent rect between its saved layout and a 1920 by 1080 full view, hiding
 * or showing the tree, the backgrounds and the hides list. StopFull always returns to the saved
 * layout. isFullScreen records which way the next Stop press goes, and the render texture is
 * released when the component is disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;

public class MovieControl : MonoBehaviour {
    public VideoPlayer movie;
    public GameObject playBtn, stopBtn, pauseBtn;
    public GameObject treeObj;
    public GameObject bg,bgFull;
    public List<GameObject> hides = new List<GameObject>();
    Vector2 myRectPos;
    Vector2 mysizeDelta;
    public GameObject playBtnFull, stopBtnFull, pauseBtnFull;

    public GameObject exitBtn;

    public RenderTexture renderTx;

    /// <summary>
    /// True means the next Stop press enlarges the video; Stop and StopFull each flip it.
    /// </summary>
    private bool isFullScreen = true;

    // Start is called before the first frame update
    void Start()
    {
        UIEventListener.Get(playBtn.gameObject).onClick = Play;
        UIEventListener.Get(stopBtn.gameObject).onClick = Stop;
        UIEventListener.Get(pauseBtn.gameObject).onClick = Pause;

        UIEventListener.Get(playBtnFull.gameObject).onClick = Play;
        UIEventListener.Get(stopBtnFull.gameObject).onClick = StopFull;
        UIEventListener.Get(pauseBtnFull.gameObject).onClick = Pause;

        // Saves the parent rect's starting size and position, which Stop and StopFull restore
        // from, so they must be captured before any toggle happens.
        mysizeDelta = movie.transform.parent.GetComponent<RectTransform>().sizeDelta;
        myRectPos = movie.transform.parent.GetComponent<RectTransform>().anchoredPosition;
        bgFull.SetActive(false);
        // exitBtn is optional; when it is set, clicking it deactivates this object's parent.
        if (exitBtn != null)
        {
            UIEventListener.Get(exitBtn.gameObject).onClick = HideWindow;
        }
    }

    private void HideWindow(GameObject go)
    {
        transform.parent.gameObject.SetActive(false);
    }

    private void Play(GameObject go)
    {
        movie.Play();
    }
    private void Pause(GameObject go)
    {
        movie.Pause();
    }
    private void Stop(GameObject go)
    {
        if (isFullScreen)
        {
            movie.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(1920,1080);
            movie.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            treeObj.SetActive(false);
            bg.SetActive(false);
            bgFull.SetActive(true);
            foreach (var item in hides)
            {
                item.SetActive(false);
            }
        }
        else
        {
            // Going back restores the saved size and shows tree and bg again; it does not touch
            // the anchored position or the hides list.
            movie.transform.parent.GetComponent<RectTransform>().sizeDelta = mysizeDelta;
            treeObj.SetActive(true);
            bg.SetActive(true);
            bgFull.SetActive(false);
        }
        isFullScreen = !isFullScreen;
    }

    private void StopFull(GameObject go)
    {
        movie.transform.parent.GetComponent<RectTransform>().sizeDelta = mysizeDelta;
        movie.transform.parent.GetComponent<RectTransform>().anchoredPosition = myRectPos;
        treeObj.SetActive(true);
        bg.SetActive(true);
        bgFull.SetActive(false);
        isFullScreen = !isFullScreen;
        foreach (var item in hides)
        {
            item.SetActive(true);
        }
    }

    private void OnDisable()
    {
        renderTx.Release();
    }
}
