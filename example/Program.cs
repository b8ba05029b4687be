// The start program: plays Unity's part for the game's scripts. It builds the boot scene and, when a
// level loads, the level scene, sets their fields as a scene would, runs frames and reads one command
// a line, each what a player or the game's other scripts would do.
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Holds the scripts of the scene built last. Build sets the fields, and Do, Show and the tests
/// read them. A later load destroys the objects, but the fields keep pointing at them.
/// </summary>
public class Game
{
    public levelloader loader;
    public PlatformSpawner spawner;
    public BlockPickupCountManager blocks;
    public Collider player;
    public AINameManager ai;
    public PlayVideo video;
    public takeScreenShot screenShot;

    /// <summary>
    /// Reset clears objects and flags left by an earlier launch in the same process. buildScene
    /// must be set before LoadScene, because LoadScene only records the request. Frame then builds
    /// scene "0", runs its Awake and Start, and loops again if those ask for another scene.
    /// </summary>
    public Game()
    {
        Engine.Reset();
        Engine.buildScene = Build;
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    /// <summary>
    /// The new GameObject adds itself to Engine.objects, so the next Frame wakes the component if
    /// it is a MonoBehaviour.
    /// </summary>
    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    // A collider on a new object with that tag, as one entering a trigger.
    static Collider Tagged(string tag)
    {
        Collider collider = Add<Collider>(tag);
        collider.gameObject.tag = tag;
        return collider;
    }

    /// <summary>
    /// Scene "0" is the boot scene, and any other name that parses as an integer is a level. A name
    /// such as "PushDemo" builds nothing, so only Engine.scene changes.
    /// </summary>
    void Build(string scene)
    {
        if (scene == "0")
        {
            Add<AdManager>("Ads");
            Add<Umeng.UmengAndroidLifeCycleCallBack>("UmengAndroidLifeCycleCallBack");
            loader = Add<levelloader>("levelloader");
            loader.PrivacyAgreementObj = new GameObject("PrivacyAgreement");
        }
        else if (int.TryParse(scene, out _))
        {
            Add<GameManager>("GameManager")._PlatFormSpawn = new GameObject("Platform");
            spawner = Add<PlatformSpawner>("PlatformSpawner");
            // The spawner gets a position and rotation other than zero, so a test can tell the
            // platform copied them.
            spawner.transform.position = new Vector3 { z = 12 };
            spawner.transform.rotation = new Quaternion { y = 1 };
            blocks = Add<BlockPickupCountManager>("BlockPickup");
            player = Tagged("Player");
            player.gameObject.AddComponent<PlayerScript>();
            ai = Add<AINameManager>("AI");
            ai.aiUserName = ai.gameObject.AddComponent<TextMesh>();
            ai.countryImg = ai.gameObject.AddComponent<Image>();
            ai.randomUserNames = new[] { "Ace", "Blaze", "Comet", "Dash" };
            // Each flag is a Sprite named after its entry, and Show prints that name.
            ai.countryImgs = new[] { "cn", "us", "br" }.Select(n => new Sprite { name = n }).ToArray();
            video = Add<PlayVideo>("PlayVideo");
            video._myVideo = video.gameObject.AddComponent<VideoPlayer>();
            video.GameText = video.gameObject.AddComponent<Text>();
            video._myVideoImage = new GameObject("DownloadImage");
            screenShot = Add<takeScreenShot>("ScreenShot");
            Add<Umeng.Entry>("Entry");
        }
    }

    public void Do(string line)
    {
        // With empty words removed, a blank line gives an empty array. FirstOrDefault then yields
        // null, which falls to the default help text.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w.FirstOrDefault())
        {
            case "agree": loader.Agreed(); break;
            case "disagree": loader.DisAgreed(); break;
            // A missing argument or an unknown key name throws here, and Main prints the error.
            // Key and click last only for the frame at the end of Do, which clears them.
            case "key": Engine.key = Enum.Parse<KeyCode>(w[1]); break;
            case "click": Engine.click = new[] { float.Parse(w[1]), float.Parse(w[2]) }; break;
            // With no tag, the level's own player collider enters. With a tag, a new collider
            // object is made on each command. Send does nothing unless the script has a
            // one-argument OnTriggerEnter.
            case "enter": Engine.Send(blocks, "OnTriggerEnter", w.Length > 1 ? Tagged(w[1]) : player); break;
            case "respawn": spawner.RespawnMethod(); break;
            case "reward": AdManager.instance.ShowExpressRewardAd(verdict => Console.WriteLine("reward completed: " + verdict)); break;
            case "fullscreen": AdManager.instance.ShowExpressFullScreenVideoAd(() => Console.WriteLine("full-screen completed")); break;
            case "open": video.OpenOtherGame(); break;
            case "pause": Engine.Broadcast("OnApplicationPause", true); break;
            case "resume": Engine.Broadcast("OnApplicationPause", false); break;
            case "wait":
                // Frames run about every 10 ms of real time until the span has passed. For
                // example, "wait 1.5" gives roughly 150 frames. A span of zero or less runs none
                // here, only the frame after the switch.
                for (double end = Engine.Now + double.Parse(w[1]); Engine.Now < end; Thread.Sleep(10))
                {
                    Engine.Frame();
                }
                break;
            case "show": Show(); break;
            case "quit": Application.Quit(); break;
            default: Console.WriteLine("commands: agree | disagree | key G | key H | click X Y | enter [TAG] | respawn | reward | fullscreen | open | pause | resume | wait SECONDS | show | quit"); break;
        }
        // Every command ends with a frame, so Awake, Start, coroutines and scene loads take effect
        // before the next command. OnApplicationQuit goes out after a command that set
        // Engine.quit, and Main's loop then stops.
        Engine.Frame();
        if (Engine.quit)
        {
            Engine.Broadcast("OnApplicationQuit");
        }
    }

    void Show()
    {
        // spawner counts as false both before any level is built and after a later load destroys
        // its object.
        if (!spawner)
        {
            Console.WriteLine("scene " + Engine.scene + (loader ? ", privacy panel " + Shown(loader.PrivacyAgreementObj) : ""));
            return;
        }
        // The platform is found as the object parented to the spawner's transform.
        GameObject platform = Engine.objects.Find(o => o.transform.parent == spawner.transform);
        Console.WriteLine("scene " + Engine.scene + ", AI " + ai.aiUserName.text + " flag " + ai.countryImg.sprite.name
            + ", game " + video.GameText.text + " video " + video._myVideo.url + " download image " + Shown(video._myVideoImage)
            + ", platform " + Shown(platform) + ", bridge count " + PlayerScript.bridgeBlockCount);
    }

    static string Shown(GameObject o) => o.activeSelf ? "shown" : "hidden";

    public static void Main()
    {
        Game game = new Game();
        while (!Engine.quit)
        {
            try
            {
                // End of input reads as "quit", so piped commands end the loop.
                game.Do(Console.ReadLine() ?? "quit");
            }
            catch (Exception e)
            {
                // Messages sent through Send are invoked by reflection, which wraps a script's
                // exception. The inner one carries the script's own message.
                Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
            }
        }
    }
}
