/*
 * Keeps the category-book cover slots. UpdateImage hides and empties them all, and DownImageLingYu
 * downloads one cover into the given slot, then shows it labelled with the book's name in the
 * current language.
 */
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// 领域 category book covers; each cover has a child "Name".
/// </summary>
public class LinYuControl : MonoSingleton<LinYuControl>
{
    public List<RawImage> imgs = new List<RawImage>();

    public void UpdateImage()
    {
        MainWindow.ClearTiles(imgs);
    }

    public void DownImageLingYu(string url, JsonData.MaterialcategoryBookModel book, int slot)
    {
        DownLoadManager.Download(url, data =>
        {
            imgs[slot].texture = data.tx;
            imgs[slot].name = data.url;
            imgs[slot].transform.Find("Name").GetComponent<Text>().text = JsonData.isChinese ? book.BookName : book.BookName_English;
            imgs[slot].gameObject.SetActive(true);
        });
    }
}
