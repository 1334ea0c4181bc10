/*
 * Drives the game from a console: after Scenes.Register it opens the Loading scene and runs single
 * frames until the scene name changes, echoing the loading bar's text as it goes. Then each input
 * line is a command. Most commands are followed by one frame, and every line, errors included, is
 * followed by a status line. Find and Path turn slash paths into objects and back again.
 */
using System;
using System.Globalization;
using SolbeTro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: the host's part of the game. It opens the Loading scene, prints the bar's progress,
/// then takes one command a line and prints a status line after each.
/// </summary>
public static class Program
{
    private static string progress;

    public static void Main()
    {
        Scenes.Register();
        Host.Open("Loading");
        while (Host.SceneName == "Loading")
        {
            RunFrames(1);
        }
        Console.WriteLine(Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                // An empty line gives one empty word and so the usage text; a command without its
                // argument throws IndexOutOfRangeException, which is reported below as an error.
                Command(line.Trim().Split(' '));
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
            Console.WriteLine(Status());
        }
    }

    private static void Command(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                // Seconds become frames at 60 a second, and the cast rounds toward zero, so a part
                // frame is dropped; wait returns here, skipping the extra frame that the other
                // commands get.
                RunFrames((int)(float.Parse(words[1], CultureInfo.InvariantCulture) / Host.FrameTime));
                return;
            case "click":
                Host.Click(Find(words[1]));
                break;
            case "page":
                MonoSingletonBase<UIManager>.Instance.SetPage(words[1]);
                break;
            case "settings":
                if (words[1] == "more")
                {
                    new GameSettingContext().MoreGame();
                }
                else
                {
                    new GameSettingContext().Exit();
                }
                break;
            default:
                Console.WriteLine("commands: wait SECONDS, click PATH, page NAME, settings more|exit");
                return;
        }
        // A scene load that the command asks for is carried out only in the next Host.Frame, so
        // this frame lets it take effect before the status is printed.
        RunFrames(1);
    }

    // Runs frames, printing the loading bar's text as it changes.
    private static void RunFrames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Frame();
            // Outside Loading the text stays the last one printed, so nothing new is written.
            string text = Host.SceneName == "Loading" ? Find("Canvas/LoadingPanel/Slider/Text").GetComponent<Text>().text : progress;
            if (text != progress)
            {
                progress = text;
                Console.WriteLine("Loading " + text);
            }
        }
    }

    // An object by its path from a root, as "Canvas/MainUI".
    public static GameObject Find(string path)
    {
        // This splits at the first slash only: "Canvas/LoadingPanel/Slider/Text" gives the active
        // root Canvas and the rest, which is walked through its children.
        string[] names = path.Split(new char[] { '/' }, 2);
        GameObject root = GameObject.Find(names[0]);
        return names.Length == 1 ? root : root.transform.Find(names[1]).gameObject;
    }

    public static string Path(GameObject go)
    {
        if (go == null)
        {
            return "-";
        }
        // Recursion builds the path root first, the reverse of Find; a null object gives "-".
        return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
    }

    public static string Status()
    {
        string highlight = "-", panels = "";
        if (GuideControl.Instance != null)
        {
            highlight = Path(GuideControl.Instance.scHighlightMask.maskTarget);
            for (int i = 0; i < GuideControl.Instance.transform.childCount; i++)
            {
                GameObject panel = GuideControl.Instance.transform.GetChild(i).gameObject;
                panels += panel.activeSelf ? panel.name + " " : "";
            }
        }
        // A page that has not yet been set prints as empty, since concatenating null adds nothing.
        return "scene=" + Host.SceneName + " page=" + MonoSingletonBase<ContextMgr>.Instance.UI.Page + " highlight=" + highlight
            + " panels=" + (panels == "" ? "-" : panels.Trim()) + " music=" + Music();
    }

    public static string Music()
    {
        AudioSource music = MonoSingletonBase<AudioManger>.Instance.GetComponent<AudioSource>();
        return music != null && music.isPlaying ? music.clip.name : "-";
    }
}
