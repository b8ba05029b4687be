// Stand-in for Unity's services that the scripts call: log, saved settings, random numbers, the
// application, the screen and its capture, input and buttons, waits and asynchronous operations.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SkiaSharp;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    // Kept in a file in the working directory, so a later launch sees what an earlier one stored.
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";

        static Dictionary<string, string> Load() => File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue = "") => Load().TryGetValue(key, out string value) ? value : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) => int.Parse(GetString(key, defaultValue.ToString()));

        public static void SetString(string key, string value)
        {
            Dictionary<string, string> prefs = Load();
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(p => p.Key + "\t" + p.Value));
        }

        public static void SetInt(string key, int value) => SetString(key, value.ToString());
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => maxExclusive > minInclusive ? random.Next(minInclusive, maxExclusive) : minInclusive;
    }

    public static class Application
    {
        public const string productName = "Game";

        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

        public static void Quit()
        {
            Engine.quit = true;
            Debug.Log("Quit");
        }

        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }

    // A fixed portrait screen, small enough that a five-times shot stays quick.
    public static class Screen
    {
        public const int width = 216, height = 384;
    }

    public static class ScreenCapture
    {
        // Writes a blank PNG of the screen's size times superSize.
        public static void CaptureScreenshot(string filename, int superSize)
        {
            using SKBitmap bitmap = new SKBitmap(Screen.width * superSize, Screen.height * superSize);
            bitmap.Erase(SKColors.White);
            using SKData png = bitmap.Encode(SKEncodedImageFormat.Png, 100);
            File.WriteAllBytes(filename, png.ToArray());
            Debug.Log("CaptureScreenshot " + filename);
        }
    }

    public enum KeyCode
    {
        None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.key == key;
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class GUI
    {
        // True when this frame's click lies inside the button.
        public static bool Button(Rect position, string text)
        {
            float[] c = Engine.click;
            return c != null && c[0] >= position.x && c[0] < position.x + position.width && c[1] >= position.y && c[1] < position.y + position.height;
        }
    }

    public class WaitForSeconds
    {
        internal readonly double until;

        public WaitForSeconds(float seconds) => until = Engine.Now + seconds;
    }

    public class AsyncOperation
    {
        internal Task task;

        public bool isDone => task.IsCompleted;
    }
}
