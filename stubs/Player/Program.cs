// Stand-in for the Unity player on a phone: points the game at the repository's assets, builds the first scene, runs frames and takes typed commands (click, type, wait, show, quit).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;

namespace PlayerStart
{
    /// <summary>
    /// Player [--root repo] [--work folder] [--set key=value ...]. Reads one command a line from
    /// standard input; the end of input quits. --set gives a setting of the installed package's gameDefine.
    /// </summary>
    public static class Program
    {
        static readonly BlockingCollection<string> commands = new BlockingCollection<string>();

        public static int Main(string[] args)
        {
            string root = null;
            string work = Path.Combine(Path.GetTempPath(), "game-player");
            System.Collections.Generic.List<string> settings = new System.Collections.Generic.List<string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--root") root = args[i + 1];
                else if (args[i] == "--work") work = args[i + 1];
                else if (args[i] == "--set" && args[i + 1].Contains('=')) settings.Add(args[i + 1]);
                else { Console.Error.WriteLine("usage: Player [--root repo] [--work folder] [--set key=value ...]"); return 2; }
            }
            root = Path.GetFullPath(root ?? FindRoot(Directory.GetCurrentDirectory()) ?? FindRoot(AppContext.BaseDirectory) ?? ".");
            if (!File.Exists(Path.Combine(root, "assets", "gameDefine.txt")))
            {
                Console.Error.WriteLine("assets/gameDefine.txt not found under " + root + "; pass --root");
                return 2;
            }

            // The phone: the work folder is its storage. The package installed on it is a copy of the
            // repository's assets (jar:file://<work>/package!/assets/...) whose gameDefine names the
            // phone's own absolute storage folder as the cache, as a phone build's settings do; the
            // settings (PlayerPrefs) live in the work folder too.
            work = Path.GetFullPath(work);
            Directory.CreateDirectory(work);
            Directory.SetCurrentDirectory(work);
            Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(work, "PlayerPrefs.txt"));
            string package = Path.Combine(work, "package");
            settings.Add("android_cache_path=" + Path.Combine(work, "cache") + "/");
            Install(Path.Combine(root, "assets"), Path.Combine(package, "assets"), settings);
            PlayerLoop.DataPath = package;
            PlayerLoop.BuildScene = Scenes.Build;
            PlayerLoop.ResourceProvider = Prefabs.Load;
            Console.WriteLine("Player: package " + root + "/assets installed in " + package + ", work folder " + work);

            Thread reader = new Thread(ReadCommands);
            reader.IsBackground = true;
            reader.Start();

            // The phone's Java side: the package's plug-in and the platform SDK's bridge.
            AndroidJavaObject.Register("PluginTool", () => new JavaPluginTool());
            AndroidJavaObject.Register("UnityAndroidBridge", () => new JavaUnityAndroidBridge());
            Application.LoadLevel("LoginUI");
            Run();
            PlayerPrefs.Save();
            Console.WriteLine("Player: stopped");
            return 0;
        }

        /// <summary>Copies the package's files and sets gameDefine's settings (key=value each; the cache folder is the phone's storage folder).</summary>
        static void Install(string from, string to, System.Collections.Generic.List<string> settings)
        {
            foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string dest = Path.Combine(to, Path.GetRelativePath(from, f));
                Directory.CreateDirectory(Path.GetDirectoryName(dest));
                File.Copy(f, dest, true);
            }
            string define = Path.Combine(to, "gameDefine.txt");
            string text = File.ReadAllText(define);
            foreach (string setting in settings)
            {
                string key = setting.Substring(0, setting.IndexOf('=')).Trim();
                string value = setting.Substring(setting.IndexOf('=') + 1).Trim();
                text = Regex.Replace(text, "(?m)^" + Regex.Escape(key) + @"\s*=.*$", key + " = " + value.Replace("$", "$$"));
            }
            File.WriteAllText(define, text);
        }

        static string FindRoot(string dir)
        {
            for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "assets", "gameDefine.txt"))) return d.FullName;
            return null;
        }

        static void ReadCommands()
        {
            string line;
            while ((line = Console.ReadLine()) != null) commands.Add(line);
            commands.Add("quit");
        }

        /// <summary>Runs frames about 30 times a second with the real elapsed time; after each frame it takes the next command unless a wait is running.</summary>
        static void Run()
        {
            Stopwatch clock = Stopwatch.StartNew();
            double last = 0, waitUntil = 0;
            while (!PlayerLoop.QuitRequested)
            {
                double now = clock.Elapsed.TotalSeconds;
                PlayerLoop.RunFrame((float)(now - last));
                last = now;
                string cmd;
                // One command a frame, so what a tap opens is there for the next command.
                if (now >= waitUntil && commands.TryTake(out cmd))
                {
                    Console.WriteLine("> " + cmd);
                    double wait;
                    if (!Commands.Execute(cmd, out wait)) return;
                    waitUntil = clock.Elapsed.TotalSeconds + wait;
                }
                double spare = 1.0 / 30 - (clock.Elapsed.TotalSeconds - now);
                if (spare > 0) Thread.Sleep(TimeSpan.FromSeconds(spare));
            }
        }
    }
}
