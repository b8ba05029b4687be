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
            JsonData _Get_httpInfo = JsonMapper.ToObject(Request.downloadHandler.text);
            print(_Get_httpInfo["code"]);
            if ("200".Equals(_Get_httpInfo["code"].ToString()))
            {
                Debug.Log("发送成功");
                List<string> VideojsonList = new List<string>();
                for (int t = 0; t < _Get_httpInfo["data"].Count; t++)
                {
                    VideojsonList.Add(_Get_httpInfo["data"][t]["id"].ToString());
                }

                VideojsonList.Remove("1003"); //移除当前游戏
                string Use_Video = PlayerPrefs.GetString("GameID");
                VideojsonList.Remove(Use_Video);    //移除上一个游戏或宣传视频
                if (VideojsonList.Count == 0) yield break;

                string RandomGame = VideojsonList[UnityEngine.Random.Range(0, VideojsonList.Count)];
                PlayerPrefs.SetString("GameID", RandomGame);

                for (int i = 0; i < _Get_httpInfo["data"].Count; i++)
                {
                    if (RandomGame == _Get_httpInfo["data"][i]["id"].ToString())
                    {
                        VideoUrl = _Get_httpInfo["data"][i]["videourl"].ToString();
                        GameText.text = _Get_httpInfo["data"][i]["name"].ToString();
                        if ((_Get_httpInfo["data"][i]["androiddownloadurl"].ToString() == null) || (_Get_httpInfo["data"][i]["androiddownloadurl"].ToString() == ""))
                        {
                            _myVideoImage.SetActive(false);
                        }
                        else
                        {
                            OpenAppDownloadUrl = _Get_httpInfo["data"][i]["androiddownloadurl"].ToString();
                        }
                    }
                }

                _myVideo.url = VideoUrl;

            }
            else
            {
                Debug.Log(_Get_httpInfo["code"].ToString());
            }
        }




    }

    public void OpenOtherGame()
    {
        Application.OpenURL(OpenAppDownloadUrl);
    }






    void Update()
    {
    }


}
