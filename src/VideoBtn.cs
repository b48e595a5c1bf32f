/*
 * On click, opens the video window. If this object's name is a key of
 * JsonData.inforCompanyVideosDir, it also points the window's player at that video's link for the
 * current language, under JsonData.IP.
 */
using UnityEngine;
using UnityEngine.Video;


public class VideoBtn : MonoBehaviour
{
    /// <summary>
    /// 视频窗口
    /// </summary>
    public GameObject videoWin;
   
    private void Start()
    {
        UIEventListener.Get(gameObject).onClick = ShowVideoWindow;
    }

    private void ShowVideoWindow(GameObject go)
    {
        videoWin.SetActive(true);

        // For an unknown name the window still opens, and the player's URL stays as it was.
        if (JsonData.inforCompanyVideosDir.TryGetValue(name, out var data))
        {
            if (JsonData.isChinese)
            {
                videoWin.transform.Find("Movie").Find("Video Player").GetComponent<VideoPlayer>().url = JsonData.IP + data.VideoLinkaddress;
            }
            else
            {
                videoWin.transform.Find("Movie").Find("Video Player").GetComponent<VideoPlayer>().url = JsonData.IP + data.VideoLinkaddress_English;
            }
        }
    }

}
