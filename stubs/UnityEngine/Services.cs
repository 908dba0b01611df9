/*
 * Stand-in for the Unity engine's services: PlayerPrefs (kept in memory), Application, Debug and
 * WWW (a real download of http, https and file URLs).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static void SetString(string key, string value) { prefs[key] = value ?? ""; }
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { prefs.Remove(key); }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        /// <summary>A folder of this machine; the host may point it elsewhere.</summary>
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "unity-persistent");

        public static void OpenURL(string url)
        {
            // Nothing is opened: the URL is logged and recorded in Host.Opened, whereas Unity
            // hands it to the system's browser.
            Debug.Log("OpenURL " + url);
            Host.Opened.Add(url);
        }

        public static void Quit()
        {
            Debug.Log("Quit");
            Host.Quitted = true;
        }

        internal static void Log(string message, string stackTrace, LogType type)
        {
            Console.WriteLine(message);
            logMessageReceived?.Invoke(message, stackTrace, type);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Application.Log(message + "", "", LogType.Log); }
        /// <summary>
        /// The context is ignored; Unity uses it to link the message to that object in the editor
        /// console.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogError(object message) { Application.Log(message + "", "", LogType.Error); }
        public static void LogException(Exception exception) { Application.Log(exception.GetType().Name + ": " + exception.Message, exception.StackTrace, LogType.Exception); }
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task download;

        public WWW(string url)
        {
            download = Task.Run(() =>
            {
                try
                {
                    var uri = new Uri(url);
                    bytes = uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : client.GetByteArrayAsync(uri).GetAwaiter().GetResult();
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
            });
        }

        public bool isDone { get { return download.IsCompleted; } }
        public byte[] bytes { get; private set; }
        public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
        public string error { get; private set; }
    }
}
