using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// 样品 grid slots, filled by MainWindow.DownImageYangPin.
/// </summary>
public class YangPinControl : MonoSingleton<YangPinControl>
{
    public List<RawImage> imgs = new List<RawImage>();

    public void UpdateImage()
    {
        MainWindow.ClearTiles(imgs);
    }
}
