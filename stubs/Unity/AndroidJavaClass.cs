/*
 * Stand-in for the game's Android plugin and the device it runs on, as reached through
 * UnityEngine.AndroidJavaClass: the plugin's XxxHelper classes answer as the device would, by
 * settings on AndroidDevice; what they show is printed. An unknown class or method throws.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>The device's settings.</summary>
    public static class AndroidDevice
    {
        /// <summary>The device language's two-letter code; defaults to the machine's LANG.</summary>
        public static string Language = (Environment.GetEnvironmentVariable("LANG") ?? "").Split('_', '.')[0].ToLowerInvariant();

        public static bool Online = true;
    }

    public class AndroidJavaClass : IDisposable
    {
        private static readonly Dictionary<string, Dictionary<string, Func<object[], object>>> Helpers =
            new Dictionary<string, Dictionary<string, Func<object[], object>>>
            {
                ["LanguageHelper"] = new Dictionary<string, Func<object[], object>> { ["getLanguage"] = a => AndroidDevice.Language },
                ["InternetHelper"] = new Dictionary<string, Func<object[], object>> { ["isOnline"] = a => AndroidDevice.Online },
                ["ToastHelper"] = new Dictionary<string, Func<object[], object>> { ["toast"] = a => Show("toast: " + a[0]) },
                ["RateHelper"] = new Dictionary<string, Func<object[], object>> { ["rate"] = a => Show("rate: market://details?id=" + a[0]) },
                ["ShareHelper"] = new Dictionary<string, Func<object[], object>>
                {
                    ["share"] = a => Show("share: " + a[2] + " | " + a[1] + " | image of " + a[3] + " bytes")
                },
                ["QuitHelper"] = new Dictionary<string, Func<object[], object>>
                {
                    ["quit"] = a => { Host.Pause(true); return null; },
                    ["kill"] = a => { Host.Quit(); return null; }
                }
            };

        private readonly Dictionary<string, Func<object[], object>> _methods;
        private bool _disposed;

        public AndroidJavaClass(string className)
        {
            // Only the part after the last dot is matched, so any package prefix reaches the same
            // helper. An unknown name throws InvalidOperationException here, where Unity raises
            // AndroidJavaException.
            if (!Helpers.TryGetValue(className.Substring(className.LastIndexOf('.') + 1), out _methods))
                throw new InvalidOperationException("java.lang.ClassNotFoundException: " + className);
        }

        private static object Show(string what)
        {
            Console.WriteLine(what);
            return null;
        }

        public void CallStatic(string methodName, params object[] args) { CallStatic<object>(methodName, args); }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (_disposed) throw new ObjectDisposedException(nameof(AndroidJavaClass));
            if (!_methods.TryGetValue(methodName, out var m))
                throw new InvalidOperationException("java.lang.NoSuchMethodError: " + methodName);
            return (T)m(args);
        }

        public void Dispose() { _disposed = true; }
    }
}
