using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the host as the README does, with files of the test's own, and gives what it printed.
static class Session
{
    static readonly string folder = Directory.CreateTempSubdirectory().FullName;
    public static readonly string Missing = new Uri(Path.Combine(folder, "missing")).AbsoluteUri;

    public static string File(string name, string text)
    {
        string path = Path.Combine(folder, name);
        System.IO.File.WriteAllText(path, text);
        return path;
    }

    public static string Url(string name, string text)
    {
        return new Uri(File(name, text)).AbsoluteUri;
    }

    public static string Run(string prefs, string countryUrl, string promotionUrl, params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Host.Start(prefs, countryUrl, promotionUrl);
            foreach (string command in commands)
                Host.Do(command);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    // The menu, the country asked before; no promotion list.
    public static string Menu(string prefs, params string[] commands)
    {
        return Run(prefs, Missing, Missing, new[] { "wait 0.1" }.Concat(commands).ToArray());
    }

    public static string NewPrefs(string lines = "consentCheck=1")
    {
        return File(Guid.NewGuid() + ".txt", lines);
    }

    public static GameObject Object(string name)
    {
        return Engine.objects.Single(o => o.name == name);
    }

    public static int Pref(string prefs, string key)
    {
        PlayerPrefs.path = prefs;
        return PlayerPrefs.GetInt(key, -1);
    }
}
