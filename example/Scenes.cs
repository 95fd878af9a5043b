/*
 * Scene building runs through a few shared helpers and static state. Register maps build indices
 * to builder methods. Each builder makes inactive roots with Root, hangs components and children
 * on them with Go, Add, Label and Button, then calls Wake to activate every root made since the
 * previous Wake. Every button made through Button is entered in the buttons map, where a later
 * object of the same name replaces an earlier one; Find is the only public read of that map. Race
 * keeps its player car, road piece and police car prefabs in statics until the next Race destroys
 * them, and keeps its weather assets for good.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The host's part: what the engine's scene files would hold, built by code. Layout: 0 "Boot" holds
/// the kept managers and the kept UI, and its SceneLoader loads 3; 3 "Start" and 2 "Menu" are the
/// main menu with the garage (2 is where the game's buttons return); 4 "HighwayDay" and
/// 5 "HighwayNight" are the race scenes that the levels and the scene and day buttons name.
/// Roots are built inactive and woken together at the end, as a loaded scene wakes once all is read.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Roots made since the last Wake. Wake empties it, so each builder activates only its own
    /// roots.
    /// </summary>
    static readonly List<GameObject> roots = new List<GameObject>();
    /// <summary>
    /// Name to button object. Destroyed entries stay in the map; Find turns them into null.
    /// </summary>
    static readonly Dictionary<string, GameObject> buttons = new Dictionary<string, GameObject>();
    /// <summary>
    /// Prefabs made by RacePrefabs during the current race. The next Race destroys them before it
    /// makes new ones.
    /// </summary>
    static GameObject avatar, road, police;

    /// <summary>
    /// Must run before scene 0 loads. Index 1 gets no builder. Scenes 2 and 3 share Menu, and 4 and
    /// 5 share Race, which tells them apart by MnLoader.loadedLevel. The layer settings are global
    /// and are set once here.
    /// </summary>
    public static void Register()
    {
        StandIn.RegisterScene(0, "Boot", Boot);
        StandIn.RegisterScene(2, "Menu", Menu);
        StandIn.RegisterScene(3, "Start", Menu);
        StandIn.RegisterScene(4, "HighwayDay", Race);
        StandIn.RegisterScene(5, "HighwayNight", Race);
        // The project's collision matrix: traffic sensors (layer 8) see cars and barriers, not triggers (2) or other sensors;
        // the mid barrier (9) meets only the sensors, not the cars' boxes (0) or triggers.
        Physics.IgnoreLayerCollision(8, 8);
        Physics.IgnoreLayerCollision(8, 2);
        Physics.IgnoreLayerCollision(9, 0);
        Physics.IgnoreLayerCollision(9, 2);
    }

    /// <summary>
    /// Builds the kept Managers and UI roots and the unkept Loader root, in that order, so Wake
    /// activates them in that order too. Until Wake, nothing under them is active. The fields set
    /// after each AddComponent are therefore already in place when the components wake.
    /// </summary>
    static void Boot()
    {
        GameObject m = Root("Managers", true);
        Kept<MnDebug>(m);
        MnPlayer player = Kept<MnPlayer>(m);
        Data(Kept<MnAssets>(m));
        Kept<MnLoader>(m);
        // The mixer is made with its constructor, not loaded from an asset.
        Kept<MnMixer>(m).mixer = new UnityEngine.Audio.AudioMixer();
        MnTime time = Kept<MnTime>(m);
        Kept<MnInput>(m).gyro = m.AddComponent<Gyro>();
        Kept<MnPhoton>(m);
        Kept<MnPurchase>(m);
        Kept<MnProducts>(m);
        Kept<MnUnityAds>(m);
        Kept<MnAdmob>(m);
        Kept<MnFacebook>(m);
        Kept<MnAchs>(m);
        Kept<MnHelper>(m);
        Kept<MnQuality>(m);
        MnAudio audio = Kept<MnAudio>(m);
        // Each sound sits on its own child, so each has its own AudioSource.
        audio.button = Add<AudioSource>(m, "ButtonSound");
        audio.cashLoop = Add<AudioSource>(m, "CashLoop");
        GameObject room = Go("Room", m);
        // The room and client managers each sit on their own child, next to that child's
        // PhotonView.
        room.AddComponent<PhotonView>();
        Kept<MnRoom>(room);
        GameObject client = Go("Client", m);
        client.AddComponent<PhotonView>();
        Kept<MnClient>(client);

        GameObject ui = Root("UI", true);
        // UIHelper h supplies most of the click callbacks built below, and MnUiMain keeps the page
        // references.
        MnUiMain main = Kept<MnUiMain>(ui);
        UIHelper h = ui.AddComponent<UIHelper>();
        MnPopup popup = Kept<MnPopup>(ui);
        popup.window = Go("Popup", ui, false);
        popup.headerLabel = Label(popup.window, "Header");
        popup.infoLabel = Label(popup.window, "Info");
        // Bind returns the button object, so the label is made as its child "Label" with the
        // localized text. The popup window is not a page, so the binding is not listed on any
        // MenuRefs.
        popup.acceptLabel = Label(Bind(Button(popup.window, "Accept", popup.Accept), "Submit"), "Label", Localization.Get("Accept"));
        Bind(Button(popup.window, "Cancel", popup.Cancel), "Cancel");

        // The header strip whose level, nick, cash and gold labels Program prints.
        GameObject g = main.refGeneral = Page(ui, "General");
        main.maxLevelLb = Label(g, "Level");
        main.userName = Label(g, "Nick");
        main.cashLabel = Label(g, "Cash");
        main.goldLabel = Label(g, "Gold");
        main.userSprite = Add<UI2DSprite>(g, "Photo");
        main.fbButton = Button(g, "Facebook", h.FacebookButton);
        main.loginButton = Button(g, "Login", h.LoginButton);
        // Two offer buttons share one callback.
        main.offerButtons = new[] { Button(g, "Offer", h.OfferMenu), Button(g, "Offer2", h.OfferMenu) };
        // Cancel closes from this page, and the binding is listed in General's MenuRefs.
        Bind(Button(g, "Back", h.BackButton), "Cancel");
        Button(g, "Store", h.StoreButton);
        Button(g, "Gifts", h.GiftsMenu);
        Button(g, "Settings", h.SettingsButton);

        GameObject mn = main.refMain = Page(ui, "Main");
        // Submit presses Play, and the binding is listed on the Main page's MenuRefs.
        Bind(Button(mn, "Play", h.ModeButton), "Submit");
        Button(mn, "Garage", h.GarageButton);
        Button(mn, "Leaderboard", h.LeaderboardButton);
        Button(mn, "OtherGames", h.OtherGamesButton);
        Button(mn, "Quit", UIHelper.QuitButton);
        // The hints slide in from the right, one after another.
        TextSlider hints = Add<TextSlider>(mn, "Hints");
        // The spawn point matches the tween's start. Each hint travels from x 800 to x -800, 1600
        // units in 4 seconds.
        hints.spawnLocation = 800f;
        hints.prefab = Prefab("Hint");
        hints.prefab.AddComponent<UILabel>();
        TweenPosition slide = hints.prefab.AddComponent<TweenPosition>();
        slide.from = new Vector3(800f, 0f, 0f);
        slide.to = new Vector3(-800f, 0f, 0f);
        slide.duration = 4f;

        // Settings is a plain object, not a page, and it gets the helper for its Flags and
        // RestorePurchases buttons.
        Settings(main.refSettings = Go("Settings", ui), h);

        // Modes itself has no MenuRefs, but each page under it has its own.
        GameObject modes = main.refModes = Go("Modes", ui);
        GameObject mode = main.refMode = Page(modes, "Mode");
        // A mode or scene button stores its value, then its UIButton opens the next page.
        Button(Add<ButtonMode>(mode, "Career"), h.CareerButton).value = "Career";
        Button(Add<ButtonMode>(mode, "Endless"), h.SceneButton).value = "Endless";
        Button(Add<ButtonMode>(mode, "Arena"), h.SceneArenaButton).value = "Arena";
        main.refScene = Page(modes, "Scene");
        Button(Add<ButtonScene>(main.refScene, "Highway"), h.DayTimeButton).value = "Highway";
        main.refDayTime = Page(modes, "DayTime");
        // A null click adds no UIButton. These buttons are only registered for Find and carry
        // their value.
        Button(Add<ButtonDayTime>(main.refDayTime, "Day"), null).value = "Day";
        Button(Add<ButtonDayTime>(main.refDayTime, "Night"), null).value = "Night";
        main.refArenaWait = Page(modes, "ArenaWait");
        Label(main.refArenaWait, "Info", "Waiting");
        main.refArenaFound = Page(modes, "ArenaFound");
        // The player's own profile first, then the opponent's.
        main.onlineProfiles = new[] { Add<UiOnlineProfile>(main.refArenaFound, "Me"), Add<UiOnlineProfile>(main.refArenaFound, "Opponent") };
        Board(main.refLevelSelectionBoard = Go("Levels", modes));

        GameObject pops = main.refPopups = Go("Popups", ui);
        main.popUpLabel = Label(pops, "Title");
        // Popups is no page, so this Cancel binding is not listed anywhere either.
        Bind(Button(pops, "Close", h.PopupClose), "Cancel");
        main.refPopupStore = Page(pops, "StorePopup");
        // Product amounts are cash then gold. These three give only cash, and the next three give
        // only gold.
        Product(main.refPopupStore, "cash1", 5000, 0);
        Product(main.refPopupStore, "cash2", 20000, 0);
        Product(main.refPopupStore, "cash3", 50000, 0);
        Product(main.refPopupStore, "gold1", 0, 10);
        Product(main.refPopupStore, "gold2", 0, 40);
        Product(main.refPopupStore, "gold3", 0, 100);
        Button(main.refPopupStore, "Restore", h.RestorePurchases);
        GameObject gifts = main.refPopupGifts = Page(pops, "GiftsPopup");
        GameObject count = Go("GiftCount", gifts);
        // The counter and the label it writes to share one object.
        count.AddComponent<GiftCounter>().label = count.AddComponent<UILabel>();
        Button(gifts, "Like", h.FacebookLike);
        Button(gifts, "Tweet", h.TweetUs);
        Button(gifts, "Subscribe", h.YoutubeSubscribe);
        Button(gifts, "Video", h.WatchVideo);
        main.refPopupCash = Page(pops, "CashPopup");
        Button(main.refPopupCash, "CashVideo", h.WatchVideo);
        Button(main.refPopupCash, "CashStore", h.StoreButton);
        main.refPopupGold = Page(pops, "GoldPopup");
        Button(main.refPopupGold, "GoldStore", h.StoreButton);
        main.refPopupOffer = Page(pops, "OfferPopup");
        // The offer is the only product that gives both cash and gold.
        Product(main.refPopupOffer, "offer", 10000, 10);
        count = Go("OfferTime", main.refPopupOffer);
        count.AddComponent<OfferCounter>().label = count.AddComponent<UILabel>();
        LevelInfo(main, pops, h);
        GameObject flags = main.refPopupFlags = Page(pops, "FlagsPopup");
        FlagGrid grid = flags.AddComponent<FlagGrid>();
        grid.grid = flags.AddComponent<UIGrid>();
        grid.flagAtlas = Prefab("Flags").AddComponent<UIAtlas>();
        // The three sprite names are the region codes that Data gives dbRegions.
        foreach (string code in new[] { "000", "USA", "ESP" })
            grid.flagAtlas.spriteList.Add(new UISpriteData { name = code });
        GameObject fb = Prefab("FlagButton");
        FlagButton flag = fb.AddComponent<FlagButton>();
        flag.flagSprite = Add<UISprite>(fb, "Flag");
        flag.flagName = Label(fb, "Name");
        // The selection mark starts hidden.
        flag.selectionMark = Go("Selected", fb, false);
        grid.buttonPrefab = fb;

        // The pause window belongs to MnTime and starts hidden under the UI.
        time.refPauseWindow = Go("Pause", ui, false);
        Button(time.refPauseWindow, "Resume", h.Unpause);
        Button(time.refPauseWindow, "PauseHome", h.HomeButton);
        Button(time.refPauseWindow, "PauseAgain", h.AgainButton);
        CoinsAnimationTweens coins = player.coinsAnimation = Add<CoinsAnimationTweens>(ui, "Coins");
        coins.valueLabel = coins.gameObject.AddComponent<UILabel>();
        coins.tweens = new[] { Add<TweenPosition>(coins.gameObject, "Coin", false) };

        // Loader is the last root built, so SceneLoader activates after the managers and the UI.
        Root("Loader", false).AddComponent<SceneLoader>();
        Wake();
    }

    /// <summary>
    /// The window is a kept manager on a child of the UI. The toggles and popup lists call its
    /// handlers. The control and layout popups also pass their new value to SettingsMenu.
    /// </summary>
    static void Settings(GameObject s, UIHelper h)
    {
        SettingsWindow w = Kept<SettingsWindow>(s);
        SettingsMenu menu = s.AddComponent<SettingsMenu>();
        w.music = Toggle(s, "Music", w.Music);
        w.effects = Toggle(s, "Effects", w.Effects);
        w.facebook = Toggle(s, "FacebookLogin", w.Facebook);
        w.cam = Popup(s, "Camera", w.Cam, "Near", "Far");
        w.control = Popup(s, "Control", w.Control, "Button", "SteeringWheel", "Gyro", "Hardware");
        w.layout = Popup(s, "Layout", w.Layout, "Right", "Left");
        // The language list is given no items here.
        w.language = Popup(s, "Language", w.Language);
        w.quality = Popup(s, "Quality", w.Quality, "Low", "Medium", "High");
        // The lambda reads the popup's value when the change happens, not when it is added.
        EventDelegate.Add(w.control.onChange, () => menu.SetControlType(w.control.value));
        EventDelegate.Add(w.layout.onChange, () => menu.SetLayout(w.layout.value));
        w.flag = Label(s, "FlagName");
        Button(s, "Flags", h.FlagsMenu);
        Button(s, "Reset", w.ResetGame);
        Button(s, "RestorePurchases", h.RestorePurchases);
        // Closing the settings saves what they changed (flag, camera, control, layout).
        EventDelegate.Add(Bind(Button(s, "CloseSettings", s.AddComponent<SetActive>().False), "Cancel").GetComponent<UIButton>().onClick, w.Save);
    }

    /// <summary>
    /// Starts in the on state: On is active and Off is hidden. The button is registered under the
    /// toggle's own name, such as "Music". Its click list runs Toggle first and the save second, so
    /// the save sees the new state.
    /// </summary>
    static ToggleObjects Toggle(GameObject parent, string name, EventDelegate.Callback save)
    {
        ToggleObjects t = Add<ToggleObjects>(parent, name);
        t.true_ = new[] { Go("On", t.gameObject) };
        t.false_ = new[] { Go("Off", t.gameObject, false) };
        EventDelegate.Add(Button(t, t.Toggle).GetComponent<UIButton>().onClick, save);
        return t;
    }

    /// <summary>
    /// The items keep their argument order. For example, "Near" comes before "Far" in the camera
    /// list, as the rig's Near and Far anchors are ordered in Race.
    /// </summary>
    static UIPopupList Popup(GameObject parent, string name, EventDelegate.Callback change, params string[] items)
    {
        UIPopupList p = Add<UIPopupList>(parent, name);
        p.items.AddRange(items);
        EventDelegate.Add(p.onChange, change);
        return p;
    }

    /// <summary>
    /// Registered for Find under its id, with no UIButton. The id, amounts and a "Price" label sit
    /// on the PurchaseButton.
    /// </summary>
    static void Product(GameObject parent, string id, int cash, int gold)
    {
        PurchaseButton b = Button(Add<PurchaseButton>(parent, id), null);
        b.id = id;
        b.cash = cash;
        b.gold = gold;
        b.priceLabel = Label(b.gameObject, "Price");
    }

    /// <summary>
    /// The board's MenuRefs calls OpenBoard when it activates and CloseBoard when it deactivates.
    /// The strip's tween starts disabled.
    /// </summary>
    static void Board(GameObject go)
    {
        LevelSelectionBoard board = go.AddComponent<LevelSelectionBoard>();
        Refs(go, board.OpenBoard, board.CloseBoard);
        board.prevButton = Button(go, "PrevBoard", board.PrevBoard);
        board.nextButton = Button(go, "NextBoard", board.NextBoard);
        board.tween = Add<TweenPosition>(go, "Strip", true);
        board.tween.enabled = false;
        for (int i = 0; i < 2; i++)
        {
            // The names count from 1 and the indices from 0. Program's "Level1" is the button with
            // levelIndex 0.
            LevelButton level = Button(Add<LevelButton>(board.tween.gameObject, "Level" + (i + 1)), null);
            GameObject b = level.gameObject;
            level.levelIndex = i;
            level.sceneBG = Add<UISprite>(b, "SceneBG");
            level.sceneSprite = Add<UISprite>(b, "Scene");
            level.missionBG = Add<UISprite>(b, "MissionBG");
            level.missionLabel = Label(b, "Mission");
            level.arrow = Go("Arrow", b);
        }
    }

    /// <summary>
    /// The popup refreshes itself each time it activates and has no closing call. StartRace, which
    /// Program clicks, runs CareerStartButton.
    /// </summary>
    static void LevelInfo(MnUiMain main, GameObject pops, UIHelper h)
    {
        GameObject info = main.refPopupLevelInfo = Go("LevelInfo", pops);
        PopupLevelInfo p = info.AddComponent<PopupLevelInfo>();
        Refs(info, p.Refresh, null);
        p.rewardLabel = Label(info, "Reward");
        p.missionInfoLabel = Label(info, "MissionInfo");
        p.carName = Label(info, "CarName");
        p.carSprite = Add<UISprite>(info, "Car");
        main.refStartCareerButton = Button(info, "StartRace", h.CareerStartButton);
        main.refCareerWaitGroup = Go("Wait", info);
        Add<CareerWaitingInfo>(main.refCareerWaitGroup, "WaitTime").label = Label(main.refCareerWaitGroup, "WaitLabel");
        Button(main.refCareerWaitGroup, "GoldenStart", h.GoldenStartButton);
        Button(info, "UpgradeCar", h.LevelSelectionUpgradeButton);
    }

    /// <summary>
    /// The main menu scene. Both cameras carry the MainCamera tag, and only the menu camera starts
    /// active.
    /// </summary>
    static void Menu()
    {
        GameObject scene = Root("Menu", false);
        scene.AddComponent<MnSceneAudio>();
        scene.AddComponent<DailyBonus>();
        MnGarage garage = scene.AddComponent<MnGarage>();
        garage.menuCam = Go("MenuCam", scene);
        garage.garageCam = Go("GarageCam", scene, false);
        garage.menuCam.tag = garage.garageCam.tag = "MainCamera";
        garage.menuCam.AddComponent<Camera>();
        garage.garageCam.AddComponent<Camera>();
        GameObject car = Go("Car", scene);
        car.AddComponent<RacingBody>().gearInfos = Gears();
        RotateTarget turn = car.AddComponent<RotateTarget>();
        // The car turns by itself at 0.3 about y, inside a yaw range of -180 to 180.
        turn.autoSpeed = new Vector3(0f, 0.3f, 0f);
        turn.min = new Vector2(0f, -180f);
        turn.max = new Vector2(0f, 180f);
        garage.builderAll = Add<BuilderAll>(car, "Builder");

        GameObject ui = Root("GarageUI", false);
        MnUiGarage u = ui.AddComponent<MnUiGarage>();
        UIHelper h = ui.AddComponent<UIHelper>();
        // Dragging on the screen behind the buttons turns the car.
        DragRotateObject drag = Add<DragRotateObject>(ui, "DragArea");
        drag.target = turn;
        // A trigger box the size of a 1280 by 720 screen. Box also moves it to the Ignore Raycast
        // layer.
        Box(drag.gameObject, true, new Vector3(1280f, 720f, 1f));
        // Button returns the object, so selectButton holds a BoxCollider added to it, not the
        // UIButton. That box is no trigger and keeps its layer.
        u.selectButton = Button(ui, "Select", h.SelectButton).AddComponent<BoxCollider>();
        u.coinPriceObj = Go("Price", ui);
        u.coinPriceLabel = Label(u.coinPriceObj, "Value");
        u.buyButton = Button(ui, "Buy", h.BuyButton);
        u.upgradeButton = Button(ui, "Upgrade", h.UpgradeButton);
        u.giftLabelObj = Go("Gift", ui);
        u.giftLabel = Label(u.giftLabelObj, "Value");
        u.refMain = Go("CarInfo", ui);
        GameObject g = u.refGarage = Go("Garage", ui);
        Button(g, "Bodies", h.MenuBody);
        Button(g, "Colors", h.MenuColor);
        Button(g, "Wheels", h.MenuWheel);
        Button(g, "Upgrades", h.MenuUpgrade);
        PowersPanel powers = u.powersPanel = Add<PowersPanel>(g, "Powers");
        powers.infos = new[] { Label(powers.gameObject, "Name") };
        powers.sprites = new UISprite[3];
        powers.labels = new UILabel[3];
        // Three stat bars, each with its value label, Bar0/Value0 to Bar2/Value2, and a separate
        // NOS bar.
        for (int i = 0; i < 3; i++)
        {
            powers.sprites[i] = Add<UISprite>(powers.gameObject, "Bar" + i);
            powers.labels[i] = Label(powers.gameObject, "Value" + i);
        }
        powers.spriteNos = Add<UISprite>(powers.gameObject, "NosBar");
        powers.labelNos = Label(powers.gameObject, "NosValue");

        // Each part page is a UIGrid plus its grid component, with a prefab button for each part.
        u.gridBody = Grid<GridBody>(u.refBodyMenu = Page(g, "BodyMenu"));
        u.gridBody.buttonPrefab = PartButton<ButtonBody>("BodyButton");
        u.gridColor = Grid<GridColor>(u.refColorMenu = Page(g, "ColorMenu"));
        u.gridColor.buttonPrefab = PartButton<ButtonColor>("ColorButton");
        u.gridWheel = Grid<GridWheel>(u.refWheelMenu = Page(g, "WheelMenu"));
        u.gridWheel.buttonPrefab = PartButton<ButtonWheel>("WheelButton");
        GameObject up = u.refUpgradeMenu = Go("UpgradeMenu", g);
        GridUpgrade grid = u.gridUpgrade = up.AddComponent<GridUpgrade>();
        // The upgrade menu refreshes its buttons each time it activates.
        Refs(up, grid.UpdateButtons, null);
        grid.buttons = new ButtonUpgrade[3];
        for (byte i = 0; i < 3; i++)
        {
            ButtonUpgrade b = grid.buttons[i] = Add<ButtonUpgrade>(up, "Stat" + i);
            b.index = i;
            // Each stat button is registered as "Stat0" to "Stat2" and selects itself on click,
            // with its value label as a child.
            b.valueLabel = Label(Button(b, b.Select).gameObject, "Value");
        }
        grid.nosButton = Add<NosButton>(up, "NosUpgrade");
        grid.nosButton.valueLabel = Label(Button(grid.nosButton, grid.nosButton.Select).gameObject, "Value");
        // Activates Menu and GarageUI together.
        Wake();
    }

    /// <summary>
    /// T needs a public field named "grid" that can hold a UIGrid. Otherwise GetField returns null
    /// and SetValue throws.
    /// </summary>
    static T Grid<T>(GameObject page) where T : Component
    {
        page.AddComponent<UIGrid>();
        T grid = page.AddComponent<T>();
        typeof(T).GetField("grid").SetValue(grid, page.GetComponent<UIGrid>());
        return grid;
    }

    // A garage grid's button: the part's sprite and name, its marks, and a click that selects it.
    static GameObject PartButton<T>(string name) where T : MonoBehaviour
    {
        GameObject go = Prefab(name);
        T b = go.AddComponent<T>();
        var f = typeof(T);
        f.GetField("assetSprite").SetValue(b, Add<UISprite>(go, "Sprite"));
        f.GetField("assetName")?.SetValue(b, Label(go, "Name"));
        GameObject mark = Go("Selected", go, false);
        EventMsn msn = mark.AddComponent<EventMsn>();
        msn.eventType = "Toggle";
        // The mark listens for "Toggle" events of its own button type, such as "ButtonBody", and
        // hides itself on one.
        msn.subType = typeof(T).Name;
        msn.onCall.AddListener(mark.AddComponent<SetActive>().False);
        f.GetField("selectionMark").SetValue(b, mark);
        f.GetField("lockMark").SetValue(b, Go("Lock", go, false));
        f.GetField("giftMark")?.SetValue(b, Go("GiftMark", go, false));
        // Binds T's instance method "Select" by name. If T has no such method, CreateDelegate
        // throws.
        EventDelegate.Add(go.AddComponent<UIButton>().onClick, (EventDelegate.Callback)System.Delegate.CreateDelegate(typeof(EventDelegate.Callback), b, "Select"));
        return go;
    }

    static void Race()
    {
        // On a second race the previous race's prefabs are destroyed before RacePrefabs makes new
        // ones.
        if (avatar)
        {
            Object.Destroy(avatar);
            Object.Destroy(road);
            Object.Destroy(police);
        }
        // Roots are unloaded in the order they are made: the round last, as the others' OnDisable
        // and OnDestroy reach it.
        GameObject world = Root("World", false);
        world.AddComponent<MnWorld>();
        // The cars start side by side a lane apart, the first at x 0, where the camera rig and the police car keep to.
        GridSpawner spawner = Add<GridSpawner>(world, "Spawner");
        spawner.grid = spawner.gameObject.AddComponent<UIGrid>();
        // A cell width of 3 matches the lane spacing below.
        spawner.grid.cellWidth = 3f;
        // Lanes lie 3 apart, the traffic car's side sensors' offset, two each way; in multiplayer they carry the traffic.
        TrafficLane[] lanes = new TrafficLane[4];
        float[] x = { -6f, -3f, 0f, 3f };
        for (int i = 0; i < 4; i++)
        {
            lanes[i] = Go("Lane" + i, world, true, x[i]).AddComponent<TrafficLane>();
            // Every lane moves at 2.5 along z.
            lanes[i].speed = new Vector3(0f, 0f, 2.5f);
        }

        GameObject hud = Root("HUD", false);
        MnUiControl control = hud.AddComponent<MnUiControl>();
        control.timerLabel = Label(hud, "Timer");
        control.nearMissLabel = Label(hud, "NearMiss");
        control.policeDistanceLb = Label(hud, "Police");
        // The driving HUD shows once a car of this race has started.
        GameObject game = Go("Game", hud, false);
        // Runs before PoliceStart and Round read police and avatar. The HUD's SetActive is handed
        // over, so the avatar's start can show the HUD.
        RacePrefabs(game.AddComponent<SetActive>());
        UIGame ug = game.AddComponent<UIGame>();
        ug.speed = Meter(game, "Speed");
        ug.distance = Meter(game, "Distance");
        ug.slowMo = Meter(game, "SlowMo");
        ug.nosMeter = Meter(game, "NosMeter");
        // Index 0 is green and index 1 is red. The distance meter starts green.
        ug.distanceColor = new[] { new Color(0.27f, 0.48f, 0.07f), new Color(0.8f, 0.1f, 0.1f) };
        ug.distance.label.color = ug.distance.fill.color = ug.distanceColor[0];
        ug.speed100 = Go("Speed100", game, false);
        ug.missObj = Go("Miss", game, false);
        ug.missLabel = Label(ug.missObj, "Value");
        InputCor pedals = Go("Pedals", game).AddComponent<InputCor>();
        Hold(pedals.gameObject, "Gas", pedals.SetGas);
        Hold(pedals.gameObject, "Brake", pedals.SetBrake);
        // A press sends -1 or 1 and a release sends 0. Pressing Right then releasing gives
        // SetHorizontal(1), then SetHorizontal(0).
        Hold(game, "Left", v => MnInput.ins.SetHorizontal(-v));
        Hold(game, "Right", v => MnInput.ins.SetHorizontal(v));
        // The wheel turns about its pivot as the touch drags, and eases back when let go.
        UIWheel wheel = Button(Add<UIWheel>(game, "Wheel"), null);
        wheel.pivot = Go("Pivot", wheel.gameObject).transform;
        wheel.isLerp = true;
        // Each trigger of the wheel passes its current value to the horizontal input.
        wheel.trigger = Call(wheel.gameObject, () => MnInput.ins.SetHorizontal(wheel.value));
        Button(game, "Horn", ug.Horn);
        // The nitro button holds the nitro input that the car reads while it is pressed.
        Hold(game, "Nos", v => MnInput.ins.SetFire(3, v)).onMouseDown.AddListener(ug.ActivateNOS);
        Button(game, "PauseButton", () => MnTime.SetPause(true, true));

        GameObject score = Root("Score", false);
        MnUiScore s = score.AddComponent<MnUiScore>();
        UIHelper h = score.AddComponent<UIHelper>();
        GameObject p = s.refScorePanel = Go("ScorePanel", score);
        s.missionInfoLb = Label(p, "MissionInfo");
        s.missionInfoColor = new[] { new Color(0.27f, 0.48f, 0.07f), new Color(0.8f, 0.1f, 0.1f) };
        s.missionStatusLb = Label(p, "MissionStatus");
        s.failLb = Label(p, "Fail");
        s.totalScoreLb = Label(p, "TotalScore");
        s.bestScoreIcon = Go("BestScore", p, false);
        s.gamePhoto = Add<UI2DSprite>(p, "Photo");
        s.totalDistanceLb = Label(p, "Distance");
        s.totalDistancePrizeLb = Label(p, "DistancePrize");
        s.topSpeedLb = Label(p, "TopSpeed");
        s.topSpeedPrizeLb = Label(p, "TopSpeedPrize");
        s.timeLb = Label(p, "Time");
        s.timePrizeLb = Label(p, "TimePrize");
        s.overtakesLb = Label(p, "Overtakes");
        s.overtakesPrizeLb = Label(p, "OvertakesPrize");
        s.missionPrizeLb = Label(p, "MissionPrize");
        s.totalPrizeLb = Label(p, "TotalPrize");
        // The score buttons start hidden. Program takes their activation as the sign that the
        // score screen is done.
        GameObject b = s.refAlphaButtons = Go("ScoreButtons", p, false);
        Button(b, "Again", h.AgainButton);
        Button(b, "Home", h.HomeButton);
        Button(b, "Next", h.NextLevelButton);
        Button(b, "ScoreVideo", h.ScoreWindowWatch);
        GameObject c = s.refContinuePanel = Go("Continue", score);
        s.continueTimerLb = Label(c, "ContinueTime");
        s.continueBar = Add<UISprite>(c, "ContinueBar");
        Button(c, "ContinueYes", h.ContinueYesButton);
        Button(c, "ContinueNo", h.ContinueNoButton);
        Button(c, "ContinueVideo", h.ContinueWatchButton);

        // Traffic spawns ahead of the leader; road pieces are laid ahead and hidden behind.
        GameObject traffic = Root("Traffic", false);
        traffic.AddComponent<FollowFirst>();
        traffic.AddComponent<PhotonView>();
        TrafficSpawner spawnerT = traffic.AddComponent<TrafficSpawner>();
        spawnerT.spawnPoints = new TrafficSpawnPoint[4];
        for (int i = 0; i < 4; i++)
        {
            // One spawn point per lane, 60 ahead of the Traffic root, each with a 2 by 2 by 6
            // trigger box.
            spawnerT.spawnPoints[i] = Go("SpawnPoint" + i, traffic, true, x[i], 0f, 60f).AddComponent<TrafficSpawnPoint>();
            Box(spawnerT.spawnPoints[i].gameObject, true, new Vector3(2f, 2f, 6f));
        }
        GameObject maker = Root("RoadMaker", false);
        maker.AddComponent<FollowFirst>();
        // A trigger reports contacts only when one side has a rigidbody. The road pieces have
        // none, so the maker carries a kinematic one.
        maker.AddComponent<Rigidbody>().isKinematic = true;
        // 90 ahead, off the 50-unit piece grid, so the piece it moves is never the one under the car.
        Box(maker, true, new Vector3(20f, 4f, 1f)).center = new Vector3(0f, 0f, 90f);
        maker.AddComponent<RoadMaker>();
        GameObject end = Root("RoadEnd", false);
        end.AddComponent<FollowLast>();
        end.AddComponent<Rigidbody>().isKinematic = true;
        // A 30-wide trigger 30 units behind the last car. Road pieces and cars reaching it are
        // handed to RoadBorder and CarDestroyer.
        Box(end, true, new Vector3(30f, 4f, 1f)).center = new Vector3(0f, 0f, -30f);
        end.AddComponent<RoadBorder>();
        end.AddComponent<CarDestroyer>();

        GameObject pl = Root("PoliceStart", false);
        PoliceLevel pol = pl.AddComponent<PoliceLevel>();
        pol.policeCar = police;
        pol.lookPos = Go("LookPoint", pl, true, 3f, 2f, 4f).transform;

        GameObject rig = Root("CamRig", false);
        rig.AddComponent<FollowFirst>();
        GameObject cam = Root("MainCamera", false);
        // The camera anchors sit on the rig: Near at 2 up and 5 back, Far at 4 up and 9 back.
        cam.AddComponent<MnMainCam>().cams = new[] { Go("Near", rig, true, 0f, 2f, -5f).transform, Go("Far", rig, true, 0f, 4f, -9f).transform };
        cam.AddComponent<MnEffectsCam>().point3D = Go("Point3D", cam, true, 0f, 0f, 5f).transform;
        // The lens eases back and yaws with the acceleration of the rig, which keeps level with the leading car in z.
        GameObject lens = Go("Camera", cam);
        lens.tag = "MainCamera";
        lens.AddComponent<Camera>();
        SpeedEffect speedFx = lens.AddComponent<SpeedEffect>();
        speedFx.transEx = rig.AddComponent<TransformEx>();
        speedFx.transDef = lens.AddComponent<DefaultTransform>();
        speedFx.lerpMult = 2f;
        speedFx.speedMultiplier = new Vector3(0.01f, 0f, -0.2f);
        speedFx.zRange = new Vector2(-0.5f, 0.3f);
        // The scene's build index tells the night highway from the day one.
        int night = MnLoader.loadedLevel == 5 ? 1 : 0;
        // The weather assets are static and built on first use. A second night race reuses the
        // first night's asset.
        if (!weathers[night])
            weathers[night] = Weather(night == 1);
        Root("RenderSettings", false).AddComponent<MnRenderSettings>().assetWheather = weathers[night];

        GameObject round = Root("Round", false);
        round.AddComponent<MnRound>();
        MnArena arena = round.AddComponent<MnArena>();
        arena.avatarPrefab = avatar;
        arena.spawner = spawner;
        round.AddComponent<MnMission>();
        round.AddComponent<MnTrafficLanes>().lanes = lanes;
        // The road list holds the same piece prefab eight times.
        round.AddComponent<MnRoad>().prefabs = new[] { road, road, road, road, road, road, road, road };
        round.AddComponent<MnSceneAudio>();
        // Activates all eleven roots of the race in the order they were made.
        Wake();
    }

    // Day: bright ambient, thin fog and a clear sky; night: dark ambient, denser fog and rain on the camera.
    static readonly AssetWheather[] weathers = new AssetWheather[2];

    /// <summary>
    /// Night values against day values: ambient 0.1, 0.1, 0.2 at 0.4 against 0.8, 0.8, 0.75 at 1,
    /// and fog density 0.02, five times the day's 0.004.
    /// </summary>
    static AssetWheather Weather(bool night)
    {
        AssetWheather w = Prefab(night ? "Night" : "Day").AddComponent<AssetWheather>();
        w.emission = night ? 1f : 0f;
        w.ambientColor = night ? new Color(0.1f, 0.1f, 0.2f) : new Color(0.8f, 0.8f, 0.75f);
        w.ambientIntensity = night ? 0.4f : 1f;
        w.fogColor = night ? new Color(0.05f, 0.05f, 0.1f) : new Color(0.75f, 0.8f, 0.85f);
        w.fogDensity = night ? 0.02f : 0.004f;
        // The day has no effects: an empty list, as the engine gives for an unset one.
        w.wheatherEffects = new AssetWheatherEffect[0];
        if (night)
        {
            // Rain has a screen effect, a world effect and a sound prefab, which is given an
            // AudioSource.
            AssetWheatherEffect effect = Prefab("Rain").AddComponent<AssetWheatherEffect>();
            effect.effect2D = Prefab("RainDrops");
            effect.effect3D = Prefab("RainFall");
            effect.effectFX = Prefab("RainSound");
            effect.effectFX.AddComponent<AudioSource>();
            w.wheatherEffects = new[] { effect };
        }
        return w;
    }

    /// <summary>
    /// A meter is a "Fill" sprite and a "Value" label under one FillMeter.
    /// </summary>
    static FillMeter Meter(GameObject parent, string name)
    {
        FillMeter m = Add<FillMeter>(parent, name);
        m.fill = Add<UISprite>(m.gameObject, "Fill");
        m.label = Label(m.gameObject, "Value");
        return m;
    }

    // The race's prefabs: the player's car, whose start shows the HUD, a road piece and the police car.
    static void RacePrefabs(SetActive hud)
    {
        avatar = Prefab("Avatar");
        OnlineAvatar a = avatar.AddComponent<OnlineAvatar>();
        avatar.AddComponent<PhotonView>();
        // Uses the same gear table as the garage car, but its own array, plus a 0.2 gear change
        // time and a brake force of 2.
        a.rigidBody = avatar.AddComponent<Rigidbody>();
        a.racingBody = avatar.AddComponent<RacingBody>();
        a.racingBody.gearInfos = Gears();
        a.racingBody.gearPassTime = 0.2f;
        a.racingBody.breakForce = 2f;
        a.playerEffects = avatar.AddComponent<PlayerEffects>();
        // Both spark objects start hidden. Index 0 is left and index 1 is right, as the side
        // colliders below are.
        a.playerEffects.sparks = new[] { Go("SparkLeft", avatar, false), Go("SparkRight", avatar, false) };
        // The crash box is hidden with the ghost after a continue, so the car passes what it hit.
        GameObject hull = Box(Go("Hull", avatar), false, new Vector3(1.6f, 1.2f, 3.6f)).gameObject;
        // The car's sides: touching a barrier starts that side's sparks (0 left, 1 right) and leaving it stops them.
        a.playerEffects.sparkColliders = new Collider[2];
        for (int i = 0; i < 2; i++)
        {
            // A for loop shares one i across its iterations. Without this copy, both listeners
            // would read i as 2 after the loop.
            int side = i;
            // The side boxes are triggers, so Box puts them on layer 2. Layer 9 ignores layer 2,
            // so they meet the edge barriers but not the mid barrier.
            EventPhysics e = Go(i == 0 ? "SideLeft" : "SideRight", avatar, true, i == 0 ? -0.8f : 0.8f).AddComponent<EventPhysics>();
            a.playerEffects.sparkColliders[i] = Box(e.gameObject, true, new Vector3(0.1f, 1f, 3.6f));
            e.otherName = "Barrier";
            e.onEnter.AddListener(() => a.SetSparkActive(side));
            e.onExit.AddListener(() => a.SetSparkDective(side));
        }
        avatar.AddComponent<WorldMove>();
        // The car's start shows the driving HUD.
        avatar.AddComponent<EventSingle>().onStart.AddListener(hud.True);
        GameObject builder = Go("Builder", avatar);
        builder.AddComponent<BuilderAll>();
        GhostEffect ghost = avatar.AddComponent<GhostEffect>();
        // The ghost hides the visual builder and the crash hull together.
        ghost.toggleObjects = new[] { builder };
        ghost.objects = new[] { hull };

        GameObject sounds = Go("Audio", avatar);
        sounds.AddComponent<EffectsAudio>().audioSources = sounds.AddComponent<AudioSources>();
        string[] names = { "Engine", "Gear", "Horn", "Hit", "Crash", "Skid", "Brake", "Nos" };
        AudioSourceX[] xs = new AudioSourceX[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // Of the eight sounds, Engine, Gear, Horn, Hit and Crash start active (i < 5), and
            // Skid, Brake and Nos start hidden.
            GameObject sx = Go(names[i], sounds, i < 5);
            sx.AddComponent<AudioSource>();
            xs[i] = sx.AddComponent<AudioSourceX>();
        }
        sounds.GetComponent<AudioSources>().audioSources = xs;

        // A 1-unit trigger that meets the 30-wide "Checkpoint" boxes of the level's triggers.
        Box(Go("Sensor", avatar), true, Vector3.one).gameObject.AddComponent<CheckpointTrigger>();
        GameObject near = Go("NearMiss", avatar);
        Box(near, true, new Vector3(5f, 2f, 4f));
        near.AddComponent<AudioSource>();
        NearColliders nc = near.AddComponent<NearColliders>();
        nc.audiosource = near.AddComponent<AudioSourceX>();
        near.AddComponent<MissCollider>().nearColliders = nc;
        GameObject warning = Go("Warning", avatar);
        // 20 long and centred 12 ahead, so the box covers 2 to 22 units in front of the car, 2
        // wide.
        Box(warning, true, new Vector3(2f, 2f, 20f)).center = new Vector3(0f, 0f, 12f);
        warning.AddComponent<WarningTrigger>();

        road = Prefab("Road");
        // Each piece is 50 long. The border trigger at its far end, 20 wide, is what RoadMaker's
        // box 90 ahead meets.
        road.AddComponent<Road>().lenght = 50f;
        Box(Go("RoadBorder", road, true, 0f, 0f, 50f), true, new Vector3(20f, 2f, 1f));
        // The edges, seen by the traffic's side sensors and the car's sides, and the mid barrier, seen by the sensors alone.
        Box(Go("Barrier", road, true, -8.5f, 0f, 25f), false, new Vector3(1f, 2f, 50f));
        Box(Go("Barrier", road, true, 5.5f, 0f, 25f), false, new Vector3(1f, 2f, 50f));
        // The mid barrier sits at -1.5, halfway between lanes -3 and 0, and is 1.2 wide.
        GameObject mid = Go("Barrier", road, true, -1.5f, 0f, 25f);
        mid.layer = 9;
        Box(mid, false, new Vector3(1.2f, 2f, 50f)).gameObject.AddComponent<MidBarrier>();

        police = Prefab("PoliceCar");
        // Its script moves it, so it is a kinematic body that the car's box isn't pushed out of.
        police.AddComponent<Rigidbody>().isKinematic = true;
        // The police body has the player hull's size and is solid, not a trigger.
        Box(Go("Body", police), false, new Vector3(1.6f, 1.2f, 3.6f));
    }

    // The data set: parts, colours, levels, traffic, regions, and the checkpoint and finish triggers.
    static void Data(MnAssets assets)
    {
        // The perf values are wrapped in PerfInfo in order. Only "Gift Racer" has a gift level
        // other than -1, namely 1.
        DBM0 bodies = Table(Body(0, "Rookie", 0, -1, 0.6f, 0.5f, 0.5f), Body(1, "Gift Racer", 20000, 1, 0.7f, 0.6f, 0.6f), Body(17, "Legend", 60000, -1, 0.9f, 0.8f, 0.8f));
        DBM0 wheels = Table(Part<AssetWheel>(0, "Basic", 0), Part<AssetWheel>(1, "Sport", 3000));
        assets.dbParts = ScriptableObject.CreateInstance<DBM1>();
        // Bodies come first and wheels second in the parts list.
        assets.dbParts.db0 = new[] { bodies, wheels };
        assets.dbColors = Table(Colour(0, "White", 0, Color.white), Colour(1, "Red", 1000, new Color(0.8f, 0.1f, 0.1f)), Colour(2, "Black", 2500, Color.black));
        // Each Vector2 is a checkpoint: distance, then bonus time. Level 0 gets 60 seconds, with
        // bonus time 10 at 60 and at 120 and 0 at 180. Level 1 gets 40 seconds with police and one
        // checkpoint at 150.
        assets.dbLevels = Table(
            Level(0, "Highway", "Day", 60f, 0, 500, false, new Vector2(60f, 10f), new Vector2(120f, 10f), new Vector2(180f, 0f)),
            Level(1, "Highway", "Night", 40f, 0, 800, true, new Vector2(150f, 0f)));
        assets.assetLevelEndless = Level(100, "Highway", "Day", 0f, 0, 0, false);
        assets.assetLevelArena = Level(101, "Highway", "Day", 0f, 0, 500, false, new Vector2(300f, 0f));

        GameObject car = Prefab("TrafficCar");
        AssetTrafficCar asset = car.AddComponent<AssetTrafficCar>();
        asset.assetName = "Van";
        asset.spawnRate = 100;
        TrafficCar t = car.AddComponent<TrafficCar>();
        // Speeds as km/h / 10 (applied x 0.5, shown x 20): 45-60 km/h cruise, 35 behind a car.
        t.minSpeed = 3.5f;
        t.defSpeed = 4.5f;
        t.maxSpeed = 6f;
        t.rigid = car.AddComponent<Rigidbody>();
        GameObject body = Go("TrafficCar", car);
        // The traffic body is solid, 1.6 by 1.4 by 4. Its EventCall runs SetWarning.
        Box(body, false, new Vector3(1.6f, 1.4f, 4f));
        body.AddComponent<EventCall>().onCall.AddListener(t.SetWarning);
        // The front sensor is 4 ahead and 1.5 wide. The side sensors sit 3 left and right, a lane
        // over, and are 2 wide.
        t.colAvoid = new[] { Counter(car, "Front", 0f, 4f, 1.5f), Counter(car, "Left", -3f, 0f, 2f), Counter(car, "Right", 3f, 0f, 2f) };
        t.frontLight = Go("FrontLight", car);
        t.backLight = Go("BackLight", car);
        t.brakeLight = Go("BrakeLight", car, false);
        t.signals = new[] { Go("SignalLeft", car, false), Go("SignalRight", car, false) };
        assets.dbTraffic = Table(asset);

        assets.dbRegions = ScriptableObject.CreateInstance<DBS0>();
        // The codes match the flag atlas sprites built in Boot.
        assets.dbRegions.assets = new AssetMainS[] { Region(0, "000", "World"), Region(1, "USA", "United States"), Region(2, "ESP", "Spain") };
        assets.checkpointTrigger = Trigger("CheckpointTrigger");
        assets.finishTrigger = Trigger("FinishTrigger");
    }

    /// <summary>
    /// The assets keep their argument order.
    /// </summary>
    static DBM0 Table(params AssetMainM[] assets)
    {
        DBM0 table = ScriptableObject.CreateInstance<DBM0>();
        table.assets = assets;
        return table;
    }

    /// <summary>
    /// T needs a public int field "price", or SetValue throws. The part's object is named after the
    /// part.
    /// </summary>
    static T Part<T>(byte id, string name, int price) where T : AssetMainM
    {
        T part = Prefab(name).AddComponent<T>();
        part.id = id;
        part.assetName = name;
        typeof(T).GetField("price").SetValue(part, price);
        return part;
    }

    static AssetColor Colour(byte id, string name, int price, Color tint)
    {
        AssetColor c = Part<AssetColor>(id, name, price);
        c.tintColor = tint;
        return c;
    }

    // A body with its refs: the shell, lights, steering wheel, two exhausts, four wheel points and the paint.
    static AssetBody Body(byte id, string name, int price, int giftLevel, params float[] perf)
    {
        AssetBody b = Part<AssetBody>(id, name, price);
        b.giftLevel = giftLevel;
        b.perfInfos = System.Array.ConvertAll(perf, v => new PerfInfo { value = v });
        GameObject go = b.gameObject;
        BodyRefs refs = go.AddComponent<BodyRefs>();
        refs.body = Go("Shell", go).transform;
        refs.backLights = new[] { Go("BackLight", go), Go("BrakeLight", go, false) };
        refs.steeringWh = Add<DefaultTransform>(go, "SteeringWheel");
        refs.builderExhaust = new BuilderExhaust[2];
        for (int i = 0; i < 2; i++)
        {
            refs.builderExhaust[i] = Add<BuilderExhaust>(go, "Exhaust" + i);
            refs.builderExhaust[i].systems = new[] { refs.builderExhaust[i].gameObject.AddComponent<ParticleSystem>() };
        }
        refs.wheels = new Transform[4];
        for (int i = 0; i < 4; i++)
            refs.wheels[i] = Go("WheelPoint" + i, go, true, i % 2 == 0 ? -0.8f : 0.8f, 0f, i < 2 ? 1.3f : -1.3f).transform;
        // The paint renderer sits on the shell and starts with a new material.
        refs.paint = refs.body.gameObject.AddComponent<MeshRenderer>();
        refs.paint.sharedMaterial = new Material();
        go.AddComponent<EffectsBody>();
        return b;
    }

    static AssetLevel Level(byte id, string scene, string dayTime, float time, int overtakes, int bonus, bool police, params Vector2[] checkpoints)
    {
        AssetLevel level = Prefab("Level" + id).AddComponent<AssetLevel>();
        level.id = id;
        // For example, Level(1, "Highway", "Night", …) gets the name "Highway Night".
        level.assetName = scene + " " + dayTime;
        level.scene = scene;
        level.dayTime = dayTime;
        MissionInfo m = level.missionInfo;
        m.missionTime = time;
        m.overtakes = overtakes;
        m.missionBonus = bonus;
        // A police level is always a reverse one too, since both flags come from the same
        // argument.
        m.isPolice = m.isReverse = police;
        // Vector2 x becomes distance and y becomes bonusTime. (60, 10) gives a checkpoint at 60
        // with 10 seconds of bonus.
        m.checkPoints = System.Array.ConvertAll(checkpoints, c => new Checkpoint { distance = c.x, bonusTime = c.y });
        return level;
    }

    static AssetRegion Region(byte id, string code, string name)
    {
        AssetRegion r = ScriptableObject.CreateInstance<AssetRegion>();
        // The object's name and its isoCode3 are both the code.
        r.name = r.isoCode3 = code;
        r.id = id;
        r.assetName = name;
        return r;
    }

    // The collider that CheckpointTrigger looks for is named "Checkpoint".
    static GameObject Trigger(string name)
    {
        GameObject go = Prefab(name);
        // The 30-wide box covers the road from edge to edge.
        Box(Go("Checkpoint", go), true, new Vector3(30f, 10f, 1f));
        return go;
    }

    // A traffic sensor: the front one sees its own lane; the side ones reach the mid barrier from the inner lanes.
    static ColliderCounter Counter(GameObject car, string name, float x, float z, float width)
    {
        GameObject go = Go(name, car, true, x, 0f, z);
        Box(go, true, new Vector3(width, 1f, 4f));
        // Box has already put this trigger on layer 2. This line moves it to layer 8, and swapping
        // the two steps would leave the sensor on layer 2.
        go.layer = 8;
        return go.AddComponent<ColliderCounter>();
    }

    static GearInfo[] Gears()
    {
        // Rows are minimum speed, maximum speed and acceleration. Gears 0 and 1 are zero. Gear 2
        // covers 0 to 0.4 at 20, gear 3 covers 0.35 to 0.75 at 15, and gear 4 covers 0.7 to 1.3 at
        // 10, so neighbouring ranges overlap by 0.05.
        float[,] g = { { 0f, 0f, 0f }, { 0f, 0f, 0f }, { 0f, 0.4f, 20f }, { 0.35f, 0.75f, 15f }, { 0.7f, 1.3f, 10f } };
        GearInfo[] gears = new GearInfo[5];
        for (int i = 0; i < 5; i++)
            gears[i] = new GearInfo { minSpeed = g[i, 0], maxSpeed = g[i, 1], acceleration = g[i, 2] };
        return gears;
    }

    static BoxCollider Box(GameObject go, bool trigger, Vector3 size)
    {
        // A solid box keeps its object's layer.
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.isTrigger = trigger;
        box.size = size;
        // Triggers are on the engine's "Ignore Raycast" layer, which the traffic sensors ignore.
        if (trigger)
            go.layer = 2;
        return box;
    }

    // A kept manager: it marks its root to survive loads, and the settings reset finds it by tag.
    static T Kept<T>(GameObject go) where T : Singleton<T>
    {
        // T must derive from Singleton<T>.
        T s = go.AddComponent<T>();
        s.dontDestroy = true;
        return s;
    }

    /// <summary>
    /// Kept roots are tagged "Singleton". All roots start inactive and wait in roots for Wake.
    /// </summary>
    static GameObject Root(string name, bool kept)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        if (kept)
            go.tag = "Singleton";
        roots.Add(go);
        return go;
    }

    static void Wake()
    {
        // The list is copied and emptied before any activation. A root made while another wakes
        // goes into the fresh list, not the one being walked.
        GameObject[] all = roots.ToArray();
        roots.Clear();
        foreach (GameObject go in all)
            go.SetActive(true);
    }

    static GameObject Prefab(string name)
    {
        return StandIn.MakePrefab(new GameObject(name));
    }

    static GameObject Go(string name, GameObject parent, bool active = true, float x = 0f, float y = 0f, float z = 0f)
    {
        GameObject go = new GameObject(name);
        // With worldPositionStays false, x, y and z are local to the parent. Lane0 at -6 sits 6
        // left of the World root.
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        // The active flag is applied last, after the position.
        go.SetActive(active);
        return go;
    }

    static T Add<T>(GameObject parent, string name, bool active = true) where T : Component
    {
        return Go(name, parent, active).AddComponent<T>();
    }

    static UILabel Label(GameObject parent, string name, string text = "")
    {
        UILabel label = Add<UILabel>(parent, name);
        label.text = text;
        return label;
    }

    static GameObject Button(GameObject parent, string name, EventDelegate.Callback click)
    {
        // Makes a child of that name and registers it, returning the child, not the component.
        return Button(Go(name, parent).transform, click).gameObject;
    }

    // A button the player clicks, found by its name with Find; click, if any, is its UIButton's.
    static T Button<T>(T button, EventDelegate.Callback click) where T : Component
    {
        // A second button of the same name replaces the first. Each race re-registers "Gas", so
        // Find returns the newest.
        buttons[button.name] = button.gameObject;
        if (click != null)
            EventDelegate.Add(button.gameObject.AddComponent<UIButton>().onClick, click);
        return button;
    }

    // A held button: a touch's press (EventMouse's mouse down) calls hold with 1, its release with 0.
    static EventMouse Hold(GameObject parent, string name, System.Action<float> hold)
    {
        // Held buttons get no UIButton, so they react only to the press and release messages.
        EventMouse m = Button(Add<EventMouse>(parent, name), null);
        m.onMouseDown.AddListener(() => hold(1f));
        m.onMouseUp.AddListener(() => hold(0f));
        return m;
    }

    /// <summary>
    /// The button of the current scenes with that name, as the player sees it labelled.
    /// </summary>
    public static GameObject Find(string name)
    {
        GameObject go;
        // An unknown name, or a destroyed button such as a past race's "Gas", gives null.
        return buttons.TryGetValue(name, out go) && go ? go : null;
    }

    // A menu page: it hides itself when its parent hides and runs its calls on opening and closing.
    static GameObject Page(GameObject parent, string name)
    {
        GameObject go = Go(name, parent);
        // A page's MenuRefs carries no open or close calls.
        Refs(go, null, null);
        return go;
    }

    // A pad's axis (Submit, Cancel) presses the button; the menu page it sits on, if any, lists the binding.
    static GameObject Bind(GameObject button, string axis)
    {
        UIAxisBinding b = button.AddComponent<UIAxisBinding>();
        b.axisName = axis;
        // The search starts at the button itself and includes inactive parents.
        MenuRefs page = button.GetComponentInParent<MenuRefs>(true);
        if (page)
        {
            // binds grows by one per call. A page with two bound buttons ends with two entries, in
            // binding order.
            System.Array.Resize(ref page.binds, page.binds.Length + 1);
            page.binds[page.binds.Length - 1] = b;
        }
        return button;
    }

    static void Refs(GameObject go, UnityAction onActive, UnityAction onDeactive)
    {
        // A null action leaves that MenuRefs field null.
        MenuRefs refs = go.AddComponent<MenuRefs>();
        refs.onActive = Call(go, onActive);
        refs.onDeactive = Call(go, onDeactive);
    }

    static EventCall Call(GameObject go, UnityAction action)
    {
        // With no action, no EventCall is added.
        if (action == null)
            return null;
        EventCall call = go.AddComponent<EventCall>();
        call.onCall.AddListener(action);
        return call;
    }
}
