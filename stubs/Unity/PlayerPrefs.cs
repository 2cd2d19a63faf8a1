/*
 * Stand-in for the Unity engine's saved settings (UnityEngine.PlayerPrefs): values are kept in a
 * text file, one "key=value" line each, so that they survive a restart.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static string _file = Path.Combine(System.AppContext.BaseDirectory, "playerprefs.txt");
        private static Dictionary<string, string> _values;

        /// <summary>The file the values live in; setting it (re)reads them, as a restart does.</summary>
        public static string FilePath
        {
            get { return _file; }
            set { _file = value; _values = null; }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (_values == null)
                    _values = File.Exists(_file)
                        ? File.ReadAllLines(_file).Select(l => l.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                return _values;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString();
            File.WriteAllLines(_file, Values.Select(p => p.Key + "=" + p.Value));
        }
    }
}
