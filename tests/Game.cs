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
            JsonData.stepCount = 0;
            JsonData.isChinese = true;
            Scene.Build();
            Until(() => Shown("样品/YangPin/Pages/PageCount") == "1/3");
        }

        public void Dispose()
        {
            Engine.Reset();
            server.Dispose();
        }

        protected static string Run(string command)
        {
            return Commands.Run(command);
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
        /// Runs frames until the condition holds, failing after five seconds.
        /// </summary>
        protected static void Until(Func<bool> condition)
        {
            for (int i = 0; i < 250 && !condition(); i++)
            {
                Commands.Frame();
            }
            Assert.True(condition());
        }

        protected static int Count(string text, string part)
        {
            return text.Split('\n').Count(x => x.Contains(part));
        }
    }
}
