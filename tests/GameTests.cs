/*
 * Drives the game through Game.Do, as a player typing commands would. It checks the printed
 * output, the engine's state, and the files and PlayerPrefs left in the working directory. Engine
 * and the game's scripts keep static state, such as the object list, AdManager.instance and
 * canvasManager.isAudit, so the assembly attribute runs the tests one at a time. A test that
 * launches twice starts the second launch over through Engine.Reset. PlayerPrefs.txt in the same
 * directory survives, so later launches see what earlier ones stored.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using LitJson;
using SkiaSharp;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test launches the game through the start program's own code, in a new working directory and
// so with empty PlayerPrefs, and reads what it printed.
public class GameTests
{
    /// <summary>
    /// Gets everything written to Console, including Debug.Log and the stub SDKs' lines.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // xUnit makes a new instance for each test, so each test gets its own fresh directory.
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
        Console.SetOut(output);
    }

    static Game Launch(params string[] commands)
    {
        Game game = new Game();
        Array.ForEach(commands, game.Do);
        return game;
    }

    /// <summary>
    /// Draining the buffer makes each check see only what was printed since the last call.
    /// </summary>
    string Printed()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    [Fact]
    public void PrivacyPanelShowsUntilAgreedAndDisagreeingStoresNothing()
    {
        // Reset clears Engine.quit, so the second launch starts over even though the first ended
        // in quit.
        Launch("show", "disagree");
        Assert.DoesNotContain("Analytics.Start", Printed());
        Assert.True(Engine.quit);

        Launch("show", "agree");
        Assert.Contains("scene 0, privacy panel shown\nAnalytics.StartWithAppKeyAndChannelId YOUR_UMENG_APP_KEY XIAOMI", Printed());
        Assert.Equal("1", Engine.scene);

        // The third launch in the same directory passes the privacy panel by itself. It starts
        // analytics and reaches level 1 before "show" runs.
        Launch("show");
        Assert.Contains("Analytics.StartWithAppKeyAndChannelId YOUR_UMENG_APP_KEY XIAOMI\nLoadScene 1\nscene 1, AI", Printed());
    }

    [Fact]
    public void AnalyticsHearsPauseResumeAndQuitAfterALevelLoads()
    {
        Launch("agree", "pause", "resume", "quit");
        string printed = Printed();
        // The pause must be heard only after level 1 has loaded, and each later call must come
        // after the one before.
        Assert.True(printed.IndexOf("LoadScene 1") < printed.IndexOf("Analytics.onPause"));
        Assert.True(printed.IndexOf("Analytics.onPause") < printed.IndexOf("Analytics.onResume"));
        Assert.True(printed.IndexOf("Analytics.onResume") < printed.IndexOf("Analytics.onKillProcess"));
    }

    [Fact]
    public void AdManagerPreloadsEachAdWithTheNextCodeIdAndStaysSingle()
    {
        Launch();
        AdManager first = AdManager.instance;
        Assert.Equal("AdManager", first.name);
        string printed = Printed();
        Assert.Contains("激励视频广告idYOUR_REWARD_CODE_ID_1", printed);
        Assert.Contains("全屏视频广告idYOUR_FULLSCREEN_CODE_ID_1", printed);

        // Loading the reward ad raises the stored count from 0 to 1.
        first.LoadExpressRewardAd();
        Assert.Contains("广告已经加载", Printed());
        Assert.Equal(1, PlayerPrefs.GetInt("rewardvideo_show_count"));

        // Reloading the boot scene within the same launch must leave one object named "AdManager",
        // the same instance, and no new "Ads" object.
        SceneManager.LoadScene(0);
        Engine.Frame();
        Assert.Same(first, AdManager.instance);
        Assert.Single(Engine.objects, o => o.name == "AdManager");
        Assert.DoesNotContain(Engine.objects, o => o.name == "Ads");

        // A new launch reads the stored count of 1 and preloads with the second code ids.
        Launch();
        printed = Printed();
        Assert.Contains("激励视频广告idYOUR_REWARD_CODE_ID_2", printed);
        Assert.Contains("全屏视频广告idYOUR_FULLSCREEN_CODE_ID_2", printed);
    }

    [Fact]
    public void ShownVideosHandOnTheirCompletionAndLoadTheNextAd()
    {
        Launch("reward", "fullscreen");
        string printed = Printed();
        // InRange from 0 means the completion line was printed, and printed before the next reward
        // ad was preloaded.
        Assert.InRange(printed.IndexOf("reward completed: True"), 0, printed.IndexOf("激励视频广告idYOUR_REWARD_CODE_ID_2"));
        Assert.InRange(printed.IndexOf("full-screen completed"), 0, printed.IndexOf("全屏视频广告idYOUR_FULLSCREEN_CODE_ID_2"));
    }

    [Fact]
    public void AIOpponentGetsANameAndFlagFromItsLists()
    {
        Game game = Launch("agree");
        Assert.Contains(game.ai.aiUserName.text, game.ai.randomUserNames);
        Assert.Contains(game.ai.countryImg.sprite, game.ai.countryImgs);
    }

    [Fact]
    public void OnlyThePlayersFirstEntryCountsABridgeBlock()
    {
        Game game = Launch("agree");
        int count = PlayerScript.bridgeBlockCount;
        // An entering collider tagged "Enemy" leaves the count and the entered flag unchanged.
        game.Do("enter Enemy");
        Assert.Equal(count, PlayerScript.bridgeBlockCount);
        Assert.False(game.blocks.getBlockEnterState());

        game.Do("enter Player");
        // "enter Player" makes a new Player-tagged collider and counts one block. The bare "enter"
        // that follows uses the level's player and adds nothing, so the total rises by exactly
        // one.
        game.Do("enter");
        Assert.Equal(count + 1, PlayerScript.bridgeBlockCount);
        Assert.True(game.blocks.getBlockEnterState());
    }

    [Fact]
    public void PlatformStandsUnderTheSpawnerAndRespawnsAfterTwoSeconds()
    {
        Game game = Launch("agree");
        GameObject platform = Engine.objects.Single(o => o.transform.parent == game.spawner.transform);
        Assert.Equal(game.spawner.transform.position, platform.transform.position);
        Assert.Equal(game.spawner.transform.rotation, platform.transform.rotation);

        game.Do("respawn");
        game.Do("wait 1.5");
        // At 1.5 s the platform is still hidden, and by 2.1 s it is back, on either side of two
        // seconds.
        Assert.False(platform.activeSelf);
        game.Do("wait 0.6");
        Assert.True(platform.activeSelf);
    }

    [Fact]
    public void RecommendedGameComesFromTheServersListButIsNeitherThisGameNorTheLastShown()
    {
        string list = Path.Combine(AppContext.BaseDirectory, "games.json");
        JsonData games = JsonMapper.ToObject(File.ReadAllText(list))["data"];
        using HttpListener server = RecommendServer.Serve(18090, list);
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:18090");
        // The stored GameID 1001 stands for the game shown last, so the pick must differ from it
        // and from 1003.
        PlayerPrefs.SetString("GameID", "1001");
        // "wait 1" gives the web request time to finish before "open" runs.
        Game game = Launch("agree", "wait 1", "open");
        string id = PlayerPrefs.GetString("GameID");
        Assert.DoesNotContain(id, new[] { "1001", "1003" });
        JsonData picked = Enumerable.Range(0, games.Count).Select(i => games[i]).Single(g => g["id"].ToString() == id);
        Assert.Equal(picked["name"].ToString(), game.video.GameText.text);
        Assert.Equal(picked["videourl"].ToString(), game.video._myVideo.url);
        string download = picked["androiddownloadurl"].ToString();
        // The download image is shown only when the picked game has a download address.
        Assert.Equal(download != "", game.video._myVideoImage.activeSelf);
        Assert.Contains("OpenURL " + download + "\n", Printed());

        canvasManager.isAudit = true;
        game = Launch("agree", "wait 1");
        canvasManager.isAudit = false;
        // In audit mode no request is made. The text stays unset, and no response body is printed.
        Assert.Null(game.video.GameText.text);
        Assert.DoesNotContain("\"code\"", Printed());

        // A server answering code 500 must leave the text unset and the stored GameID as it was.
        // The game prints the code on a line of its own.
        File.WriteAllText("error.json", "{\"code\":500,\"data\":[]}");
        using HttpListener failing = RecommendServer.Serve(18091, "error.json");
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:18091");
        game = Launch("agree", "wait 1");
        Assert.Contains("\n500\n", Printed());
        Assert.Null(game.video.GameText.text);
        Assert.Equal(id, PlayerPrefs.GetString("GameID"));
    }

    [Fact]
    public void ScreenshotKeysWriteNumberedShotsAtOneAndFiveTimesTheScreen()
    {
        Game game = Launch("agree", "key G", "key H");
        // "key G" writes shot 0 at screen size, 216 wide. "key H" writes shot 1 at five times the
        // screen, 384 × 5 = 1920 high.
        Assert.Equal(216, SKBitmap.DecodeBounds("Game_ScreenShot-216X384-0.png").Width);
        Assert.Equal(1920, SKBitmap.DecodeBounds("Game_HIGH_ScreenShot-216X384-1.png").Height);

        // With the plain shot moved to K, "key G" writes nothing and the counter stays at 2. "key
        // K" then writes shot 2.
        game.screenShot.key = KeyCode.K;
        game.Do("key G");
        Assert.Equal(2, PlayerPrefs.GetInt("number"));
        game.Do("key K");
        Assert.True(File.Exists("Game_ScreenShot-216X384-2.png"));
    }

    [Fact]
    public void DemoMenuLoadsTheClickedButtonsScene()
    {
        // The click at 100,100 lands on no button and the scene stays "1". The click at 400,350
        // lies in the button that loads "PushDemo", for which Build creates no objects.
        Game game = Launch("agree", "click 100 100");
        Assert.Equal("1", Engine.scene);
        game.Do("click 400 350");
        Assert.Equal("PushDemo", Engine.scene);
    }
}
