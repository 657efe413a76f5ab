// The host's part: what Unity's scene files would hold. The scene list, small builder helpers, and
// the menu scenes (splash, home, level select) with their objects, tags, inspector values and
// button listeners.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

static partial class Scenes
{
    /// <summary>The game server's address (GAME_SERVER), or null to keep the scripts' defaults.</summary>
    public static string Server;

    /// <summary>
    /// Scene names map to builder delegates. The foreach variable is fresh on each pass, so "Level
    /// 1" builds Level(1, ...) and "Level 2" builds Level(2, ...).
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Splash Screen", Splash);
        Engine.RegisterScene("Home Screen", Home);
        Engine.RegisterScene("Levels Scene", Levels);
        Engine.RegisterScene("Tutorial", () => Level(0, false));
        foreach (int n in new[] { 1, 2 })
        {
            Engine.RegisterScene("Level " + n, () => Level(n, false));
            Engine.RegisterScene("Challenge Level " + n, () => Level(n, true));
        }
    }

    /// <summary>
    /// With Server set to S, Url("login", d) gives S + "/get.php?action=login". With Server null it
    /// returns d unchanged. Main trims trailing slashes, so exactly one slash separates the parts.
    /// </summary>
    static string Url(string action, string fallback) => Server == null ? fallback : Server + "/get.php?action=" + action;

    // ---- builder helpers ----
    static Vector3 V(float x, float y, float z = 0) => new Vector3(x, y, z);

    /// <summary>
    /// new GameObject(name, types) adds every listed component. SetParent with worldPositionStays =
    /// false keeps the new object's local values under the parent.
    /// </summary>
    static GameObject Make(string name, Transform parent, params Type[] types)
    {
        var go = new GameObject(name, types);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// The position is set after parenting and is a world position, so children built with At land
    /// exactly at pos whatever their parent's transform.
    /// </summary>
    static GameObject At(string name, Transform parent, Vector3 pos, params Type[] types)
    {
        var go = Make(name, parent, types);
        go.transform.position = pos;
        return go;
    }

    static GameObject Tagged(GameObject go, string tag) { go.tag = tag; return go; }
    /// <summary>
    /// Both helpers return their argument, so creation, deactivation and field assignment fit in
    /// one expression. Hide switches off the component's whole GameObject.
    /// </summary>
    static GameObject Off(GameObject go) { go.SetActive(false); return go; }
    static T Hide<T>(T c) where T : Component { c.gameObject.SetActive(false); return c; }
    /// <summary>
    /// GetComponent gives null when the component is absent, so a missing type surfaces at the
    /// first field access on the result.
    /// </summary>
    static T C<T>(this GameObject go) where T : Component => go.GetComponent<T>();

    static Text Txt(string name, Transform p, string text = "")
    {
        var t = Make(name, p, typeof(Text)).C<Text>();
        t.text = text;
        return t;
    }

    static Image Img(string name, Transform p) => Make(name, p, typeof(Image)).C<Image>();

    /// <summary>A button whose click plays the button sound, then calls the listener.</summary>
    static Button Btn(string name, Transform p, UnityAction call)
    {
        var b = Make(name, p, typeof(Image), typeof(Button)).C<Button>();
        b.onClick.AddListener(() => { if (SoundController.soundController) SoundController.soundController.sfxController.PlayButtonSound(); });
        if (call != null) b.onClick.AddListener(call);
        return b;
    }

    static GameObject Trigger(string name, Transform p, Vector3 pos, float size, string tag, params Type[] types)
    {
        var go = At(name, p, pos, types);
        // The trigger is a cube whose edge is size. A null tag leaves the object's default tag.
        var box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = Vector3.one * size;
        if (tag != null) go.tag = tag;
        return go;
    }

    /// <summary>
    /// Names run "name 1" to "name count", and each image is switched to active before the array is
    /// returned.
    /// </summary>
    static GameObject[] Set(string name, Transform p, int count, bool active) =>
        Enumerable.Range(1, count).Select(i => { var g = Img(name + " " + i, p).gameObject; g.SetActive(active); return g; }).ToArray();

    /// <summary>
    /// A blank texture gets the given name, so Program can print the sprite by name. The pivot is
    /// the centre.
    /// </summary>
    static Sprite Spr(string name, int w = 8, int h = 8) =>
        Sprite.Create(new Texture2D(w, h) { name = name }, new Rect(0, 0, w, h), new Vector2(.5f, .5f));

    static FadingController Fade(Transform p) => Make("Fade", p, typeof(Image), typeof(FadingController)).C<FadingController>();

    // ---- scenes ----
    static void Splash()
    {
        var c = Make("Canvas", null).transform;
        Txt("Title", c, "Pixel Monsters");
        // The splash controller gets its own fade under this scene's canvas, and a wait time of 1.
        var s = Make("Splash", null, typeof(SplashScreenController)).C<SplashScreenController>();
        s.fadingController = Fade(c);
        s.waitTime = 1;
    }

    /// <summary>A menu scene's manager with everything its Start reads, and the tutorial prompt.</summary>
    static MainMenuSceneManager Menu(Transform c)
    {
        // Home and Levels each call Menu, so each scene gets its own manager with its own fade,
        // texts and toggles.
        var m = Make("Menu Manager", null, typeof(MainMenuSceneManager)).C<MainMenuSceneManager>();
        m.fadingController = Fade(c);
        m.totalPointsText = Txt("Total Points", c);
        m.boosterTexts = new[] { Txt("Point Boosters", c), Txt("Power Up Boosters", c), Txt("Extra Life Boosters", c) };
        m.musicToggle = Make("Music", c, typeof(Toggle)).C<Toggle>();
        m.sfxToggle = Make("Sound", c, typeof(Toggle)).C<Toggle>();
        m.challengeLevels = new[] { 1, 2 };
        // The login URL follows the same Server rule as the other scripts' URLs.
        m.loginUrl = Url("login", m.loginUrl);
        // The panel's children are built while it is active, then the whole panel is switched off.
        // "Play Tutorial" loads the tutorial scene; "Skip Tutorial" only hides the panel.
        var tp = m.tutorialPanel = Make("Tutorial Panel", c);
        Txt("Tutorial Prompt", tp.transform, "New here? Learn the moves first.");
        Btn("Play Tutorial", tp.transform, () => m.GoToScene("Tutorial"));
        Btn("Skip Tutorial", tp.transform, () => tp.SetActive(false));
        Off(tp);
        var mon = Make("Menu Monster", c, typeof(Animator), typeof(UI_MonsterController));
        mon.C<UI_MonsterController>().mColor = characterColor.Blue;
        return m;
    }

    static void Home()
    {
        var c = Make("Canvas", null).transform;
        var m = Menu(c);
        // persistent controllers (the first of each survives every load)
        Make("Game Flow", null, typeof(GameFlowController));
        Make("Challenge Data", null, typeof(ChallengeDataController));
        Make("Booster Data", null, typeof(BoosterDataController));
        Make("Points Data", null, typeof(PointsDataController));
        Make("Level Data", null, typeof(LevelDataController));
        var snd = Make("Sound Controller", null, typeof(AudioSource), typeof(SoundController));
        snd.C<AudioSource>().clip = new AudioClip("theme");   // plays on awake
        // SFX is a child of the sound controller and is linked as its sfxController. Every Btn
        // reaches the button sound through that link.
        var sfx = Make("SFX", snd.transform, typeof(AudioSource), typeof(SFXController)).C<SFXController>();
        snd.C<SoundController>().sfxController = sfx;
        sfx.buttonSound = new AudioClip("button"); sfx.muteSound = new AudioClip("mute");
        sfx.nanoEatSound = new AudioClip("eat-point"); sfx.monsterEatSound = new AudioClip("punch-monster");
        sfx.deathByEnemySound = new AudioClip("caught"); sfx.deathByFallingSound = new AudioClip("fall");
        sfx.portalFallSound = new AudioClip("portal-fall"); sfx.portalSound = new AudioClip("portal");
        sfx.powerUpSound = new AudioClip("power-up");
        var ad = Make("Admob", null, typeof(AdmobController)).C<AdmobController>();
        ad.maxCounts = new[] { 2, 4 };
        ad.isTesting = true;
        var fb = Make("Facebook", null, typeof(FacebookController)).C<FacebookController>();
        // This controller is handed the home scene's manager, and a "Logged In" image that starts
        // off.
        fb.homeScreenManager = m;
        fb.loggedInImage = Off(Img("Logged In", c).gameObject);

        // home buttons, revealed in turn
        var delay = Make("Button Delay", c, typeof(ButtonDelay)).C<ButtonDelay>();
        delay.delayTime = .1f;
        delay.elements = new[]
        {
            Btn("Play", c, () => m.GoToScene("Levels Scene")),
            Btn("Controls", c, () => GameFlowController.gameFlowController.ToggleHeroMovement()),
            Btn("How To Play", c, () => m.tutorialPanel.SetActive(true)),
            Btn("Login", c, () => FacebookController.facebookController.LoginToFacebook()),
            Btn("Invite", c, () => FacebookController.facebookController.InviteFriends()),
            Btn("Reset", c, m.ResetData),
        }.Select(b => Off(b.gameObject)).ToArray();

        var lc = Make("Live Challenge", c, typeof(LiveChallengeController)).C<LiveChallengeController>();
        lc.challengesUrl = Url("getChallenges", lc.challengesUrl);
        lc.challengeText = Txt("Challenge Text", lc.transform);
        lc.challengeImage = Img("Challenge Image", lc.transform);
        // The challenge play button is created non-interactable. The challenge text, image and
        // button are children of the live challenge object.
        lc.playButton = Btn("Play Challenge", lc.transform, m.GoToChallengeLevel);
        lc.playButton.interactable = false;

        // the story: a scroll view whose content holds the slides, with a counter dot each
        Sprite on = Spr("dot-on"), off = Spr("dot-off");
        var story = Make("Story", c, typeof(ScrollRect), typeof(PlotSliderController)).C<PlotSliderController>();
        story.plotSlider = story.GetComponent<ScrollRect>();
        story.activeCounterSprite = on; story.inactiveCounterSprite = off;
        // Three slides, three counter dots, and a content three viewports wide.
        story.scrollNormVal = .34f;
        story.sliderCounters = Make("Counters", story.transform);
        var dots = Set("Counter", story.sliderCounters.transform, 3, true);
        var view = Make("Viewport", story.transform, typeof(RectTransform));
        var content = Make("Content", view.transform, typeof(RectTransform));
        var scroll = story.plotSlider;
        (scroll.viewport = (RectTransform)view.transform).rect = new Rect(-5, -5, 10, 10);
        (scroll.content = (RectTransform)content.transform).rect = new Rect(-5, -5, 30, 10);
        for (int i = 0; i < 3; i++)
        {
            var s = At("Slide " + (i + 1), content.transform, V(10 * i, 0), typeof(SlideController)).C<SlideController>();
            // Slide i uses dot i's Image as its counter, and the viewport as its rectangle.
            s.counterSprite = dots[i].C<Image>(); s.activeSprite = on; s.inactiveSprite = off; s.rectangle = view;
        }
        At("Stars", null, V(0, 0, 10), typeof(BackgroundMoveController)).C<BackgroundMoveController>().moveSpeed = .2f;
    }

    static void Levels()
    {
        var c = Make("Canvas", null).transform;
        var m = Menu(c);
        // Level buttons call GoToLevel with 1 and 2, matching the "Level 1" and "Level 2" scenes
        // registered above.
        Btn("Level 1", c, () => m.GoToLevel(1));
        Btn("Level 2", c, () => m.GoToLevel(2));
        Btn("Challenge", c, m.GoToChallengeLevel);
        Btn("Back", c, () => m.GoToScene("Home Screen"));
        var map = At("Map", null, V(0, 0, 1), typeof(SpriteRenderer));
        // A 2000 x 1200 blank sprite named "map" behind the camera's view at z = 1, used as the
        // pan handler's background.
        map.C<SpriteRenderer>().sprite = Spr("map", 2000, 1200);
        var cam = Tagged(At("Main Camera", null, V(0, 0, -10), typeof(Camera), typeof(CamPanHandler)), "MainCamera");
        var pan = cam.C<CamPanHandler>();
        pan.bg = map; pan.speed = .3f; pan.multiplier = .05f;
    }
}
