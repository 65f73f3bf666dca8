// The start: the host's part of Unity. It loads the Game scene, runs frames at the clock's pace and reads
// typed commands from standard input, one a line (see README).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The reader thread queues standard-input lines, so the frame loop never blocks on
            // input; CompleteAdding at end of input lets the loop tell a drained, finished queue
            // from one that is only empty for now.
            BlockingCollection<string> lines = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    lines.Add(line);
                }
                lines.CompleteAdding();
            }) { IsBackground = true };
            reader.Start();

            // Set before LoadScene, which builds "Game" through Scenes.Build.
            PlayerLoop.sceneTable = Scenes.Build;
            PlayerLoop.LoadScene("Game");
            Commands commands = new Commands();
            Stopwatch clock = Stopwatch.StartNew();
            double next = 0;
            double waitUntil = 0;
            while (!PlayerLoop.quitRequested)
            {
                double now = clock.Elapsed.TotalSeconds;
                // A command is taken only once the last wait has expired, while frames keep
                // running meanwhile: "wait 2" read at 5 s sets waitUntil to 7. The continue runs
                // queued commands back to back with no frame between them.
                if (now >= waitUntil && lines.TryTake(out string command))
                {
                    waitUntil = now + commands.Run(command.Trim());
                    continue;
                }
                // Ends once input is closed, every line has been taken and the last wait is over.
                if (now >= waitUntil && lines.IsCompleted)
                {
                    break;
                }
                if (now < next)
                {
                    Thread.Sleep(Math.Max(1, (int)((next - now) * 1000)));
                    continue;
                }
                PlayerLoop.Frame();
                // next moves by a fixed step rather than from now, so after a slow stretch frames
                // run without sleeping until the clock is caught up.
                next += PlayerLoop.frameSeconds;
            }
            return 0;
        }
    }
}
