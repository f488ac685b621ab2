using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code what Unity's editor would hold: level 0 and the NPC prefab. Numbers that the
/// scripts give no default for are plain ones that keep the crowd on a 2..4 sized camera.
/// </summary>
public static class Scene
{
    public static UIManager ui;
    public static GlobalVariables globals;
    public static NPCSpawner spawner;
    public static ShotBar shotBar;
    public static BossHealthBar bossHealth;
    public static BossHandler bossHandler;
    public static WarningAnimation warning;
    public static Boss patrol;
    public static Audioness audio;

    public static void Start()
    {
        Engine.Reset();
        var prefab = new GameObject("NPC");
        Resources.Register("NPC", prefab);
        Spectator(prefab, NPC.NPCState.NEUTRAL, 0, 0);
        Engine.RegisterLevel(0, Build);
        Engine.Load(0);
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        if (parent != null) o.transform.SetParent(parent.transform);
        o.SetActive(active);
        return o;
    }

    // Half a unit square, a body to scroll it and an animator for its cheer and grump clips.
    static void Spectator(GameObject o, NPC.NPCState state, float x, float y)
    {
        o.transform.position = new Vector3(x, y, 0);
        o.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        var npc = o.AddComponent<NPC>();
        npc.myNPCState = state;
        npc.mainSprite = o.AddComponent<SpriteRenderer>();
        npc.mainAnimator = o.AddComponent<Animator>();
        npc.mainRigidbody = o.AddComponent<Rigidbody2D>();
        o.AddComponent<BoxCollider2D>();
    }

    // Shots stay active at load so they subscribe, parked far off screen until fired.
    static void Shot(string name, string tag, float direction, float parkedY)
    {
        var o = Make(name, tag: tag);
        o.transform.position = new Vector3(-100, parkedY, 0);
        o.transform.localScale = new Vector3(0.3f, 0.3f, 1);
        o.AddComponent<CircleCollider2D>();
        var shot = o.AddComponent<Shot>();
        shot.mainRigidBody = o.AddComponent<Rigidbody2D>();
        shot.shotDirection = direction;
    }

    static void Build()
    {
        var cam = Make("MainCamera", tag: "MainCamera");
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>().orthographicSize = GlobalVariables.minSize;
        cam.AddComponent<CameraZoom>();
        Make("Observer").AddComponent<Observer>();
        globals = Make("GlobalVariables").AddComponent<GlobalVariables>();
        Make("ScreenClickHandler").AddComponent<ScreenClickHandler>();

        var canvas = Make("UIManager");
        ui = canvas.AddComponent<UIManager>();
        ui.titleScreen = Make("TitleScreen", canvas);
        ui.tapScreen = Make("TapScreen", canvas, false);
        ui.playScreen = Make("PlayScreen", canvas, false);
        ui.gameOverScreen = Make("GameOverScreen", canvas, false);
        ui.scoreText = Make("ScoreText", ui.playScreen).AddComponent<Text>();
        ui.scoreText.text = "score: 0";
        ui.finalScoreText = Make("FinalScoreText", ui.gameOverScreen).AddComponent<Text>();
        ui.finalScoreText.text = "final score: 0";
        ui.fade = Make("Fade", canvas).AddComponent<Animator>();
        ui.fade.startState = "off";
        ui.fade.AddBehaviour("off", new OnGameLoaded());
        ui.fade.AddBehaviour("on", new OnGameReset());
        Make("ScoreManager").AddComponent<ScoreManager>();

        audio = Make("Audioness").AddComponent<Audioness>();
        foreach (var field in typeof(Audioness).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
            field.SetValue(audio, Make(field.Name, audio.gameObject).AddComponent<AudioSource>());
        audio.titleTheme.playOnAwake = true;

        var player = Make("Player", active: false, tag: "Player");
        player.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        player.AddComponent<CircleCollider2D>();
        player.AddComponent<InfluenceMove>();
        player.AddComponent<Scaler>();
        globals.mPlayer = player;
        Make("Gradient").AddComponent<GradientScaler>();

        var stands = Make("Spawner");
        spawner = stands.AddComponent<NPCSpawner>();
        spawner.lineGap = 0.6f;
        spawner.stadiumRadius = 3;
        spawner.spawnPosition = 4.5f;
        spawner.spawnInterval = 0.35f;
        stands.AddComponent<Pool>();
        var eater = Make("NPCEater", tag: "NPCEater");
        eater.transform.position = new Vector3(-8, 0, 0);
        eater.transform.localScale = new Vector3(1, 20, 1);
        eater.AddComponent<BoxCollider2D>();
        eater.AddComponent<NPCEater>();
        Spectator(Make("Spectator1"), NPC.NPCState.STARTUP, -1.2f, 0.6f);
        Spectator(Make("Spectator2"), NPC.NPCState.STARTUP, 0.6f, -0.6f);
        Spectator(Make("Spectator3"), NPC.NPCState.INVISIBLE, 1.5f, 1.2f);
        Spectator(Make("Spectator4"), NPC.NPCState.INVISIBLE, 2.7f, -1.2f);

        Shot("PlayerShot", "Shot", 1, -100);
        Shot("BossShot", "GrumpShot", -1, -101);
        shotBar = Make("ShotBar").AddComponent<ShotBar>();
        shotBar.slider = Make("ShotSlider", shotBar.gameObject).AddComponent<Slider>();
        bossHealth = Make("BossHealthBar").AddComponent<BossHealthBar>();
        bossHealth.mSlider = Make("BossHealthSlider", bossHealth.gameObject, false).AddComponent<Slider>();

        bossHandler = Make("BossHandler").AddComponent<BossHandler>();
        bossHealth.boss = bossHandler;
        var boss = Make("Boss", bossHandler.gameObject, false);
        boss.AddComponent<SpriteRenderer>();
        bossHandler.bossAnimator = boss.AddComponent<Animator>();
        boss.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.4f);
        boss.AddComponent<BossHitbox>();
        bossHandler.bossObject = boss;

        var sphere = Make("BonusSphere", tag: "Bonus");
        sphere.transform.localScale = new Vector3(2, 2, 1);
        sphere.AddComponent<CircleCollider2D>();
        sphere.AddComponent<Bonus>();
        globals.bonusSphere = sphere;

        warning = Make("WarningAnimation").AddComponent<WarningAnimation>();
        warning.anim = warning.gameObject.AddComponent<Animator>();
        warning.anim.startState = "hidden";
        patrol = Make("BossPatrol").AddComponent<Boss>();
        patrol.bc = patrol.gameObject.AddComponent<BoxCollider2D>();
    }
}
