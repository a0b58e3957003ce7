// Plain stand-in of the engine's PlayerPrefs: not the engine. Kept in memory only.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> s_Ints = new Dictionary<string, int>();

        public static bool HasKey(string key) { return s_Ints.ContainsKey(key); }
        public static int GetInt(string key) { return s_Ints.TryGetValue(key, out int value) ? value : 0; }
        public static void SetInt(string key, int value) { s_Ints[key] = value; }
        public static void DeleteAll() { s_Ints.Clear(); }
    }
}
