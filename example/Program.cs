// The start: a console host that loads the scene stand-in HoikuenMainScene and runs it, doing the
// engine's part and no more. Each line read is a button click: "Method [argument]" or
// "Component.Method [argument]" calls that public method on the scene's active behaviour, as a
// button's OnClick would; "wait SECONDS" runs the game that long. After each line it runs until no
// coroutine is left, then prints the objects that were shown (+name) and hidden (-name) and the
// texts that changed. The end of input ends it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    // 名前ごとに、前に見た表示状態とテキスト
    static readonly Dictionary<string, (bool Shown, string Text)> Seen = new Dictionary<string, (bool, string)>();

    static void Main()
    {
        SceneManager.LoadScene("HoikuenMainScene");
        Diff();
        Run(Headless.Time + 120, true);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            try
            {
                if (words[0] == "wait") Run(Headless.Time + float.Parse(words[1], CultureInfo.InvariantCulture), false);
                else Click(words);
                Run(Headless.Time + 120, true);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + (e.InnerException ?? e));
            }
        }
    }

    static void Click(string[] words)
    {
        string[] name = words[0].Split('.');
        foreach (MonoBehaviour behaviour in Headless.Objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList())
        {
            if (name.Length > 1 && behaviour.GetType().Name != name[0]) continue;
            MethodInfo method = behaviour.GetType().GetMethod(name[^1], BindingFlags.Instance | BindingFlags.Public);
            if (method == null) continue;
            object[] args = method.GetParameters()
                .Select((p, i) => Convert.ChangeType(words[i + 1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            method.Invoke(behaviour, args);
            return;
        }
        Console.WriteLine("No active behaviour has " + words[0]);
    }

    // 一フレームずつ進めて、そのたびに変わったものを出す
    static void Run(double end, bool untilIdle)
    {
        do
        {
            Headless.Frame();
            Diff();
        } while (Headless.Time + 1e-6 < end && (!untilIdle || Headless.Busy));
        if (untilIdle && Headless.Busy) Console.WriteLine("(still running)");
    }

    static void Diff()
    {
        foreach (GameObject obj in Headless.Objects)
        {
            // 表示中で、透明でないものが見える
            bool shown = obj.activeSelf && (obj.GetComponent<Graphic>()?.color.a ?? 1f) > 0.001f;
            string text = obj.GetComponent<Text>()?.text;
            if (Seen.TryGetValue(obj.name, out var was))
            {
                if (was.Shown != shown) Console.WriteLine((shown ? "+" : "-") + obj.name);
                if (text != null && was.Text != text) Console.WriteLine(obj.name + ": \"" + text + "\"");
            }
            Seen[obj.name] = (shown, text);
        }
    }
}
