/*
 * Unless the app is in audit mode, fetches a list of recommended games at start and picks one at
 * random that is neither this game nor the one shown last time. It then loads that game's video,
 * name and download link into the UI. The chosen id is saved in PlayerPrefs so the next run avoids
 * it, and OpenOtherGame opens the stored link.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class PlayVideo : MonoBehaviour
{
    public VideoPlayer _myVideo;
    public GameObject _myVideoImage;
    public Text GameText;

    string OpenAppDownloadUrl;
    string VideoUrl;

    void Start()
    {
        if (canvasManager.isAudit == false)
        {
            StartCoroutine(GetPlayVideo());
        }

    }

    IEnumerator GetPlayVideo()
    {
        UnityEngine.Networking.UnityWebRequest Request = UnityEngine.Networking.UnityWebRequest.Get("http://api.gamehub.example/app/kinectrecommendgame/list");

        yield return Request.SendWebRequest();

        if (Request.isHttpError || Request.isNetworkError)
        {
            Debug.Log(Request.error);
        }
        else
        {
            print(Request.downloadHandler.text);
            JsonData response = JsonMapper.ToObject(Request.downloadHandler.text);
            print(response["code"]);
            // The code is compared as text, so a numeric or a string 200 both match.
            if ("200".Equals(response["code"].ToString()))
            {
                Debug.Log("发送成功");
                List<string> gameIds = new List<string>();
                for (int t = 0; t < response["data"].Count; t++)
                {
                    gameIds.Add(response["data"][t]["id"].ToString());
                }

                gameIds.Remove("1003"); //移除当前游戏
                string lastGameId = PlayerPrefs.GetString("GameID");
                // List.Remove drops the first match only. For example, ids A, B and this game with
                // last shown B leave only A; if nothing remains, the coroutine ends and no video
                // url is set.
                gameIds.Remove(lastGameId);    //移除上一个游戏或宣传视频
                if (gameIds.Count == 0) yield break;

                string RandomGame = gameIds[UnityEngine.Random.Range(0, gameIds.Count)];
                PlayerPrefs.SetString("GameID", RandomGame);

                // A second pass finds the entry with the chosen id to copy its video url and name.
                for (int i = 0; i < response["data"].Count; i++)
                {
                    if (RandomGame == response["data"][i]["id"].ToString())
                    {
                        VideoUrl = response["data"][i]["videourl"].ToString();
                        GameText.text = response["data"][i]["name"].ToString();
                        // Without a download link the video image is hidden and OpenAppDownloadUrl
                        // keeps its previous value.
                        if ((response["data"][i]["androiddownloadurl"].ToString() == null) || (response["data"][i]["androiddownloadurl"].ToString() == ""))
                        {
                            _myVideoImage.SetActive(false);
                        }
                        else
                        {
                            OpenAppDownloadUrl = response["data"][i]["androiddownloadurl"].ToString();
                        }
                    }
                }

                _myVideo.url = VideoUrl;

            }
            else
            {
                Debug.Log(response["code"].ToString());
            }
        }




    }

    /// <summary>
    /// Opens whatever link the last successful fetch stored; before that the field is null.
    /// </summary>
    public void OpenOtherGame()
    {
        Application.OpenURL(OpenAppDownloadUrl);
    }






    void Update()
    {
    }


}
