using System;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// A fresh server stand-in and a fresh main window for each test, driven by the example's
    /// commands.
    /// </summary>
    public abstract class Game : IDisposable
    {
        readonly StandInServer server;

        protected Game()
        {
            Engine.Reset();
            int port = StandInServer.FreePort();
            server = new StandInServer(port);
            JsonData.IP = "http://127.0.0.1:" + port;
            JsonData.cacheData.Clear();
            JsonData.contrastTexture.Clear();
            JsonData.ColorIsCollects.Clear();
            JsonData.ImageNames.Clear();
            JsonData.stepCount = 0;
            JsonData.isHuaWen = JsonData.isYangPin = true;
            JsonData.isChinese = English == false;
            JsonData.Viewguideprice = true;
            JsonData.Viewpricerange = false;
            Scene.Build();
            // Every top item answers ShowFirstData, so the sample books load once per top item.
            Until(() => Names("样品/YangPin/Grid").Length == 4);
            Commands.Wait(0.3f);
            Until(() => Names("样品/YangPin/Grid").Length == 4);
        }

        /// <summary>
        /// The language the game starts in.
        /// </summary>
        protected virtual bool English => false;

        public void Dispose()
        {
            Engine.Reset();
            server.Dispose();
        }

        protected static string Run(string command)
        {
            return Commands.Run(command);
        }

        /// <summary>
        /// Commands that must each find their object.
        /// </summary>
        protected static void Do(params string[] commands)
        {
            foreach (string command in commands)
            {
                Assert.Equal("", Run(command));
            }
        }

        protected static GameObject Find(string name)
        {
            return Commands.Find(name);
        }

        protected static string Url(string image)
        {
            return JsonData.IP + "/Image/" + image;
        }

        /// <summary>
        /// The names of the active children of an object.
        /// </summary>
        protected static string[] Names(string name)
        {
            GameObject go = Commands.Find(name);
            return go == null ? new string[0] : go.transform.Cast<Transform>().Where(x => x.gameObject.activeSelf).Select(x => x.name).ToArray();
        }

        protected static T Get<T>(string name) where T : Component
        {
            return Commands.Find(name).GetComponent<T>();
        }

        protected static string ColorOf(string name)
        {
            return ColorUtility.ToHtmlStringRGB(Get<UnityEngine.UI.Graphic>(name).color);
        }

        protected static string Show(string name = null)
        {
            return Run("show" + (name == null ? "" : " " + name));
        }

        /// <summary>
        /// The text of an active Text, or null.
        /// </summary>
        protected static string Shown(string name)
        {
            GameObject go = Commands.Find(name);
            return go == null ? null : go.GetComponent<UnityEngine.UI.Text>().text;
        }

        /// <summary>
        /// Runs frames until the condition holds, failing after five seconds, then one more frame
        /// so that what has just been shown has started.
        /// </summary>
        protected static void Until(Func<bool> condition)
        {
            for (int i = 0; i < 250 && !condition(); i++)
            {
                Commands.Frame();
            }
            Assert.True(condition());
            Commands.Frame();
        }

        protected static int Count(string text, string part)
        {
            return text.Split('\n').Count(x => x.Contains(part));
        }
    }
}
