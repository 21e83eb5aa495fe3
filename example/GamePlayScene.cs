// The host's GamePlay scene, built in code as the editor's scene would hold it: every object,
// component and inspector field that the scripts read, wired together. Blank sprites stand for the
// art; prefabs sit under an inactive root, so they never run.
using System.Collections.Generic;
using AudienceNetwork;
using BayatGames.SaveGameFree.Examples;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene and keeps, in its static fields, the components that Host drives its commands
/// through. Build assigns every one of these fields each time it runs, so after a reload they point
/// at the new objects.
/// </summary>
public static class GamePlayScene
{
    public static GameManager gameManager;
    public static LevelManager levelManager;
    public static EnvironmentManager environmentManager;
    public static BackGroundManager backGroundManager;
    public static InputController inputController;
    public static PlayersManager playersManager;
    public static Spinner spinner;
    public static RewardButton rewardButton;
    public static Toggle toggle;
    public static JsonGenerator jsonGenerator;
    /// <summary>
    /// Player components in runner order: players[i] sits on the object named Runner(i+1), so
    /// players[0] is on Runner1.
    /// </summary>
    public static Player[] players;
    /// <summary>
    /// Every object made through Panel, in creation order; Show lists the ones active in the
    /// hierarchy. Build replaces the list at its start, so objects from an earlier load drop out of
    /// it.
    /// </summary>
    public static List<GameObject> panels;

    /// <summary>
    /// Parents first and then sets localPosition, so x and y are relative to the parent: CoinTarget
    /// at (-8, 9) is measured from GamePlay, not from the world origin. z is always 0. The active
    /// flag is applied last, after naming, tagging and placing.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0f, float y = 0f, bool active = true, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        if (parent != null)
            go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0f);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Same as Make at the parent's origin, but also records the object for Show. Needs panels to
    /// exist, which is why Build creates the list before anything else.
    /// </summary>
    static GameObject Panel(string name, GameObject parent, bool active = true)
    {
        GameObject go = Make(name, parent, 0f, 0f, active);
        panels.Add(go);
        return go;
    }

    /// <summary>
    /// A new object at the parent's origin carrying a Text component with the given string.
    /// </summary>
    static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        Text label = Make(name, parent, 0f, 0f, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Adds a collider of type T and sets its centre offset and size in the object's local units.
    /// Build calls it with BoxCollider2D and CapsuleCollider2D.
    /// </summary>
    static T Box<T>(GameObject go, float x, float y, float width, float height) where T : Collider2D
    {
        T box = go.AddComponent<T>();
        box.offset = new Vector2(x, y);
        box.size = new Vector2(width, height);
        return box;
    }

    /// <summary>
    /// A Make that is always active and carries a SpriteRenderer with no sprite assigned.
    /// </summary>
    static GameObject Art(string name, GameObject parent, float x = 0f, float y = 0f, string tag = "Untagged")
    {
        GameObject go = Make(name, parent, x, y, true, tag);
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    /// <summary>
    /// Returns count separate blank Sprite objects. The callers here ask for 12.
    /// </summary>
    static Sprite[] Sprites(int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
            sprites[i] = new Sprite();
        return sprites;
    }

    /// <summary>
    /// Writes a field by name through reflection, for numbered fields such as moveBack1 to
    /// moveBack12 that no loop can index. GetField with only a name finds public instance fields,
    /// so a misspelt or non-public name returns null and the SetValue call throws.
    /// </summary>
    static void Set(object target, string field, object value) => target.GetType().GetField(field).SetValue(target, value);

    /// <summary>
    /// A base part: its top surface at its y, half its width in partNumber.
    /// </summary>
    static GameObject BasePrefab(GameObject prefabs, float halfWidth)
    {
        // The part and its first child both carry the tag Base.
        GameObject part = Make("Base", prefabs, tag: "Base");
        // Offset (0, -5) with height 10 puts the collider's top edge at y 0 and its bottom at -10.
        // With halfWidth 2.5 it is 5 wide and runs from x -2.5 to 2.5.
        Box<BoxCollider2D>(part, 0f, -5f, 2f * halfWidth, 10f);
        Art("Mesh", part);
        // Above the left end: only the front trigger of a runner one unit too high meets it.
        Box<BoxCollider2D>(Make("GameOver", part, tag: "Base"), -halfWidth + 0.3f, 1.1f, 0.6f, 0.8f);
        // Made third, after Mesh and GameOver, so it is child 2. Show reads GetChild(2).activeSelf
        // to mark a base perfect, so the order of these children must not change. For halfWidth
        // 2.5 its 1×1 box is centred at x 1.0 and spans 0.5 to 1.5, near the right end.
        GameObject perfect = Make("Perfect", part, halfWidth - 1.5f, 0.25f, tag: "Perfect");
        Box<BoxCollider2D>(perfect, 0f, 0f, 1f, 1f);
        // The stick and the heart below are placed at the same spot, (-0.5, 0.3), each with its
        // own small trigger box and tag.
        GameObject stick = Make("Stick", part, -0.5f, 0.3f, tag: "Stick");
        Box<BoxCollider2D>(stick, 0f, 0f, 0.3f, 0.6f);
        stick.AddComponent<HideActivateAgain>();
        Art("StickSprite", stick);
        Box<BoxCollider2D>(Art("Heart", part, -0.5f, 0.3f, tag: "Health"), 0f, 0f, 0.3f, 0.3f);
        // PartNumber carries the half width as partNumber, so the two templates read 2.5 and 2.
        PartNumber number = part.AddComponent<PartNumber>();
        number.partNumber = halfWidth;
        number.perfect = perfect;
        number.meshSprites = Sprites(12);
        return part;
    }

    static GameObject HousePrefab(GameObject prefabs)
    {
        // Made under the inactive prefab root, so it acts only as a template.
        GameObject house = Make("House", prefabs);
        // Reaches down to the bases and 30 units ahead, so the first base under it becomes the
        // last one and later ones are removed.
        Box<BoxCollider2D>(house, 15f, -9f, 30f, 6f);
        Handi handi = house.AddComponent<Handi>();
        // A thin 0.4×2 box about six units below the house and 1.2 to its left.
        Box<BoxCollider2D>(Make("UnFollow", house, -1.2f, -6.17f), 0f, 0f, 0.4f, 2f);
        handi.home = Art("Home", house).GetComponent<SpriteRenderer>();
        handi.homeSprites = Sprites(12);
        // Three ending objects under the house, each holding a Flame child that starts inactive.
        handi.endings = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            handi.endings[i] = Make("Ending" + i, house);
            Make("Flame", handi.endings[i], active: false);
        }
        return house;
    }

    /// <summary>
    /// Registered with SceneManager under GamePlay by Host.Start. Each call creates a complete new
    /// set of objects and rewires every static field.
    /// </summary>
    public static void Build()
    {
        panels = new List<GameObject>();
        Make("SavingStartValues").AddComponent<SavingStartValues>();
        // Children made active under this root are still inactive in the hierarchy, so nothing
        // placed here runs.
        GameObject prefabs = Make("Prefabs", active: false);
        // Two base templates, 5 and 4 units wide. The same array is later handed to all nine
        // basePartsSet fields.
        GameObject[] baseParts = { BasePrefab(prefabs, 2.5f), BasePrefab(prefabs, 2f) };
        GameObject house = HousePrefab(prefabs);
        GameObject coin = Art("Coin", prefabs);
        GameObject txtPerfect = Label("TxtPerfect", prefabs).gameObject;
        GameObject particles = Make("Particles", prefabs);

        GameObject canvas = Make("Canvas");
        GameObject tapToPlay = Panel("TapToPlay", canvas);
        GameObject tapToPlayText = Label("txtTapToPlay", tapToPlay, "TAP TO PLAY").gameObject;
        GameObject gamePlay = Panel("GamePlay", canvas);
        Text txtScore = Label("txtScore", gamePlay);
        Text txtDistance = Label("txtDistance", gamePlay);
        Image distanceFill = Make("DistanceFill", gamePlay).AddComponent<Image>();
        Image feverFill = Make("FeverFill", gamePlay).AddComponent<Image>();
        GameObject txtFever = Label("txtFever", gamePlay, "FEVER", false).gameObject;
        // These anchor positions are local to GamePlay: the perfect text 3 units up, coins 2 units
        // up, and the coin target at (-8, 9).
        GameObject perfectPos = Make("PerfectPos", gamePlay, 0f, 3f);
        GameObject coinPos = Make("CoinPos", gamePlay, 0f, 2f);
        GameObject coinTarget = Make("CoinTarget", gamePlay, -8f, 9f);
        // A panel as well as a button: Show lists it and Host's upgrade command checks that its
        // Button is enabled.
        GameObject btnUpdate = Panel("btnUpdate", gamePlay);
        btnUpdate.AddComponent<Button>();
        btnUpdate.AddComponent<Image>();
        Label("txtUpdateCost", btnUpdate);
        Make("UpdateArrow", btnUpdate);
        // Both skin indicators start hidden. The shop indicator is handed to PlayersManager
        // further down.
        GameObject backIndicator = Panel("BackIndicator", gamePlay, false);
        GameObject shopIndicator = Panel("ShopIndicator", gamePlay, false);
        GameObject blackScreen = Panel("BlackScreen", canvas);
        GameObject hint = Panel("TutorialHint", canvas, false);
        Make("Hand", hint);

        levelManager = Make("LevelManager").AddComponent<LevelManager>();
        levelManager.txtScore = txtScore;
        levelManager.txtLevelInitial = Label("txtLevelInitial", gamePlay);
        levelManager.txtLevelFinal = Label("txtLevelFinal", gamePlay);
        // The game-over and level-complete panels start hidden, and their labels are children of
        // them.
        GameObject panelGameOver = Panel("PanelGameOver", canvas, false);
        levelManager.txtCurrentDistance = Label("txtCurrentDistance", panelGameOver);
        levelManager.txtHighDistance = Label("txtHighDistance", panelGameOver);
        levelManager.txtOverDistance = Label("txtOverDistance", panelGameOver);
        GameObject panelLevelComplete = Panel("PanelLevelComplete", canvas, false);
        levelManager.txtLevel = Label("txtLevel", panelLevelComplete);
        levelManager.txtDistance = Label("txtLevelDistance", panelLevelComplete);

        // The prize wheel sits far from the track, so only the arrow meets its segments.
        GameObject spinWindow = Panel("SpinWindow", canvas, false);
        // Set after Panel, which places the window at the canvas origin; 1000 is measured from the
        // canvas.
        spinWindow.transform.localPosition = new Vector3(0f, 1000f, 0f);
        spinner = Make("Wheel", spinWindow).AddComponent<Spinner>();
        // Seven segments, told apart only by their names.
        string[] segments = { "10", "50", "75", "100", "200", "300", "500" };
        for (int i = 0; i < segments.Length; i++)
        {
            // The angle is i·2π/7 and the position is (2·sin, 2·cos). For i 0 that gives (0, 2),
            // straight up and level with the arrow at (0, 2). For i 1, about 0.90 rad, it gives
            // roughly (1.56, 1.25).
            float angle = i * 2f * (float) System.Math.PI / segments.Length;
            Box<BoxCollider2D>(Make(segments[i], spinner.gameObject, 2f * (float) System.Math.Sin(angle), 2f * (float) System.Math.Cos(angle)), 0f, 0f, 1.5f, 1f);
        }
        GameObject arrowObject = Make("Arrow", spinWindow, 0f, 2f);
        // The arrow's collider starts disabled.
        Box<BoxCollider2D>(arrowObject, 0f, 0f, 0.25f, 0.5f).enabled = false;
        SpinnerArrow arrow = arrowObject.AddComponent<SpinnerArrow>();
        // Arrow and spinner reference each other: arrow.spinner here and spinner.arrow a few lines
        // down.
        arrow.spinner = spinner.gameObject;
        arrow.score = Label("txtSpinScore", spinWindow);
        arrow.coin = coin;
        arrow.position = Make("CoinFrom", spinWindow).transform;
        // Same local offset (-8, 9) as CoinTarget, but inside the spin window.
        arrow.reachPos = Make("CoinTo", spinWindow, -8f, 9f).transform;
        spinner.arrow = arrow;
        spinner.btnSpin = Make("btnSpin", spinWindow);
        spinner.btnSkip = Make("btnSkip", spinWindow);
        // Inactive at start, with the win label as its child.
        spinner.activeScore = Make("ActiveScore", spinWindow, active: false);
        arrow.windScore = Label("txtWinScore", spinner.activeScore);

        backGroundManager = Make("BackGroundManager").AddComponent<BackGroundManager>();
        backGroundManager.btnUpdate = btnUpdate;
        backGroundManager.scoreText = txtScore;
        backGroundManager.disableColor = new Color(0.5f, 0.5f, 0.5f);
        backGroundManager.skinIndicator = backIndicator;
        // Twelve backgrounds, each with three layers.
        backGroundManager.backGrounds = new GameObject[12];
        List<ObjectMovment> layers = new List<ObjectMovment>();
        for (int i = 0; i < 12; i++)
        {
            backGroundManager.backGrounds[i] = Make("BackGround" + (i + 1), backGroundManager.gameObject);
            GameObject[] moving = new GameObject[3];
            string[] names = { "Front", "Mid", "Back" };
            for (int j = 0; j < 3; j++)
            {
                moving[j] = Make(names[j], backGroundManager.backGrounds[i]);
                ObjectMovment layer = moving[j].AddComponent<ObjectMovment>();
                layer.move = false;
                layer.moveDirection = new Vector2(-1f, 0f);
                // Speed is 3 - j, so Front moves at 3, Mid at 2 and Back at 1, all toward -x.
                layer.speed = 3 - j;
                layer.finalDestination = -40f;
                // Starts empty; Show prints whichever entries of this list are active.
                layer.updatBackGrounds = new List<GameObject>();
                layers.Add(layer);
                Art("Decoration1", moving[j]);
                Art("Decoration2", moving[j]);
            }
            // Uses i + 1 because the fields are named moveBack1 to moveBack12. Each receives its
            // background's three layers in Front, Mid, Back order.
            Set(backGroundManager, "moveBack" + (i + 1), moving);
        }
        // All 36 layers in build order: BackGround1's Front, Mid, Back, then BackGround2's, and so
        // on.
        backGroundManager.objectMovement = layers.ToArray();

        GameObject gameManagerObject = Make("GameManager");
        gameManager = gameManagerObject.AddComponent<GameManager>();
        // ScoreCounterInUpdate sits on the GameManager's object and writes to its own label in
        // GamePlay.
        gameManagerObject.AddComponent<ScoreCounterInUpdate>().ScoreText = Label("txtAward", gamePlay);
        gameManager.levelManager = levelManager;
        gameManager.backGroundManager = backGroundManager;
        gameManager.panelGameOver = panelGameOver;
        gameManager.panelLevelComplete = panelLevelComplete;
        gameManager.panelPause = Panel("PanelPause", canvas, false);
        gameManager.btnTapToPlay = tapToPlay;
        gameManager.tapToPlayText = tapToPlayText;
        gameManager.spineWindwo = spinWindow;
        levelManager.baclGroundManager = backGroundManager;

        environmentManager = Make("EnvironmentManager").AddComponent<EnvironmentManager>();
        // Track is a separate root object given to the environment manager as parent.
        environmentManager.parent = Make("Track");
        environmentManager.blackScreen = blackScreen;
        environmentManager.text = hint;
        environmentManager.generteCount = 20;
        environmentManager.workingParts = new List<GameObject>();
        // basePartsSet1 to basePartsSet9 all receive the same array instance of two templates.
        for (int i = 1; i <= 9; i++)
            Set(environmentManager, "basePartsSet" + i, baseParts);
        inputController = Make("InputController").AddComponent<InputController>();
        inputController.environmentManager = environmentManager;
        FeverManager feverManager = Make("FeverManager").AddComponent<FeverManager>();
        feverManager.feverImgs = feverFill;
        feverManager.txtFever = txtFever;

        // Six runners are made at the scene root, all inactive. Their collider and animator also
        // start disabled.
        players = new Player[6];
        GameObject[] runners = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            runners[i] = Make("Runner" + (i + 1), active: false);
            Player player = players[i] = runners[i].AddComponent<Player>();
            Box<BoxCollider2D>(runners[i], 0f, 0.05f, 0.6f, 0.7f).enabled = false;
            player.animator = runners[i].AddComponent<Animator>();
            player.animator.enabled = false;
            GameObject body = Make("Body", runners[i]);
            player.bodyParts = new GameObject[3];
            for (int j = 0; j < 3; j++)
            {
                // Body parts are stacked 0.2 apart at y 0, 0.2 and 0.4, with their capsule
                // colliders disabled.
                player.bodyParts[j] = Art("BodyPart" + j, body, 0f, 0.2f * j);
                Box<CapsuleCollider2D>(player.bodyParts[j], 0f, 0f, 0.2f, 0.2f).enabled = false;
            }
            // The match burns from its top down: the head passes each part on its parabola.
            player.matchStickParts = new GameObject[3];
            for (int j = 0; j < 3; j++)
            {
                // The parts sit at y 1.3, 1.0 and 0.7, between the head's start at 1.5 and its end
                // at 0.5.
                player.matchStickParts[j] = Art("MatchPart" + j, body, 0f, 1.3f - 0.3f * j);
                Box<BoxCollider2D>(player.matchStickParts[j], 0f, 0f, 0.3f, 0.2f);
                player.matchStickParts[j].AddComponent<BodyPart>();
            }
            // ParabolaController reads child 0 as the start, the last child as the end and child 1
            // for the height, so Start, Top, End must stay in this order. Here the height is 1.1 -
            // (1.5 + 0.5) / 2 = 0.1.
            GameObject parabola = Make("ParabolaRoot", body);
            Make("Start", parabola, 0f, 1.5f);
            Make("Top", parabola, 0.1f, 1.1f);
            Make("End", parabola, 0f, 0.5f);
            // Placed at Start's position, where FollowParabola also puts it.
            player.followHead = Art("Head", body, 0f, 1.5f);
            Box<CapsuleCollider2D>(player.followHead, 0f, 0f, 0.15f, 0.15f);
            player.parabolaControler = player.followHead.AddComponent<ParabolaController>();
            player.parabolaControler.ParabolaRoot = parabola;
            // The straight distance from Start to End is 1, so each frame adds 0.1·dt to the
            // progress and the full path takes 10 seconds.
            player.parabolaControler.Speed = 0.1f;
            // Child 1, the front trigger: ahead of the feet, from 0.2 to 0.5 above them.
            GameObject front = Make("GameOverTrigger", runners[i], tag: "GameOver");
            // With offset 0.35 and height 0.3 the box spans 0.2 to 0.5 above the runner. Standing
            // on a base top at y 0, it stays below that base's GameOver box, which spans 0.7 to
            // 1.5. One unit higher it spans 1.2 to 1.5 and overlaps.
            Box<BoxCollider2D>(front, 0.43f, 0.35f, 0.15f, 0.3f);
            front.AddComponent<GameOverTrigger>().inputControler = inputController;
            // These effect children start inactive under the runner. Show lists a Fall or Pieces
            // object only when it has no parent.
            string[] effects = { "Fall", "Pieces", "Brake", "FeverEffect" };
            foreach (string effect in effects)
                Make(effect, runners[i], active: false);
            player.flame = Make("Flame", runners[i]);
            player.runningFlame = Make("RunningFlame", runners[i], active: false);
            player.celebrateParticles = Make("Celebrate", runners[i], active: false);
            player.meltingParticles = Make("Melting", runners[i]);
            player.resizeHead = Make("ResizeHead", runners[i]);
            // The only object here scaled away from 1, set to 16 on every axis.
            player.resizeHead.transform.localScale = new Vector3(16f, 16f, 16f);
            player.GM = gameManager;
            player.levelManager = levelManager;
            player.environmentManager = environmentManager;
            player.feverManager = feverManager;
            player.inputController = inputController;
            player.distanceFillImage = distanceFill;
            player.txtDistance = txtDistance;
            player.handPrefab = house;
            player.txtPerfect = txtPerfect;
            player.perfectPos = perfectPos;
            // One particles object is shared by all four particle fields.
            player.perfectParticles = player.reachParticles = player.matchStickParticles = player.heartCollectParticles = particles;
            player.deadColor = new Color(0.3f, 0.3f, 0.3f);
            player.coin = coin;
            player.coinPos = coinPos;
            player.finalPos = coinTarget;
        }
        // The same runners array is given to both managers.
        gameManager.players = environmentManager.players = runners;
        feverManager.players = players;

        GameObject mainCamera = Make("Main Camera", null, 5f, 5f);
        gameManager.myCamera = mainCamera.AddComponent<Camera>();
        // CameraFollow gets the runners' transforms, while CameraController below gets the runner
        // objects.
        mainCamera.AddComponent<CameraFollow>().players = System.Array.ConvertAll(runners, r => r.transform);
        GameObject backCamera = Make("BackCamera", null, 0f, 7.54f);
        backCamera.AddComponent<Camera>();
        backCamera.AddComponent<CameraController>().players = runners;

        GameObject shop = Panel("PanelPlayers", canvas, false);
        playersManager = Make("PlayersManager").AddComponent<PlayersManager>();
        playersManager.players = runners;
        playersManager.panelPlayers = shop;
        playersManager.panelGamePlay = gamePlay;
        playersManager.panelTapToGo = tapToPlay;
        playersManager.txtScore = Label("txtShopScore", shop);
        playersManager.skinIndicator = shopIndicator;
        playersManager.animateObject = Panel("ScoreIcon", shop);
        // Player1 to Player6 each have Icon as child 0 and Lock as child 1. Host's buy command and
        // Show both read GetChild(1) as the lock, so the children must stay in this order.
        for (int i = 1; i <= 6; i++)
        {
            GameObject button = Make("Player" + i, shop);
            button.AddComponent<Button>();
            button.AddComponent<CheckUnlockPlayer>();
            Make("Icon", button);
            Make("Lock", button);
        }

        jsonGenerator = Make("JsonGenerator").AddComponent<JsonGenerator>();
        // One sequence whose only network is FACEBOOK, so the index Count % 1 that
        // ZalrefenSdk.ShowSequence uses is always 0.
        jsonGenerator.GamesList = new AllGamesData
        {
            Adsequence = new[] { new AdSequence { adSequence = new[] { AdNetwork.FACEBOOK }, skipFirst = true } },
            AllBundleIds = new[] { "com.example.game" }
        };
        // ZalrefenSdk's Awake finds the FB components with GetComponent on its own object, so they
        // go on this same object and are added before it.
        GameObject ads = Make("ZalrefenSdk");
        ads.AddComponent<FBInterstitialAd>();
        ads.AddComponent<FBRewardedVideoAd>();
        ZalrefenSdk sdk = ads.AddComponent<ZalrefenSdk>();
        sdk.jsonGenerator = jsonGenerator;
        // ZalrefenSdk.Update passes these ids to the interstitial and rewarded requests.
        sdk.interstitialPlacementId = "INTERSTITIAL_PLACEMENT_ID";
        sdk.rewardedPlacementId = "REWARDED_PLACEMENT_ID";
        rewardButton = Make("RewardButton", canvas).AddComponent<RewardButton>();
        // Host's reward command checks this child, not the RewardButton's own object.
        rewardButton.child = Panel("btnReward", rewardButton.gameObject);

        GameObject nativeAdObject = Make("NativeAd", canvas);
        nativeAdObject.AddComponent<CanvasRenderer>();
        FBNativeAd nativeAd = nativeAdObject.AddComponent<FBNativeAd>();
        // The native ad's fields all point at children of one panel under NativeAd.
        nativeAd.pannel = Panel("NativeAdPanel", nativeAdObject);
        nativeAd.advertiserName = Label("txtAdvertiser", nativeAd.pannel);
        nativeAd.socialContext = Label("txtSocialContext", nativeAd.pannel);
        nativeAd.body = Label("txtBody", nativeAd.pannel);
        nativeAd.sponsored = Label("txtSponsored", nativeAd.pannel);
        nativeAd.mediaView = Make("MediaView", nativeAd.pannel);
        nativeAd.iconImage = Make("IconImage", nativeAd.pannel);
        nativeAd.callToActionButton = Make("CallToAction", nativeAd.pannel).AddComponent<Button>();
        Label("txtCallToAction", nativeAd.callToActionButton.gameObject);
        nativeAd.adChoices = Make("AdChoices", nativeAd.pannel).AddComponent<AdChoices>();

        Make("Analytics").AddComponent<MyGameAnalytis>();
        GameObject settings = Make("Settings", canvas);
        // Host's toggle command sets isOn on this Toggle directly.
        toggle = settings.AddComponent<Toggle>();
        SwitchPanels switchPanels = settings.AddComponent<SwitchPanels>();
        // The menu starts hidden and the other panel starts shown.
        switchPanels.Menu = Panel("Menu", settings, false);
        switchPanels.Panel = Panel("Panel", settings);
        // Made at the scene root at (-6, 12). Show prints its Euler angles.
        WheelMover sun = Art("Sun", null, -6f, 12f).AddComponent<WheelMover>();
        sun.Z = true;
        sun.turnSpeed = 1f;
    }
}
