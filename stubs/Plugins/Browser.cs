// Stand-in for the embedded browser package: a browser is a renderer, so this one only keeps the URL it was asked to show.
using UnityEngine;

namespace ZenFulcrum.EmbeddedBrowser
{
    public class Browser : MonoBehaviour
    {
        public string Url { get; private set; }

        public void LoadURL(string url, bool force)
        {
            Url = url;
        }
    }
}
