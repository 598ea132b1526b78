// The host example's two scenes, "menu" and "play", built in plain code on the engine stand-in as Unity
// would load them: each object with its components and public fields wired as the scripts in src/ use
// them. Prefabs are taken out of the scene. Art and sounds are blank placeholders that carry a name.
using UnityEngine;

/// <summary>
/// Menu and Play are builders that Engine.Load runs on each load of their scene, so every load
/// makes new objects; Awake for their scripts waits until the builder returns, and prefabs made
/// meanwhile drop out of that wait.
/// </summary>
public static class Scenes
{
    /// <summary>Starts the game as Unity does: the menu, then a first frame before the player can tap.</summary>
    public static void Start()
    {
        Engine.AddScene("menu", Menu);
        Engine.AddScene("play", Play);
        Engine.Load("menu");
        // Runs Start on each enabled script of an active object, then Update, and moves game time
        // on by 1/60 s.
        Engine.Step(1f / 60);
    }

    /// <summary>An object at x, y from its parent, showing the named sprite.</summary>
    static GameObject Obj(string name, float x, float y, string sprite = null, GameObject parent = null)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y, 0);
        // Position is set first and parenting keeps it as the local offset, so num0 at (-0.6, -1)
        // under combo at (0, 5.5) lands at (-0.6, 4.5).
        if (parent != null)
            g.transform.SetParent(parent.transform, false);
        if (sprite != null)
            g.AddComponent<SpriteRenderer>().sprite = new Sprite(sprite);
        return g;
    }

    /// <summary>
    /// The template shows a sprite of its own name at the origin; out of the scene list, it gets no
    /// Start or Update and Find cannot see it.
    /// </summary>
    static GameObject Prefab(string name) => Engine.Prefab(Obj(name, 0, 0, name));

    static GameObject SoundPrefab()
    {
        var sound = new GameObject("sound");
        sound.AddComponent<AudioSource>();
        return Engine.Prefab(sound);
    }

    static GameObject Button(string name, float x, float y, GameObject sound, GameObject parent = null)
    {
        var g = Obj(name, x, y, name, parent);
        // The BoxCollider is what lets Engine.Tap reach the button.
        g.AddComponent<BoxCollider>();
        var button = g.AddComponent<ButtonMy>();
        button.UpPic = g.GetComponent<SpriteRenderer>().sprite;
        // The down sprite drops _up and adds _down: m_btn_start_up gives m_btn_start_down, and
        // cap1, with no _up, gives cap1_down.
        button.DwonPic = new Sprite(name.Replace("_up", "") + "_down");
        button.butsound = sound;
        button.butclip = new AudioClip("click");
        return g;
    }

    static ParticleSystem Particle(string name, float y)
    {
        var g = Obj(name, 0, y, name);
        // Deactivated before the ParticleSystem is added, so look and Find skip the object while
        // it stays inactive.
        g.SetActive(false);
        return g.AddComponent<ParticleSystem>();
    }

    static void Menu()
    {
        var sound = SoundPrefab();
        var advert = new GameObject("GoogleAd");
        // PlayMy's Awake on this template is held for the end of the load and then dropped by
        // Prefab, so only copies made by Instantiate get Awake.
        advert.AddComponent<PlayMy>();
        var menu = new GameObject("menu").AddComponent<StartGame>();
        menu.GoogleAd = Engine.Prefab(advert);
        menu.LogoObj = Obj("logo", 0, 6.96f, "logo");
        menu.StartBut = Button("m_btn_start_up", 0, 2.78f, sound);
        menu.MoreBut = Button("m_btn_moreGames_up", 0, 0.1f, sound);
        menu.HightBut = Button("m_btn_highScore_up", 0, -2.65f, sound);
        menu.ShareBut = Button("m_btn_share_up", -2, -5.5f, sound);
        menu.ExitBut = Button("m_btn_exit_up", 2, -5.5f, sound);
    }

    static void Play()
    {
        var sound = SoundPrefab();
        var bottles = new GameObject[4];
        for (int type = 0; type < 4; type++)
        {
            var g = Obj("bottle" + type, 0, 0, "bottle" + type);
            var bottle = g.AddComponent<Bottle>();
            bottle.bottletype = type;
            // The smoke child goes into the prefab with its bottle; Engine.Copy rewires a copy's
            // SmokeObject to the copy's own smoke.
            bottle.SmokeObject = Obj("smoke", 0, 2.5f, "smoke", g);
            bottle.SpriteArray = new[] { new Sprite("bottle" + type + "a"), new Sprite("bottle" + type + "b"), new Sprite("bottle" + type + "c") };
            bottles[type] = Engine.Prefab(g);
        }

        var conveyor = new GameObject("conveyor").AddComponent<ManBottle>();
        conveyor.CapArray = bottles;
        // Two backgrounds 19.2 apart under the conveyor at the origin, at world (0, -1) and (19.2,
        // -1).
        conveyor.BrandList.Add(Obj("background0", 0, -1, "background", conveyor.gameObject));
        conveyor.BrandList.Add(Obj("background1", 19.2f, -1, "background", conveyor.gameObject));

        var hand = Obj("hand", 0, 8.35f, "hand").AddComponent<ControlHand>();
        conveyor.ch = hand;
        // Local y -0.5 under the hand puts the white cap at world y 7.85.
        hand.WhiteCap = Obj("whitecap", 0, -0.5f, "whitecap", hand.gameObject);
        hand.TipObj = Obj("tip", 0, 6, "tip");
        hand.BottleCap = new[] { Prefab("bottlecap0"), Prefab("bottlecap1") };
        hand.RightTip = Prefab("right");
        hand.ErrorTip = Prefab("error");
        hand.Particle = Prefab("smash");
        hand.SoundPre = sound;
        hand.moveleftac = new AudioClip("moveleft");
        hand.downac = new AudioClip("down");
        hand.colliderac = new AudioClip("collider");
        hand.failac = new AudioClip("fail");

        var tip = hand.TipScript = new GameObject("combo_tip").AddComponent<Tip>();
        tip.ComboObj = Obj("combo", 0, 5.5f, "combo");
        tip.NumObj = Obj("num0", -0.6f, -1, "digit", tip.ComboObj);
        tip.NumObj1 = Obj("num1", 0, -1, "digit", tip.ComboObj);
        tip.NumObj2 = Obj("num2", 0.6f, -1, "digit", tip.ComboObj);
        // Indexed by the digit each names: ComboNumArray[7] is digit7.
        tip.ComboNumArray = new Sprite[10];
        for (int digit = 0; digit < 10; digit++)
            tip.ComboNumArray[digit] = new Sprite("digit" + digit);
        tip.GoodPar = Particle("good", 6.5f).gameObject;
        tip.CoolPar = Particle("cool", 6.5f).gameObject;
        tip.PerfectPar = Particle("perfect", 6.5f).gameObject;
        tip.AmazingPar = Particle("amazing", 6.5f).gameObject;
        tip.GoodSd = new AudioClip("Good");
        tip.CoolSd = new AudioClip("Cool");
        tip.PerfectSd = new AudioClip("Perfect");
        tip.AmazingSd = new AudioClip("Amazing");
        tip.SoundPre = sound;

        var cap1 = Button("cap1", -2.5f, -7, sound);
        var cap2 = Button("cap2", 0, -7, sound);
        var cap3 = Button("cap3", 2.5f, -7, sound);

        var time = new GameObject("time").AddComponent<TimeCon>();
        time.TimeFill = Obj("timebar", -2.3f, -8.5f, "timebar");
        // Half width along x; the other axes keep 1.
        time.TimeFill.transform.localScale = new Vector3(0.5f, 1, 1);
        time.ScoreTxt = new GameObject("time_score").AddComponent<TextMesh>();
        // TimeCon gets only the first two cap buttons; the over panel below gets all three.
        time.ButCap1 = cap1;
        time.ButCap2 = cap2;

        // Its children are offsets from x 20: btn_replay at (-2.5, -2) lands at (17.5, -2).
        var panel = hand.overscript = Obj("over", 20, 0, "panel").AddComponent<over>();
        // The panel reuses Tip's combo object rather than a score object of its own.
        panel.ScoreObj = tip.ComboObj;
        // With no sprite name, Obj adds no SpriteRenderer, so look prints this text instead.
        panel.ScoreTxt = Obj("over_score", 0, 1, null, panel.gameObject).AddComponent<TextMesh>();
        panel.HighScore = Obj("over_best", 0, 0, null, panel.gameObject).AddComponent<TextMesh>();
        Button("btn_replay", -2.5f, -2, sound, panel.gameObject);
        Button("btn_menu", 0, -2, sound, panel.gameObject);
        Button("btn_highScore", 2.5f, -2, sound, panel.gameObject);
        panel.ButCap1 = cap1;
        panel.ButCap2 = cap2;
        panel.ButCap3 = cap3;
    }
}
