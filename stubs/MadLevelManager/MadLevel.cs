// Replacement of Mad Level Manager: levels come from the game's configuration (Levels.txt, one "name: Type"
// a line in play order); a level's scene has its name and loads through Application.LoadLevel; the profile is kept in PlayerPrefs.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

namespace MadLevelManager
{
    public static class MadLevel
    {
        public enum Type { Other, Level, Extra }

        public static string currentLevelName { get { return Application.loadedLevelName; } }

        static readonly string[][] levels = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Levels.txt"))
            .Where(l => l.Contains(':')).Select(l => l.Split(':').Select(w => w.Trim()).ToArray()).ToArray();

        static string Next(Type type)
        {
            int current = Array.FindIndex(levels, l => l[0] == currentLevelName);
            var next = levels.Skip(current + 1).FirstOrDefault(l => l[1] == type.ToString());
            return next == null ? null : next[0];
        }

        public static bool HasNext(Type type) { return Next(type) != null; }
        public static void LoadNext(Type type) { LoadLevelByName(Next(type)); }
        public static void ReloadCurrent() { LoadLevelByName(currentLevelName); }

        public static void LoadLevelByName(string levelName)
        {
            if (!levels.Any(l => l[0] == levelName)) throw new ArgumentException("no level named " + levelName);
            Application.LoadLevel(levelName);
        }
    }

    public static class MadLevelProfile
    {
        public static void SetCompleted(string levelName, bool completed) { SetLevelBoolean(levelName, "completed", completed); }
        public static void SetLevelBoolean(string levelName, string property, bool val) { PlayerPrefs.SetInt(levelName + ":" + property, val ? 1 : 0); }
    }
}
