using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Does Unity's part: loads the main window, runs frames, and reads one command a line from
    /// standard input until quit, the end of the input, or Application.Quit.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Console.WriteLine("server: " + JsonData.IP);
            Scene.Build();
            BlockingCollection<string> lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    lines.Add(line);
                }
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();
            while (!Application.quitRequested && !lines.IsCompleted)
            {
                if (lines.TryTake(out string line))
                {
                    if (line.Trim() == "quit")
                    {
                        break;
                    }
                    Console.Write(Commands.Run(line));
                }
                else
                {
                    Commands.Frame();
                }
            }
        }
    }
}
