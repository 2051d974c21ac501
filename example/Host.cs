// The console host: does the engine's part. It builds scene 0 and 1 in code, loads scene 0, runs
// frames, and reads commands until quit, the end of input, or Application.Quit:
//   press OBJECT METHOD [OBJECT...]   a public method of a component on OBJECT, as a UI button calls it
//   click OBJECT                      a left click at OBJECT's position
//   wait SECONDS                      frames for that long
//   show                              the scene's active objects
// Settings, as arguments: the prefs file, the country URL, the promotion URL.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using PistiClub;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// All state is static, so one process hosts one game: Start sets it up once, and each Do call
/// advances the same Engine.
/// </summary>
public static class Host
{
    /// <summary>
    /// Engine calls Build with only a scene number, so the URLs that Build hands to the consent and
    /// promotion components are kept here from Start.
    /// </summary>
    static string countryUrl;
    static string promotionUrl;

    public static void Main(string[] args)
    {
        // Missing arguments fall back in order. With one argument, only the prefs file is given,
        // and both URLs use the local server defaults.
        Start(args.Length > 0 ? args[0] : "prefs.txt",
            args.Length > 1 ? args[1] : "http://127.0.0.1:8000/country.json",
            args.Length > 2 ? args[2] : "http://127.0.0.1:8000/promotions.txt");
        string line;
        // The loop ends on the first of three conditions: Engine.quit set by Application.Quit
        // during a command's frames, a null line at the end of input, or a line that trims to
        // quit. Engine.quit is checked before reading, so a quit raised by the last command stops
        // without waiting for another line.
        while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            Do(line);
    }

    public static void Start(string prefsFile, string country, string promotion)
    {
        PlayerPrefs.path = prefsFile;
        countryUrl = country;
        promotionUrl = promotion;
        Engine.buildScene = Build;
        // LoadScene only marks scene 0 as pending. The Frame below finds no objects to start or
        // update, then ends by building scene 0 and calling Awake on its components, so their
        // Start runs in the first command's frame.
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    // Each command runs at least one frame.
    public static void Do(string line)
    {
        // Empty entries are dropped, so repeated spaces still separate words. An empty line gives
        // no words, FirstOrDefault yields null, and the help text is printed.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        // The command body runs inside Engine.Run. A missing word (IndexOutOfRangeException), an
        // unknown object or method (ArgumentException) or a bad number is printed, and the frame
        // loop below still runs with frames left at 1.
        Engine.Run(() =>
        {
            switch (words.FirstOrDefault())
            {
                case "press":
                    // Every word after the method name is itself an object name, looked up with
                    // Find and passed as a GameObject argument. For example, press A M B calls
                    // M(GameObject) on a component of A, with B as the argument.
                    Press(Find(words[1]), words[2], words.Skip(3).Select(Find).ToArray<object>());
                    break;
                case "click":
                    // The click is only recorded here. Scripts see it during the frame that Do
                    // always runs afterwards, and that frame then clears it.
                    Engine.Click(Find(words[1]).transform.position);
                    break;
                case "wait":
                    // Seconds become whole frames at 0.02 s each, truncated and at least one: wait
                    // 1 gives 50 frames, and wait 0.01 gives 0, which is raised to 1. The
                    // invariant culture makes the dot the decimal point.
                    frames = Math.Max(1, (int)(float.Parse(words[1], CultureInfo.InvariantCulture) / Engine.FrameTime));
                    break;
                case "show":
                    Show();
                    break;
                default:
                    Console.WriteLine("Commands: press OBJECT METHOD [OBJECT...], click OBJECT, wait SECONDS, show, quit");
                    break;
            }
        });
        for (int i = 0; i < frames; i++)
            Engine.Frame();
    }

    static GameObject Find(string name)
    {
        // Only objects in Engine.objects can be found. That list includes inactive objects but not
        // destroyed ones or those made with the parameterless constructor. With duplicate names,
        // the object created first wins.
        return Engine.objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("No object named " + name);
    }

    static void Press(GameObject target, string method, object[] arguments)
    {
        // The signature sought takes one GameObject per extra word, so an overload with other
        // parameter types never matches. With no extra words, only a parameterless public method
        // matches.
        Type[] types = arguments.Select(a => typeof(GameObject)).ToArray();
        // Components are tried in the order they were added, and the first with a matching public
        // method is invoked. An exception thrown by that method arrives wrapped in
        // TargetInvocationException, which Engine.Run unwraps before printing.
        foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
        {
            MethodInfo info = behaviour.GetType().GetMethod(method, types);
            if (info != null)
            {
                info.Invoke(behaviour, arguments);
                return;
            }
        }
        throw new ArgumentException("No method " + method + " on " + target.name);
    }

    static void Show()
    {
        // Inactive objects are skipped, so ConsentUI and ErrorText, which Build creates inactive,
        // appear here only after something activates them.
        foreach (GameObject o in Engine.objects.Where(o => o.activeSelf))
        {
            Text text = o.GetComponent<Text>();
            SpriteRenderer renderer = o.GetComponent<SpriteRenderer>();
            BoxCollider box = o.GetComponent<BoxCollider>();
            // Each line is the name, then the Text's string in quotes, the sprite name in brackets
            // and whether the BoxCollider is enabled, each part only when present. For example:
            // ErrorText "No video is ready".
            Console.WriteLine(o.name + (text != null ? " \"" + text.text + "\"" : "")
                + (renderer != null && renderer.sprite != null ? " [" + renderer.sprite.name + "]" : "")
                + (box != null ? (box.enabled ? " clickable" : " not clickable") : ""));
        }
    }

    static void Build(int scene)
    {
        // Any scene number other than 0 builds the second scene, so LoadScene(1) and any higher
        // index give the same objects.
        if (scene == 0)
        {
            // Awake on these components is deferred until Build returns, so every field assigned
            // below is already set when each component wakes.
            GDPR_Implementation consent = Add<GDPR_Implementation>("Consent");
            consent.webSiteURL = countryUrl;
            consent.loadingUI = new GameObject("Loading");
            consent.consentUI = Inactive("ConsentUI");
            consent.message = Add<Text>("Message");
            return;
        }

        GameObject ads = new GameObject("Ads");
        ads.AddComponent<GoogleMobileAdsDemoScript>();
        ads.AddComponent<AdsManager>();
        Inactive("ErrorText").AddComponent<Text>().text = "No video is ready";
        new GameObject("WatchVideoButton");
        new GameObject("WatchVideo");

        GDPR_Settings settings = Add<GDPR_Settings>("Settings");
        settings.personalizedAdsButton = new GameObject("PersonalizedAdsButton");
        settings.personalizedAdsMenu = new GameObject("PersonalizedAdsMenu");

        TraverseScreenScript sound = Add<TraverseScreenScript>("Sound");
        sound.musicAudioSource = Add<AudioSource>("Music");
        sound.soundsAudioSource = Add<AudioSource>("Sounds");
        // A single loaded clip is assigned both as the script's music clip and as the music
        // source's own clip, so both refer to the same object.
        sound.musicClips = sound.musicAudioSource.clip = Resources.Load<AudioClip>("MusicClip");
        sound.buttonClickAudioClip = Resources.Load<AudioClip>("ButtonClick");
        sound.gameWinAudioClip = Resources.Load<AudioClip>("GameWin");
        sound.gameLooseAudioClip = Resources.Load<AudioClip>("GameLoose");
        sound.cardCollectedAudioClip = Resources.Load<AudioClip>("CardCollected");
        sound.cardSwapAudioClip = Resources.Load<AudioClip>("CardSwap");
        sound.gamePlaySoundButtons = new[] { new GameObject("SoundOn"), new GameObject("SoundOff"), new GameObject("GameSoundOn"), new GameObject("GameSoundOff") };

        LanguageManager language = Add<LanguageManager>("Language");
        language.languageButtonTexts = new[] { new GameObject("EnglishLabel"), new GameObject("TurkishLabel") };
        language.classObject = new[]
        {
            new LanguageManager.TranslatedText { textGameObject = Add<Text>("PlayText"), engText = "Play", turkishText = "Oyna" },
            new LanguageManager.TranslatedText { textGameObject = Add<Text>("QuitText"), engText = "Quit", turkishText = "Çıkış" }
        };

        Add<SpinWheel>("SpinWheel");
        TelraVexAdvertisementPlugin promotion = Add<TelraVexAdvertisementPlugin>("Promotion");
        promotion.webSiteURL = promotionUrl;
        promotion.gameIDRestriction = "pisti";
        Add<GameRuleManager>("Table");
    }

    /// <summary>
    /// Each component made this way sits alone on a new scene object, and AddComponent copies the
    /// object's name onto it, so the component is named as the object is.
    /// </summary>
    static T Add<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>
    /// Inactive objects are left out by Engine's Start and Update calls, by Physics.Raycast and by
    /// the show command until they are activated.
    /// </summary>
    static GameObject Inactive(string name)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }
}
