using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the objects of each scene in code, with the inspector fields that the scripts expect.
/// Art and sound are blank placeholders that carry only a name.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.AddScene("StageBoard", Board);
        for (int i = 1; i <= stageCount; i++) Engine.AddScene("stage" + i.ToString("00"), Stage);
        for (int i = 1; i <= stageCount; i++) Engine.AddScene("level" + i.ToString("00"), Stage);
    }

    /// <summary>unityAds.stepMax and stepInit hold entries for stages 1 to 20.</summary>
    const int stageCount = 20;

    static void Board()
    {
        var dash = Make("Dashboard").AddComponent<Dashboard>();
        dash.soundOn = Asset<Sprite>("soundOn");
        dash.soundOff = Asset<Sprite>("soundOff");
        dash.musicOn = Asset<Sprite>("musicOn");
        dash.musicOff = Asset<Sprite>("musicOff");
        dash.textureBintang = Asset<Sprite>("bintangKuning");
        dash.soundButton = Btn("sound", dash.transform, dash.setSound).gameObject.AddComponent<Image>();
        dash.musicButton = Btn("music", dash.transform, dash.setMusic).gameObject.AddComponent<Image>();
        Btn("exit", dash.transform, dash.Keluar);

        dash.TheStage = Make("TheStage").transform;
        for (int i = 1; i <= stageCount; i++)
        {
            Button button = Btn("Button", Make(i.ToString(), dash.TheStage).transform);
            button.interactable = false;
            Label("StageNum", button.transform);
            Label("HiScore", button.transform);
            Make("Lock", button.transform);
            for (int s = 1; s <= 4; s++) Make("Bintang" + s, button.transform).AddComponent<Image>();
        }
        Make("SumberMusik").AddComponent<AudioSource>();
        Make("ExitSplash").AddComponent<exitSplash>();
        Make("Keluar").AddComponent<Keluar>();
        Make("RunLevel").AddComponent<RunLevel>().stage = 3;
    }

    /// <summary>One layout for every stageNN and levelNN.</summary>
    static void Stage()
    {
        Make("SumberMusik").AddComponent<AudioSource>();

        var canvas = Make("Canvas");
        var health = canvas.AddComponent<PlayerHealth>();
        health.healthSlider = Make("EnergySlider", canvas.transform).AddComponent<Slider>();
        Label("Text", health.healthSlider.transform);
        Text defaultScore = Label("DefaultScore", canvas.transform, "10");
        defaultScore.gameObject.SetActive(false);
        Text flyingScore = Label("flyingScore", canvas.transform, "10");
        flyingScore.gameObject.AddComponent<Animator>().runtimeAnimatorController = Clip("flyScore", 1f);
        flyingScore.gameObject.SetActive(false);

        var stage = Make("Stage");
        var ads = stage.AddComponent<unityAds>();
        var util = stage.AddComponent<Util>();

        var advert = Panel("Advert", stage.transform);
        util.advert = advert.rectTransform;
        ads.goPlay = Btn("Play", advert.transform, util.Resume);
        Btn("Next", advert.transform, util.playNext);
        Btn("Home", advert.transform, ads.goHome);
        Btn("Watch", advert.transform, ads.ShowRewardedAd);
        Btn("Exchange", advert.transform, ads.Exchange);
        ads.curStage = Label("curStage", advert.transform);
        ads.rewardText = Label("rewardText", advert.transform);
        ads.StepSlider = Make("StepSlider", advert.transform).AddComponent<Slider>();
        ads.textStepMax = Label("textStepMax", advert.transform);
        ads.textStepNow = Label("textStepNow", advert.transform);
        ads.textStepRem = Label("textStepRem", advert.transform);
        ads.Tirai = Panel("Tirai", advert.transform).gameObject;
        var visit = Panel("PanelVisit", ads.Tirai.transform);
        Label("Text", visit.transform, "No plays left. Watch a video to get more.");
        visit.gameObject.SetActive(false);
        ads.Tirai.SetActive(false);

        var firstTutor = Panel("FirstTutor", stage.transform);
        Label("Text", firstTutor.transform, "Drag up from the ball to throw it into the goal");
        Btn("Button", firstTutor.transform, util.Resume);
        firstTutor.gameObject.SetActive(false);

        util.menuPanel = Panel("MenuPanel", stage.transform).rectTransform;
        var pause = Panel("MenuPause", stage.transform);
        util.menuPause = pause.rectTransform;
        Label("Text", pause.transform, "Paused");
        Btn("Resume", pause.transform, util.Resume);
        Btn("Reload", pause.transform, util.Reload);
        Btn("Back", pause.transform, util.Back);
        Btn("Home", pause.transform, util.goHome);
        util.soundButton = Btn("sound", pause.transform, util.setSound).gameObject.AddComponent<Image>();
        util.musicButton = Btn("music", pause.transform, util.setMusic).gameObject.AddComponent<Image>();
        util.soundOn = Asset<Sprite>("soundOn");
        util.soundOff = Asset<Sprite>("soundOff");
        util.musicOn = Asset<Sprite>("musicOn");
        util.musicOff = Asset<Sprite>("musicOff");

        var skor = Panel("MenuSkor", stage.transform);
        util.menuSkor = skor.rectTransform;
        for (int s = 1; s <= 4; s++) Make("Bintang (" + s + ")", skor.transform).AddComponent<Image>();
        Label("hiScore", skor.transform);
        Label("curScore", skor.transform);
        Label("Energy", skor.transform);
        Label("Pesan", skor.transform, "Out of power!").gameObject.SetActive(false);
        var buttons = Make("buttons", skor.transform).transform;
        Btn("Next", buttons, util.playNext);
        Btn("Reload", buttons, util.Reload);
        Btn("Home", buttons, util.goHome);
        foreach (var menu in new[] { util.menuPanel, util.menuPause, util.menuSkor }) menu.gameObject.SetActive(false);
        Label("warn", stage.transform);

        var splash = Make("RewardSplash", stage.transform);
        AnimationClip splashClip = Clip("rewardSplash", 1.5f).animationClips[0];
        splashClip.events = new[] { new AnimationEvent { time = 1.5f, functionName = "UpdateRewardText" } };
        splash.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { splashClip } };
        splash.AddComponent<AnimEvents>().rewardText = ads.rewardText;
        ads.rewardSplash = Label("rewardSplash", splash.transform);
        splash.SetActive(false);

        var camera = Make("Main Camera", new Vector3(0, 3, -5));
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        var wall = Solid("Wall", new Vector3(0, 1.7f, -2.5f), new Vector3(4, 1, 0.2f), "benteng");
        wall.layer = 31;

        var ball = Solid("Ball", new Vector3(0, 0.4f, 0), Vector3.one * 0.5f, "bola");
        ball.tag = "Player";
        ball.GetComponent<Renderer>().material.mainTexture = Asset<Texture>("mapOn");
        var throwing = ball.AddComponent<ikutTouch2>();
        throwing.mapOn = ball.GetComponent<Renderer>().material.mainTexture;
        throwing.mapOff = Asset<Texture>("mapOff");
        throwing.mapPusing = Asset<Texture>("mapPusing");
        throwing.penunjuk = Make("penunjuk").transform;
        throwing.scPoint = Make("scPoint").AddComponent<GUITexture>();
        throwing.swoosh = Asset<AudioClip>("swoosh");
        throwing.bentengTransparan = Asset<Material>("bentengTransparan");
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<AudioSource>();
        ball.AddComponent<MassCenter>();

        var ground = Solid("Ground", new Vector3(0, 0, 4), new Vector3(20, 0.1f, 30), "lantai");
        ground.GetComponent<Renderer>().material.mainTexture = Asset<Texture>("lantai");
        ground.AddComponent<MeshFilter>().mesh = Asset<Mesh>("Quad");
        ground.AddComponent<tilerquad>();

        var goal = Make("Goal", new Vector3(0, 0.4f, 8), Vector3.one * 1.5f);
        goal.AddComponent<Collider>().isTrigger = true;
        goal.AddComponent<AudioSource>();
        var skorGoal = goal.AddComponent<goalSkor>();
        skorGoal.mercon = Make("mercon", goal.transform).AddComponent<ParticleSystem>();
        skorGoal.mercon.gameObject.SetActive(false);
        skorGoal.flyingScore = flyingScore;
        skorGoal.DefaultScore = defaultScore;
        skorGoal.menuSkor = skor.transform;
        skorGoal.bintangKuning = Asset<Sprite>("bintangKuning");
        skorGoal.pointSound = Asset<AudioClip>("point");
        skorGoal.prizedStep = 2;

        var prizes = Make("Prizes").transform;
        Prize(prizes, new Vector3(0, 0.4f, 4), 10);
        Prize(prizes, new Vector3(2, 0.4f, 4), 20);

        var ring = Solid("Gravity", new Vector3(-4, 0.4f, 4), Vector3.one * 2, "ring");
        ring.GetComponent<Collider>().isTrigger = true;
        ring.AddComponent<gravity>();
        var core = Solid("inti", ring.transform.position, Vector3.one * 0.25f, "inti", ring.transform);
        core.GetComponent<Collider>().isTrigger = true;
        core.AddComponent<gravity>();

        var heavy = Make("Berat", new Vector3(4, 0.4f, 4), new Vector3(2, 1, 2));
        heavy.AddComponent<Collider>().isTrigger = true;
        heavy.AddComponent<UbahBerat>();

        if (Application.loadedLevelName.EndsWith("01"))
        {
            var tutorial = Make("Tutor").AddComponent<tutor>();
            tutorial.tutorBox = Make("tutorBox", tutorial.transform).transform;
            tutorial.telunjuk = Make("telunjuk", tutorial.transform).transform;
            tutorial.tutorText = Label("tutorText", tutorial.transform, "Drag up to throw the ball").transform;
        }
    }

    static void Prize(Transform parent, Vector3 position, int value)
    {
        var prize = Solid("Prize" + value, position, Vector3.one * 0.5f, "prize", parent);
        prize.AddComponent<AudioSource>();
        var gen = prize.AddComponent<prizeGen>();
        gen.prizeValue = value;
        gen.matOff = Asset<Material>("prizeOff");
        var label = Make("label", prize.transform);
        label.AddComponent<TextMesh>();
        gen.label = label.transform;
    }

    static GameObject Make(string name, Transform parent) => Make(name, default, Vector3.one, parent);

    static GameObject Make(string name, Vector3 position = default, Vector3? scale = null, Transform parent = null)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent);
        g.transform.position = position;
        g.transform.localScale = scale ?? Vector3.one;
        return g;
    }

    /// <summary>An object with a box collider and a renderer with its own material.</summary>
    static GameObject Solid(string name, Vector3 position, Vector3 scale, string material, Transform parent = null)
    {
        var g = Make(name, position, scale, parent);
        g.AddComponent<Collider>();
        g.AddComponent<MeshRenderer>().material = Asset<Material>(material);
        return g;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        var t = Make(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Panel(string name, Transform parent) => Make(name, parent).AddComponent<Image>();

    static Button Btn(string name, Transform parent, Action onClick = null)
    {
        var b = Make(name, parent).AddComponent<Button>();
        if (onClick != null) b.onClick.AddListener(onClick);
        return b;
    }

    static RuntimeAnimatorController Clip(string name, float length) =>
        new RuntimeAnimatorController { animationClips = new[] { new AnimationClip { name = name, length = length } } };

    static T Asset<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };
}
