/*
 * Gates game entry on a stored privacy consent flag. When consent is already saved, it starts
 * analytics and loads the saved level at once. Otherwise it shows the agreement panel, whose
 * buttons either save consent and proceed the same way, or quit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class levelloader : MonoBehaviour
{
    private string isAgreed;
    public GameObject PrivacyAgreementObj;
    public int levelno;
    private void Awake()
    {
    }

    private void OnApplicationPause(bool pause)
    {
    }
    void Start()
    {
        isAgreed = PlayerPrefs.GetString("agreed", "0");
        // Defaults to 1 on first run and is used as a scene build index.
        levelno = PlayerPrefs.GetInt("level",1);
        if (isAgreed == "1")
        {
            Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "XIAOMI");
            PrivacyAgreementObj.SetActive(false);
            SceneManager.LoadScene(levelno);
        }
        else
        {
            PrivacyAgreementObj.SetActive(true);
        }
    }

    public void Agreed()
    {
        isAgreed = "1";
        // Saved so later launches skip the panel.
        PlayerPrefs.SetString("agreed", isAgreed);
        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "XIAOMI");
        SceneManager.LoadScene(levelno);
    }

    public void DisAgreed()
    {
        Application.Quit();
    }
    private string[] Messages = new[] {"忙完了没？进来跑两把？", "你的对手都准备好了，让他们见识一下你的厉害！", "是时候向对手展示一下你的绝对速度了！",
        "撞飞对手，全力冲向终点！", "休息的咋样了，上线虐虐你的对手？", "别让其他对手趁你不在得了第一！","不服就干，我的板板已经铺了40米长！"
    };
    void Update()
    {
    }
}
