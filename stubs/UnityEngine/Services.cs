// Stand-in for the engine's services (UnityEngine): saved prefs, scene loading, web requests, device
// info, sign-in and leaderboard, video ads, sound, particles and collisions. What an engine service would
// show or send is printed as one line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using StandIn;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    /// <summary>Kept in memory, and in a file once the start program names one.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        public static int GetInt(string key, int defaultValue = 0) =>
            values.TryGetValue(key, out var value) && int.TryParse(value, out var number) ? number : defaultValue;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());
        public static bool HasKey(string key) => values.ContainsKey(key);
        internal static string GetString(string key) => values.TryGetValue(key, out var value) ? value : null;

        internal static void SetString(string key, string value)
        {
            values[key] = value;
            // Every set rewrites the whole file at once, while Unity writes prefs to disk on Save
            // or when the application quits.
            if (file != null) File.WriteAllLines(file, values.Select(kv => kv.Key + "=" + kv.Value));
        }

        /// <summary>
        /// Only the in-memory keys are cleared here; a file named by Load keeps them until the next
        /// SetString rewrites it. Unity's DeleteAll removes them from storage.
        /// </summary>
        public static void DeleteAll() => values.Clear();

        /// <summary>Reads the prefs kept in path and keeps them there from now on.</summary>
        public static void Load(string path)
        {
            file = path;
            if (File.Exists(path))
                foreach (var line in File.ReadAllLines(path).Where(l => l.Contains('=')))
                    values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name) => Engine.LoadAtEndOfFrame(name);
        public static AsyncOperation LoadLevelAsync(string name) => Engine.LoadAtEndOfFrame(name);
        public static void OpenURL(string url) => Engine.Log("[browser] open " + url);
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    /// <summary>A real HTTP GET, sent through the proxy that http_proxy names, if any.</summary>
    public class WWW
    {
        static readonly Dictionary<string, HttpClient> clients = new Dictionary<string, HttpClient>();
        readonly Task<string> request;

        public WWW(string url)
        {
            var proxy = Environment.GetEnvironmentVariable("http_proxy") ?? "";
            HttpClient client;
            lock (clients)
                if (!clients.TryGetValue(proxy, out client))
                    clients[proxy] = client = new HttpClient(new HttpClientHandler { UseProxy = proxy != "", Proxy = proxy != "" ? new WebProxy(proxy) : null }) { Timeout = TimeSpan.FromSeconds(10) };
            request = client.GetStringAsync(url);
        }

        public bool isDone => request.IsCompleted;
        public string text => request.IsCompletedSuccessfully ? request.Result : "";
        public string error => request.IsFaulted ? request.Exception.GetBaseException().Message : request.IsCanceled ? "timed out" : null;
        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Gives the machine's name in this stub, whereas Unity reports the device's model.
        /// </summary>
        public static string deviceModel => Environment.MachineName;
        public static string operatingSystem => RuntimeInformation.OSDescription;
    }

    public static class Social
    {
        public static LocalUser localUser { get; } = new LocalUser();
        public static void ShowLeaderboardUI() => Engine.Log("[play games] leaderboard shown");
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public float volume = 1;
        public float pitch = 1;
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class ParticleSystem : Component
    {
        public float emissionRate;
        public bool enableEmission = true;
    }

    public class SphereCollider : Component
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>Sign-in always succeeds and signs the local player in.</summary>
    public class LocalUser
    {
        public bool authenticated { get; internal set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Engine.Log("[play games] player signed in");
            callback(true);
        }
    }
}

namespace UnityEngine.Advertisements
{
    /// <summary>The video network: its ad is ready once initialised.</summary>
    public static class Advertisement
    {
        internal static bool initialized;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
            Engine.Log("[unity ads] initialised");
        }

        public static bool isReady() => initialized;
        public static void Show() => Engine.Log("[unity ads] video shown");
    }
}
