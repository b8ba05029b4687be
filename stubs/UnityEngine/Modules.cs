// Stand-in for Unity's modules that the scripts use: UI, video, web requests, scenes and events.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Component
    {
        public string url;
    }
}

namespace UnityEngine.Networking
{
    // Does the real GET with HttpClient.
    public class UnityWebRequest
    {
        string url;
        public bool isHttpError, isNetworkError;
        public string error;
        public DownloadHandler downloadHandler = new DownloadHandler();

        public static UnityWebRequest Get(string uri) => new UnityWebRequest { url = uri };

        public AsyncOperation SendWebRequest() => new AsyncOperation { task = Send() };

        async Task Send()
        {
            try
            {
                using HttpClient client = new HttpClient();
                HttpResponseMessage response = await client.GetAsync(url);
                downloadHandler.text = await response.Content.ReadAsStringAsync();
                isHttpError = !response.IsSuccessStatusCode;
                error = isHttpError ? "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase : null;
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e.Message;
            }
        }
    }

    public class DownloadHandler
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    // A load takes place at the end of the frame.
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex.ToString());

        /// <summary>
        /// Scene names are plain strings here, so LoadScene(1) and LoadScene("1") are the same
        /// load.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.requestedScene = sceneName;
            // Unity's LoadScene logs nothing; this stub prints each load.
            Debug.Log("LoadScene " + sceneName);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);
}
