/*
 * Builds each scene in code for Engine.AddScene. Register pairs each scene name with a builder,
 * and each builder creates GameObjects, adds the game scripts and assigns their reference fields
 * to the objects it made. Small helpers make and parent objects, put each component on a new named
 * object, set position, scale, tag and trigger flag, and deactivate objects. The four game scenes
 * share the camera and end-of-game GUI from GameGUI, and objects meant to be copied are handed to
 * Engine.Prefab. UI methods are exposed as Buttons whose names are what Program's click command
 * looks up, so renaming a button changes the command that presses it.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds each scene as its scene file would: the objects the scripts' fields reference, wired, and a
/// Button for each public method the scene's UI calls. Inspector values keep the code's defaults
/// unless a shipped scene must differ (README.md lists those).
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.AddScene("MainScene", MainScene);
        Engine.AddScene("Games", Games);
        Engine.AddScene("Runner", Runner);
        Engine.AddScene("DotUp", DotUp);
        Engine.AddScene("FlatFlappy", FlatFlappy);
        Engine.AddScene("FrogGame", FrogGame);
    }

    /// <summary>
    /// Components passed in are added when the object is created. Positions set later through
    /// transform.position are world coordinates, whether or not there is a parent.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        if (parent) go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// Every call makes a fresh object, so each component sits alone on its own named object.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// Without a click action the Button gets no listener here, yet it still appears in show
    /// output, and click invokes an empty onClick.
    /// </summary>
    static Button Btn(string name, GameObject parent, UnityAction click = null)
    {
        Button button = Add<Button>(name, parent);
        if (click != null) button.onClick.AddListener(click);
        return button;
    }

    /// <summary>
    /// An inactive object is skipped by GameObject.Find and by Program's show and hit until
    /// something activates it.
    /// </summary>
    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Tagged MainCamera and pulled back ten units on z from the origin.
    /// </summary>
    static Camera MainCamera()
    {
        Camera camera = Add<Camera>("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0f, 0f, -10f);
        return camera;
    }

    /// <summary>
    /// The trigger flag applies only when T is a 2D or 3D collider; for other types, such as the
    /// Runner's Renderer, it is ignored. The casts go through object because T is only known to be
    /// a Behaviour.
    /// </summary>
    static T Body<T>(string name, GameObject parent, Vector3 position, Vector3 scale, string tag = "Untagged", bool trigger = false) where T : Behaviour
    {
        GameObject go = Obj(name, parent);
        go.transform.position = position;
        go.transform.localScale = scale;
        go.tag = tag;
        T body = go.AddComponent<T>();
        if (body is Collider2D) ((Collider2D)(object)body).isTrigger = trigger;
        if (body is Collider) ((Collider)(object)body).isTrigger = trigger;
        return body;
    }

    /// <summary>
    /// A gravity scale of zero means the body adds no gravity of its own; DotUp and FrogGame set
    /// gravity fields on the player scripts instead.
    /// </summary>
    static void Rigid2D(GameObject go)
    {
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
    }

    static AudioSource Sound(string name, GameObject parent)
    {
        return Add<AudioSource>(name, parent);
    }

    /// <summary>
    /// The SoundController and the AudioSource it is given share one object.
    /// </summary>
    static SoundController GameSound(string name, GameObject parent)
    {
        SoundController sound = Add<SoundController>(name, parent);
        sound.audioSource = sound.gameObject.AddComponent<AudioSource>();
        return sound;
    }

    /// <summary>The main camera with Blur (and CarJumpCamera as the shake, in FrogGame also the follow) and the GUI every game shares.</summary>
    static Camera GameGUI(bool shake)
    {
        Camera camera = MainCamera();
        camera.gameObject.AddComponent<Blur>();
        if (shake) camera.gameObject.AddComponent<CarJumpCamera>();

        GlobalGameGUI gui = Add<GlobalGameGUI>("GlobalGameGUI");
        gui.startScreen = Obj("StartScreen", gui.gameObject).transform;
        Label("TapToStart", gui.startScreen.gameObject, "Tap to start");
        gui.inGamescoreText = Label("InGameScore", gui.gameObject);
        // The end screen starts inactive, so its buttons are invisible to click and show until
        // something activates it.
        GameObject end = Hidden(Obj("EndScreen", gui.gameObject));
        end.AddComponent<Animator>();
        gui.endGame = end.transform;
        gui.scoreText = Label("Score", end);
        gui.highscoreText = Label("HighScore", end);
        // Each button is named after the method and argument it calls, and that name is what the
        // click command takes.
        Btn("ReloadGame(true)", end, () => gui.ReloadGame(true));
        Btn("GoToMainMenu", end, gui.GoToMainMenu);
        gui.shareButton = Btn("OpenTwitter", end, gui.OpenTwitter);
        gui.rateButton = Btn("RateGame", end, gui.RateGame);
        Btn("PostLeaderBoardScore", end, gui.PostLeaderBoardScore);
        gui.removeAdsButton = Btn("BuyRemoveAds", end, gui.BuyRemoveAds);
        gui.startSound = GameSound("StartSound", gui.gameObject);
        gui.midSound = GameSound("MidSound", gui.gameObject);
        gui.endSound = GameSound("EndSound", gui.gameObject);
        return camera;
    }

    static void DotUp()
    {
        // DotUp uses the shake camera, and the player's cs field reads the CarJumpCamera back from
        // it.
        Camera camera = GameGUI(true);
        DotUpGCExtender game = Add<DotUpGCExtender>("GameController");

        // The player is a 0.5-scale circle tagged Player with a gravity-free Rigidbody2D. Its pull
        // and flap come from the script's own vectors: 15 downward and 6 upward.
        DotUpPlayerController player = Body<CircleCollider2D>("Player", null, Vector3.zero, new Vector3(0.5f, 0.5f, 1f), "Player").gameObject.AddComponent<DotUpPlayerController>();
        Rigid2D(player.gameObject);
        player.gameController = game;
        player.ps = Add<ParticleSystem>("Particles", player.gameObject);
        player.audio = Sound("FlapSound", player.gameObject);
        player.audioDeath = Sound("DeathSound", player.gameObject);
        player.gravity = new Vector3(0f, -15f, 0f);
        player.flapForce = new Vector3(0f, 6f, 0f);
        player.cs = camera.GetComponent<CarJumpCamera>();

        DotUpCameraMovement follow = camera.gameObject.AddComponent<DotUpCameraMovement>();
        follow.target = player.transform;
        // The camera both follows the player and carries the background colour changer, whose
        // backgroundCamera is the camera itself.
        BackgroundColorChangeOnDeath background = camera.gameObject.AddComponent<BackgroundColorChangeOnDeath>();
        background.backgroundCamera = camera;

        DotUpTerrainGenerater terrain = Add<DotUpTerrainGenerater>("TerrainGenerator");
        terrain.bcgc = game;
        // The terrain part is a 5.6 by 0.3 trigger box registered as a prefab, and
        // DotUpTerrainPart is then added to that prefab object.
        terrain.terrainPartPrefab = Engine.Prefab(Body<BoxCollider2D>("TerrainPart", null, Vector3.zero, new Vector3(5.6f, 0.3f, 1f), "Untagged", true)).transform;
        terrain.terrainPartPrefab.gameObject.AddComponent<DotUpTerrainPart>();
        // There are two spike prefabs, 1 and 2 wide, both tagged Spike and solid rather than
        // triggers.
        terrain.terrainPartsToAvoid = new[]
        {
            Engine.Prefab(Body<BoxCollider2D>("Spike", null, Vector3.zero, new Vector3(1f, 0.5f, 1f), "Spike")).transform,
            Engine.Prefab(Body<BoxCollider2D>("Spike", null, Vector3.zero, new Vector3(2f, 0.5f, 1f), "Spike")).transform
        };
    }

    static void FlatFlappy()
    {
        // FlatFlappy passes no shake, so its camera has only Blur.
        GameGUI(false);
        FlatFlappyPlayer player = Body<BoxCollider2D>("Player", null, new Vector3(0f, 2f, 0f), new Vector3(0.5f, 0.5f, 1f), "Player").gameObject.AddComponent<FlatFlappyPlayer>();
        Rigid2D(player.gameObject);
        // The player carries an AudioSource of its own besides the FlipSound child that its audio
        // field points at.
        player.gameObject.AddComponent<AudioSource>();
        player.audio = Sound("FlipSound", player.gameObject);
        // The bounds are triggers at the origin tagged Left and Right; only their names and tags
        // tell them apart here.
        player.leftTranBound = Body<BoxCollider2D>("LeftBound", null, Vector3.zero, Vector3.one, "Left", true).transform;
        player.rightTranBound = Body<BoxCollider2D>("RightBound", null, Vector3.zero, Vector3.one, "Right", true).transform;

        // The spawner is a 10-wide trigger strip at y 7, and pipes start from the spawn point at y
        // -7, below it.
        FlatFlappySpawner spawner = Body<BoxCollider2D>("PipeSpawner", null, new Vector3(0f, 7f, 0f), new Vector3(10f, 1f, 1f), "Untagged", true).gameObject.AddComponent<FlatFlappySpawner>();
        spawner.spawnPos = Obj("PipeSpawnPoint").transform;
        spawner.spawnPos.position = new Vector3(0f, -7f, 0f);
        spawner.pipeColors = new[] { new Color(0.2f, 0.8f, 0.3f), new Color(0.9f, 0.4f, 0.2f), new Color(0.3f, 0.5f, 0.9f) };
        BoxCollider2D pipe = Body<BoxCollider2D>("Pipe", null, Vector3.zero, Vector3.one, "Terrain", true);
        Rigid2D(pipe.gameObject);
        // Each spike is 4 wide, centred at x -2.5 or 2.5 on a pipe at the origin. Together they
        // cover -4.5 to -0.5 and 0.5 to 4.5, leaving a gap 1 wide in the middle.
        foreach (float x in new[] { -2.5f, 2.5f })
        {
            Body<BoxCollider2D>("Spike", pipe.gameObject, new Vector3(x, 0f, 0f), new Vector3(4f, 0.5f, 1f), "Spike", true).gameObject.AddComponent<SpriteRenderer>();
        }
        // The pipe is registered as the prefab only after its spike children are attached.
        spawner.pipePrefab = Engine.Prefab(pipe).transform;
    }

    /// <summary>
    /// Builds one ledge prefab: a 2 by 0.5 trigger tagged Terrain, with a solid Ground child and
    /// two spike triggers at x -0.7 and 0.7, raised by 0.5.
    /// </summary>
    static Transform Ledge(string name, FrogGameTerrainPart.TerrainStyle style)
    {
        BoxCollider2D ledge = Body<BoxCollider2D>(name, null, Vector3.zero, new Vector3(2f, 0.5f, 1f), "Terrain", true);
        FrogGameTerrainPart part = ledge.gameObject.AddComponent<FrogGameTerrainPart>();
        part.myTerrainStyle = style;
        part.normalTerrain = Body<BoxCollider2D>("Ground", ledge.gameObject, Vector3.zero, Vector3.one, "Terrain").transform;
        part.normalTerrain.gameObject.AddComponent<SpriteRenderer>();
        part.spikes = new Transform[2];
        for (int i = 0; i < 2; i++)
        {
            part.spikes[i] = Body<BoxCollider2D>("Spike", ledge.gameObject, new Vector3(i == 0 ? -0.7f : 0.7f, 0.5f, 0f), new Vector3(0.3f, 1f, 1f), "Spike", true).transform;
            part.spikes[i].gameObject.AddComponent<SpriteRenderer>();
        }
        return Engine.Prefab(ledge).transform;
    }

    static void FrogGame()
    {
        // The CarJumpCamera from GameGUI(true) serves here as the follow camera, tracking the
        // player with damping 5.
        CarJumpCamera follow = GameGUI(true).GetComponent<CarJumpCamera>();
        // The player starts at y -2.45. Jump speed 10 upward and a gravity scale of 20 are set on
        // the script, while the body's own gravity stays zero.
        FrogGamePlayer player = Body<BoxCollider2D>("Player", null, new Vector3(0f, -2.45f, 0f), new Vector3(0.5f, 0.5f, 1f), "Player").gameObject.AddComponent<FrogGamePlayer>();
        Rigid2D(player.gameObject);
        player.jumpspeed = new Vector3(0f, 10f, 0f);
        player.gravityScale = 20f;
        player.rayLength = 0.6f;
        player.mySpriteRenderer = Add<SpriteRenderer>("Sprite", player.gameObject);
        player.psDeath = Add<ParticleSystem>("DeathParticles", player.gameObject);
        player.jumpSound = Sound("JumpSound", player.gameObject);
        player.deathSound = Sound("DeathSound", player.gameObject);
        follow.target = player.transform;
        follow.damping = 5f;

        FrogGameSpawner spawner = Add<FrogGameSpawner>("TerrainSpawner");
        player.spawner = spawner;
        // There is one left-style and one right-style ledge prefab, with terrain and spawn offsets
        // of -3 and 2.5.
        spawner.terrainPrefabs = new[] { Ledge("LedgeLeft", FrogGameTerrainPart.TerrainStyle.Left), Ledge("LedgeRight", FrogGameTerrainPart.TerrainStyle.Right) };
        spawner.terrainYOffset = -3f;
        spawner.spawnPosYOffset = 2.5f;
        // The walls are solid, untagged 1 by 20 boxes at the origin.
        spawner.leftCol = Body<BoxCollider2D>("LeftWall", null, Vector3.zero, new Vector3(1f, 20f, 1f));
        spawner.rightCol = Body<BoxCollider2D>("RightWall", null, Vector3.zero, new Vector3(1f, 20f, 1f));
    }

    /// <summary>
    /// Makes a 3D collider body carrying script T and registers it as a prefab. The result is typed
    /// ObjBase whichever T was used.
    /// </summary>
    static ObjBase Pooled<T>(string name, Vector3 scale, bool trigger) where T : ObjBase
    {
        Collider body = Body<Collider>(name, null, Vector3.zero, scale, "Untagged", trigger);
        return Engine.Prefab(body.gameObject.AddComponent<T>());
    }

    /// <summary>A stretch of track 100 long: obstacles and stars to spawn, and a gate at its end.</summary>
    static Stage StagePrefab(int number)
    {
        Stage stage = Add<Stage>("Stage" + number);
        // m_minWaitDistOut is copied from m_length before anything here changes m_length, so it
        // takes whatever the Stage starts with.
        stage.m_minWaitDistOut = stage.m_length;
        // Six containers alternate obstacle (even i) and star (odd i), spaced 15 apart in z from
        // 15 to 90. The lane is ((number + i) % 3 - 1) * 2: for stage 1, i 0, 1 and 2 give x 0, 2
        // and -2. Stages 1 to 3 therefore start in different lanes, and stage 4 repeats stage 1's
        // pattern.
        for (int i = 0; i < 6; i++)
        {
            StageSpawnContainer container = Add<StageSpawnContainer>("SpawnContainer", stage.gameObject);
            container.m_objType = i % 2 == 0 ? Stage.ObjBaseTypes.CHARACTER_1 : Stage.ObjBaseTypes.STAR;
            container.transform.position = new Vector3(((number + i) % 3 - 1) * 2f, 0.5f, 15f * i + 15f);
        }
        // The gate is a 6 by 2 trigger at z equal to m_length, carrying StagePassed.
        Body<Collider>("Gate", stage.gameObject, new Vector3(0f, 0.5f, stage.m_length), new Vector3(6f, 2f, 1f), "Untagged", true).gameObject.AddComponent<StagePassed>();
        return Engine.Prefab(stage);
    }

    static void Runner()
    {
        Camera camera = GameGUI(false);
        // The camera is raised to y 3, while GameCamera keeps an offset of 10 back on z.
        camera.transform.position = new Vector3(0f, 3f, -10f);
        camera.gameObject.AddComponent<GameCamera>().m_cameraOffset = new Vector3(0f, 0f, -10f);

        // The player gets a 3D Rigidbody plus PlayerCollision, limits of -4 and 4 across x, and a
        // forward direction of +z.
        Player player = Body<Collider>("Player", null, Vector3.zero, Vector3.one).gameObject.AddComponent<Player>();
        player.gameObject.AddComponent<Rigidbody>();
        player.gameObject.AddComponent<PlayerCollision>();
        player.m_worldEdgeLeft = -4f;
        player.m_worldEdgeRight = 4f;
        player.m_direction = new Vector3(0f, 0f, 1f);
        // The visible craft is a child Renderer 1 by 0.5 by 2, and its transform is also stored as
        // m_rendererObj.
        player.m_renderer = Body<Renderer>("Craft", player.gameObject, Vector3.zero, new Vector3(1f, 0.5f, 2f));
        player.m_rendererObj = player.m_renderer.transform;
        player.m_mousePosObj = Obj("SteeringAnchor", player.gameObject).transform;
        player.m_interactiveSphere = Body<Collider>("InteractiveSphere", player.gameObject, Vector3.zero, Vector3.one, "Untagged", true).transform;
        player.m_pfxFlames = Add<ParticleSystem>("Flames", player.gameObject);
        player.m_pfxFlames.emissionRate = 50f;
        // Crash particles live on an inactive child, while the flame particles stay active with an
        // emission rate of 50.
        player.m_pfxCrash = Hidden(Obj("Crash", player.gameObject)).AddComponent<ParticleSystem>();
        Transform spawnPos = Obj("SpawnPoint", player.gameObject).transform;
        // The spawn point is placed at world z 150 while the player is still at the origin.
        // Raising the player to y 0.5 next carries the child along, so the spawn point ends at (0,
        // 0.5, 150).
        spawnPos.position = new Vector3(0f, 0f, 150f);
        player.transform.position = new Vector3(0f, 0.5f, 0f);

        Game game = Add<Game>("Game");
        // Both debug switches are off, and the game moves at speed 30.
        game.m_debug = false;
        game.m_debugCrashOff = false;
        game.m_speed = 30f;
        game.starSound = Sound("StarSound", game.gameObject);
        game.m_spawnPos = spawnPos;
        game.m_stagePrefabs = new Stage[5];
        // There are five stage prefabs numbered 1 to 5, each with its own lane pattern from
        // StagePrefab.
        for (int i = 0; i < 5; i++) game.m_stagePrefabs[i] = StagePrefab(i + 1);
        // There are two obstacle prefabs of plain ObjBase, 1 and 2 wide and solid, and one star
        // prefab that is a trigger.
        game.m_character1Prefabs = new[] { Pooled<ObjBase>("Obstacle", Vector3.one, false), Pooled<ObjBase>("Obstacle", new Vector3(2f, 1f, 1f), false) };
        game.m_starPrefabs = new[] { Pooled<ObjStar>("Star", Vector3.one, true) };

        Ground ground = Add<Ground>("Ground");
        ground.m_groundObjs = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            // Three ground pieces 100 long are centred at z 0, 100 and 200, so together they cover
            // z -50 to 250 without gaps.
            ground.m_groundObjs[i] = Body<Collider>("GroundPiece", ground.gameObject, new Vector3(0f, -0.5f, 100f * i), new Vector3(10f, 1f, 100f)).transform;
            ground.m_groundObjs[i].gameObject.AddComponent<Renderer>();
        }

        SoundManager sound = Add<SoundManager>("SoundManager");
        // Music plays through the manager's own AudioSource and effects through a child. The clips
        // are created here with names only.
        sound.m_musicSource = sound.gameObject.AddComponent<AudioSource>();
        sound.m_effectSource = Sound("Effects", sound.gameObject);
        sound.m_music = new[] { new AudioClip { name = "Music" } };
        sound.m_sFXCollision = new AudioClip { name = "Collision" };
        sound.m_sFXHighScore = new AudioClip { name = "HighScore" };

        UIInGameMenu hud = Add<UIInGameMenu>("UIInGameMenu");
        hud.m_scoreContainer = Obj("ScoreContainer", hud.gameObject);
        hud.m_scoreContainer.AddComponent<ObjGUIPunchScale>();
        hud.m_scoreText = Label("StarScore", hud.m_scoreContainer);
        hud.m_distanceText = Label("Distance", hud.gameObject);
        hud.m_results = Hidden(Obj("Results", hud.gameObject));
        hud.m_resultsDistanceText = Label("ResultsDistance", hud.m_results);
        hud.m_resultsBestText = Label("ResultsBest", hud.m_results);
        // Pause and UnPause sit side by side on the HUD object, and both are active from the
        // start.
        Btn("Pause", hud.gameObject, game.Pause);
        Btn("UnPause", hud.gameObject, game.UnPause);
    }

    static void Games()
    {
        MainCamera();
        GameObject canvas = Obj("Canvas");
        // global:: is needed because this builder method is itself named Games.
        global::Games games = Add<global::Games>("Games", canvas);
        games.levelTxt = Label("LevelText", games.gameObject);
        games.slider = Add<Slider>("LevelSlider", games.gameObject);
        games.scrollGames = Add<ScrollRect>("GamesScrollView", games.gameObject);
        GamesSceneLoader loader = Add<GamesSceneLoader>("GamesSceneLoader", games.scrollGames.gameObject);
        // Each button is named after its scene and calls LoadGame with that name. The foreach
        // variable is fresh on each iteration, so each lambda keeps its own name.
        foreach (string game in new[] { "Runner", "DotUp", "FlatFlappy", "FrogGame" })
        {
            Btn(game, loader.gameObject, () => loader.LoadGame(game));
        }

        Store store = Add<Store>("Store", canvas);
        store.scrollsRectToReset = new[] { Add<ScrollRect>("StoreItems", store.gameObject), Add<ScrollRect>("StorePowerups", store.gameObject) };

        Popup popup = Add<Popup>("Popup", canvas);
        popup.menuBtn = Btn("TogglePopup(true)", canvas, () => popup.TogglePopup(true));
        popup.overlayMain = Add<Image>("Overlay", canvas);
        // Popup locks the games list and the first store list, StoreItems.
        popup.scrollRectsToLock = new[] { games.scrollGames, store.scrollsRectToReset[0] };
        Btn("TogglePopup(false)", popup.gameObject, () => popup.TogglePopup(false));
        Btn("LoadScene(MainScene)", popup.gameObject, () => popup.LoadScene("MainScene"));
        Btn("LoadSceneInstant(MainScene)", popup.gameObject, () => popup.LoadSceneInstant("MainScene"));

        SweepMenu sweep = Add<SweepMenu>("SweepMenu", canvas);
        // The sweep panel is created with a RectTransform for SweepMenu's scrollObject field.
        sweep.scrollObject = Obj("SweepMenuPanel", sweep.gameObject, typeof(RectTransform)).GetComponent<RectTransform>();
        Btn("OpeningMenu", sweep.gameObject, sweep.OpeningMenu);
        Btn("SweepMenu.OpenMenu", sweep.gameObject, sweep.OpenMenu);
        Btn("SweepMenu.CloseMenu", sweep.gameObject, sweep.CloseMenu);

        PullMenuFinal pull = Add<PullMenuFinal>("PullMenu", canvas);
        pull.openMenuAnim = pull.gameObject.AddComponent<Animator>();
        pull.background = Obj("PullMenuBackground", pull.gameObject).transform;
        Btn("PullMenuFinal.OpenMenu", pull.gameObject, pull.OpenMenu);
        // CloseMenu sits under the pull menu background, so deactivating the background also hides
        // that button from click.
        Btn("PullMenuFinal.CloseMenu", pull.background.gameObject, pull.CloseMenu);

        Obj("ScrollPanel", canvas, typeof(RectTransform)).AddComponent<ScrollPanel>().maxYPos = 1000f;

        MyAccount account = Add<MyAccount>("MyAccount", canvas);
        // MyAccount gets the username popup that NamePopup builds; MainScene builds the same popup
        // for itself.
        account.usernamePanel = NamePopup(canvas);
        account.nameText = Label("AccountName", account.gameObject);
        account.levelTxt = Label("AccountLevel", account.gameObject);
        account.currentXPTxt = Label("AccountXP", account.gameObject);
        account.slider = Add<Slider>("AccountSlider", account.gameObject);
        Btn("OpenUsernamePanel", account.gameObject, account.OpenUsernamePanel);
        Btn("ResetData", account.gameObject, account.ResetData);
        Btn("AddExpDebug", account.gameObject, account.AddExpDebug);

        SliderController xp = Add<SliderController>("SliderController", canvas);
        xp.slider = Add<Slider>("XPSlider", xp.gameObject);
        xp.currentXPTxt = Label("XPText", xp.gameObject);
        xp.currentLevelTxt = Label("XPLevel", xp.gameObject);
        xp.audioSource = xp.gameObject.AddComponent<AudioSource>();

        DailyPrize prize = Add<DailyPrize>("DailyPrize", canvas);
        // The database controller sits on its own root object, with a daily prize already filled
        // in and a 1 by 1 image.
        prize.dbController = Add<ParseDBController>("ParseDBController");
        prize.dbController.dailyPrize = new PrizeObject { Name = "Double XP", InfoText = "Earn double XP in every game today.", Image = new Texture2D(1, 1) };
        prize.loadingImage = Add<Image>("LoadingImage", prize.gameObject);
        prize.loadingText = Add<Image>("LoadingText", prize.gameObject);
        prize.loadingInfoText = Add<Image>("LoadingInfoText", prize.gameObject);
        prize.prizeImage = Add<Image>("PrizeImage", prize.gameObject);
        prize.prizeText = Label("PrizeName", prize.gameObject);
        prize.prizeInfoText = Label("PrizeInfo", prize.gameObject);
        // The error label starts with its message already set.
        prize.infoErrorText = Label("PrizeError", prize.gameObject, "The prize could not be loaded.");
        prize.refreshButton = Btn("RefreshPrize", prize.gameObject, prize.RefreshPrize);

        Add<People_Popup_Controller>("People_Popup_Controller", canvas);
        People_Popup people = Add<People_Popup>("People_Popup", canvas);
        // The people panel starts hidden. The OnPanelOpen button activates it before calling the
        // script's OnPanelOpen, and ClosePeoplePanel only deactivates it.
        GameObject panel = Hidden(Obj("PeoplePanel", people.gameObject));
        people.nameText = Label("PeopleTitle", panel);
        people.infoText = Label("PeopleInfo", panel);
        people.namePeopleText = Label("PeopleName", panel);
        // The link and play buttons get no listeners here.
        people.youtubeButton = Btn("Youtube", panel);
        people.twitterButton = Btn("Twitter", panel);
        people.vineButton = Btn("Vine", panel);
        people.facebookButton = Btn("Facebook", panel);
        people.instagramButton = Btn("Instagram", panel);
        people.playButton = Btn("Play", panel);
        people.name = "DotUp";
        people.discription = "Tap to fly up between the spikes.";
        people.peopleName = "Sample Studio";
        people.gameSceneName = "DotUp";
        people.youtubeURL = "https://www.youtube.com/samplestudio";
        people.twitterURL = "https://twitter.com/sample_studio";
        people.vineURL = "https://vine.co/samplestudio";
        people.facebookURL = "https://www.facebook.com/samplestudio";
        people.instagramURL = "https://www.instagram.com/samplestudio";
        Btn("OnPanelOpen", people.gameObject, () => { panel.SetActive(true); people.OnPanelOpen(); });
        Btn("ClosePeoplePanel", panel, () => panel.SetActive(false));

        ModalPanel modal = Add<ModalPanel>("ModalPanel", canvas);
        modal.modalPanelObject = Hidden(Obj("ModalPanelObject", modal.gameObject));
        modal.question = Label("Question", modal.modalPanelObject);
        // The Yes and No buttons get child labels but no listeners here.
        modal.yesButton = Btn("Yes", modal.modalPanelObject);
        modal.noButton = Btn("No", modal.modalPanelObject);
        Label("YesText", modal.yesButton.gameObject, "Yes");
        Label("NoText", modal.noButton.gameObject, "No");

        WarningPupup warning = Add<WarningPupup>("WarningPupup", canvas);
        // Both warning panels start hidden, each holding a title, a message and a HidePopup
        // button.
        warning.parentO = Hidden(Obj("WarningPanel", warning.gameObject));
        warning.titleText = Label("WarningTitle", warning.parentO);
        warning.messageText = Label("WarningMessage", warning.parentO);
        Btn("WarningPupup.HidePopup", warning.parentO, warning.HidePopup);

        WarningPupupBuy warningBuy = Add<WarningPupupBuy>("WarningPupupBuy", canvas);
        warningBuy.parent = Hidden(Obj("WarningBuyPanel", warningBuy.gameObject));
        warningBuy.titleText = Label("BuyTitle", warningBuy.parent);
        warningBuy.messageText = Label("BuyMessage", warningBuy.parent);
        warningBuy.buyButton = Btn("Buy", warningBuy.parent);
        Btn("WarningPupupBuy.HidePopup", warningBuy.parent, warningBuy.HidePopup);
    }

    /// <summary>
    /// Builds the hidden username panel used by MainScene and Games. The returned popup is kept
    /// only by Games, which hands it to MyAccount.
    /// </summary>
    static UserNamePopup NamePopup(GameObject canvas)
    {
        UserNamePopup names = Add<UserNamePopup>("UserNamePopup", canvas);
        GameObject popup = Hidden(Obj("UsernamePopupPanel", names.gameObject));
        names.usernamePopup = popup.transform;
        names.inputField = Add<InputField>("UsernameInput", popup);
        // One Text serves both as the input field's textComponent and as the popup's usernameText.
        names.usernameText = names.inputField.textComponent = Label("UsernameText", names.inputField.gameObject);
        names.warningText = Label("WarningText", popup);
        // closeButton holds the Button's object, and its click deactivates the panel directly.
        names.closeButton = Btn("Close", popup, () => popup.SetActive(false)).gameObject;
        Btn("OnCreateClicked", popup, names.OnCreateClicked);
        return names;
    }

    static void MainScene()
    {
        MainCamera();
        GameObject canvas = Obj("Canvas");
        MainMenu menu = Add<MainMenu>("MainMenu", canvas);
        Btn("ContinueAsGuest", menu.gameObject, menu.ContinueAsGuest);

        FacebookLoginMenu facebook = Add<FacebookLoginMenu>("FacebookLoginMenu", canvas);
        facebook.databaseController = Add<ParseDBController>("ParseDBController");
        facebook.fbHolder = Add<FBHolder>("FBHolder");
        facebook.main_menu = menu.gameObject;
        // The Facebook menu starts hidden, so the buttons inside it can be found by click only
        // while that object is active. ShowFacebookMenu(true) sits on the main menu instead.
        facebook.facebook_menu = Hidden(Obj("FacebookMenu", facebook.gameObject));
        Label("Loading_Icon", facebook.facebook_menu, "Loading...");
        // This Button has no listener, and its name contains a space, so the click command needs
        // the name quoted.
        Btn("Facebook Login", facebook.facebook_menu);
        Btn("ShowFacebookMenu(true)", menu.gameObject, () => facebook.ShowFacebookMenu(true));
        Btn("ShowFacebookMenu(false)", facebook.facebook_menu, () => facebook.ShowFacebookMenu(false));
        Btn("ShowFacebookLoadingIcon(true)", facebook.facebook_menu, () => facebook.ShowFacebookLoadingIcon(true));
        Btn("ShowFacebookLoadingIcon(false)", facebook.facebook_menu, () => facebook.ShowFacebookLoadingIcon(false));
        Btn("ShowFacebookLogin(true)", facebook.facebook_menu, () => facebook.ShowFacebookLogin(true));
        Btn("ShowFacebookLogin(false)", facebook.facebook_menu, () => facebook.ShowFacebookLogin(false));

        // The returned popup is not stored here.
        NamePopup(canvas);

        MainSoundController sound = Add<MainSoundController>("MainSoundController", canvas);
        // The sound on and off buttons get highlight images as children but no listeners here.
        sound.onButton = Btn("SoundOn", sound.gameObject);
        sound.offButton = Btn("SoundOff", sound.gameObject);
        sound.onHighlight = Add<Image>("OnHighlight", sound.onButton.gameObject);
        sound.offHighlight = Add<Image>("OffHighlight", sound.offButton.gameObject);
    }
}
