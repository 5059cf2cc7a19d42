/*
 * The game's scene, built in code: what Unity's scene file and prefabs would hold. Every scene
 * object with its scripts and values, the ticket and icon prefabs under an inactive holder, the
 * animators' states and events, and the buttons' onClick wiring. Art is blank: sprites, clips and
 * materials are empty placeholders.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Scene
{
    /// <summary>
    /// The scratch cameras' culling mask takes only this layer, so the brushes moved onto it are
    /// all they render.
    /// </summary>
    const int BrushLayer = 8;
    // The main camera shows 0.01 world units per screen pixel.
    const float CameraSize = 6.4f;
    /// <summary>
    /// Local scale given to each scratch brush, on both x and y.
    /// </summary>
    const float BrushSize = 0.9f;
    // Share of the scratch camera's view that completes a ticket: insta-scratch covers 0.8 to 0.99 of
    // it on every level, one short stroke under 0.1.
    const float CompleteConditions = 0.6f;
    /// <summary>
    /// Spot count per level, indexed by level minus one; BuildScratchArea lays the spots out in 3
    /// columns of up to 4 rows, so a level can hold at most 12.
    /// </summary>
    static readonly int[] spotCounts = { 6, 8, 9, 9, 5, 11 };

    /// <summary>
    /// The object that Drag sends its pointer events to; it is set in BuildGameUI.
    /// </summary>
    public GameObject touchPanel;
    /// <summary>
    /// The level list's scroll view, which the scroll command moves; it is set in BuildLevelUI.
    /// </summary>
    public ScrollRect levelList;
    /// <summary>
    /// AddButton adds this manager's ButtonClick to every button, so it is created before the first
    /// button is built.
    /// </summary>
    AudioFXManager audioFX;
    /// <summary>
    /// Every object made by Root, in creation order; each is created inactive and turned on by the
    /// activation passes in BuildAll.
    /// </summary>
    readonly List<GameObject> roots = new List<GameObject>();

    public static Scene Build()
    {
        Scene scene = new Scene();
        scene.BuildAll();
        return scene;
    }

    void BuildAll()
    {
        // A plain Transform is used here (ui false), since the camera is not a UI object.
        GameObject mainCamera = Root("Main Camera", false);
        mainCamera.tag = "MainCamera";
        mainCamera.transform.position = new Vector3(0, 0, -10);
        // An orthographic size of 6.4 makes the visible height 12.8 world units.
        mainCamera.AddComponent<Camera>().orthographicSize = CameraSize;
        Root("SetupSettings", false).AddComponent<SetupSettings>();
        // SetupSettings' tables are read below to fit each ticket's scratch view to its path.
        foreach (GameObject root in roots) root.SetActive(true);

        // This root is added after the first activation pass, so it stays inactive until the
        // second pass; the buttons built before then already hold its ButtonClick as a listener.
        GameObject audioObject = Root("AudioFXManager", false);
        audioObject.AddComponent<AudioSource>();
        audioFX = audioObject.AddComponent<AudioFXManager>();
        audioFX.buttonClick = new AudioClip { name = "buttonClick" };
        audioFX.matchedIcons = new AudioClip { name = "matchedIcons" };
        audioFX.scratchSound = new AudioClip { name = "scratchSound" };

        // Holds the ticket and icon templates. It is not made by Root, so neither activation pass
        // turns it on, and nothing under it is in the active hierarchy that Describe and Tap walk.
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);

        // Cashier (game UI) starts before DailyBonus, which pays into it. The active XPTracker (game
        // UI) is enabled before the passive one (level list), so on a level-up its slide ends first
        // in each frame and the passive one already sees the new level.
        BuildGameUI();
        BuildLevelUI();
        BuildMessages();
        BuildTickets(prefabs.transform);
        // The second pass turns on the UI, message and spawner roots in the order they were made,
        // which is the order the comment above relies on. Roots turned on by the first pass are
        // set active again here.
        foreach (GameObject root in roots) root.SetActive(true);
    }

    void BuildGameUI()
    {
        GameObject gameUI = Root("GameUI", true);
        ((RectTransform)gameUI.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        gameUI.AddComponent<GameUI>();

        // Cashier shares this object with its Text and with an AudioSource that holds the coins
        // clip; its particles go on a plain child.
        GameObject balance = Child("Balance", gameUI.transform, true);
        balance.AddComponent<Text>();
        balance.AddComponent<AudioSource>().clip = new AudioClip { name = "coins" };
        Cashier cashier = balance.AddComponent<Cashier>();
        cashier.myParticles = Child("CoinParticles", balance.transform, false).AddComponent<ParticleSystem>();

        GameObject xpBar = Child("XPBar", gameUI.transform, true);
        xpBar.AddComponent<Slider>();
        XPTracker xp = xpBar.AddComponent<XPTracker>();
        // Two labels: the level number, and a drop label that is hidden until used.
        xp.label = Label("XPLevel", xpBar.transform, "");
        xp.labelDrop = Label("LabelDrop", xpBar.transform, "");
        xp.labelDrop.gameObject.SetActive(false);
        xp.labelDrop.gameObject.AddComponent<LabelDrop>();
        // The default state Drop plays each time the label is enabled; it lasts 1.5 s and sends
        // DisableMe at 1.5 s, which is after 45 frames.
        Animate(xp.labelDrop.gameObject, "Drop", State("Drop", 1.5f, 1.5f, "DisableMe"));

        // Given no actions, ButtonObject leaves the Button non-interactable, with only the click
        // sound in its onClick; the behaviour sits in a separate component on the same object.
        ButtonObject("BackButton", gameUI.transform).AddComponent<BackButton>();
        GameObject bet = ButtonObject("BetButton", gameUI.transform);
        bet.AddComponent<BetButton>().label = Label("BetLabel", bet.transform, "");
        ButtonObject("InstaScratch", gameUI.transform).AddComponent<InstaScratchButton>();
        // Drag sends its pointer events here.
        touchPanel = Child("TouchPanel", gameUI.transform, true);
        touchPanel.AddComponent<TouchPanel>();
    }

    void BuildLevelUI()
    {
        GameObject levelUI = Root("LevelUI", true);
        ((RectTransform)levelUI.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        LevelUI ui = levelUI.AddComponent<LevelUI>();
        ui.blured = Child("Blured", levelUI.transform, true);
        ui.blured.AddComponent<Image>();

        GameObject scroll = Child("LevelScroll", levelUI.transform, true);
        levelList = scroll.AddComponent<ScrollRect>();
        levelList.verticalScrollbar = Child("Scrollbar", scroll.transform, true).AddComponent<Scrollbar>();
        scroll.AddComponent<LevelScroll>();
        // One pair of sprites is shared by all six level buttons.
        Sprite openButton = new Sprite { name = "openButton" }, openTicket = new Sprite { name = "openTicket" };
        // Buttons 1 to 6 take levelIDs matching the ticket levels that BuildTickets builds.
        for (int i = 1; i <= 6; i++)
        {
            GameObject level = Child("Level" + i, scroll.transform, true);
            LevelButton button = level.AddComponent<LevelButton>();
            button.levelID = i;
            button.levelLabel = Label("LevelLabel" + i, level.transform, "");
            button.betsLabel = Label("Bets" + i, level.transform, "");
            button.button = Child("ButtonImage" + i, level.transform, true).AddComponent<Image>();
            button.ticket = Child("TicketImage" + i, level.transform, true).AddComponent<Image>();
            button.openButton = openButton;
            button.openTicket = openTicket;
            button.openButtonColor = new Color(1f, 0.85f, 0.2f);
        }

        GameObject levelXP = Child("LevelXP", levelUI.transform, true);
        levelXP.AddComponent<Slider>();
        XPTracker passive = levelXP.AddComponent<XPTracker>();
        // This tracker is marked passive and gets a label but no drop label.
        passive.passive = true;
        passive.label = Label("LevelXPLabel", levelXP.transform, "");

        GameObject reset = Child("ResetButton", levelUI.transform, true);
        ResetButton resetButton = reset.AddComponent<ResetButton>();
        // AddButton, not ButtonObject, so interactable keeps the Button default; a click plays the
        // sound, then runs ResetStats.
        AddButton(reset, resetButton.ResetStats);
    }

    void BuildMessages()
    {
        GameObject notice = Root("CompleteNotice", true);
        CompleteNotice completeNotice = notice.AddComponent<CompleteNotice>();
        completeNotice.panel = Child("NoticePanel", notice.transform, true).AddComponent<Image>();
        // The panel and text start fully transparent, and Describe leaves out a Text whose alpha
        // is 0, so the notice shows nothing until its alpha is raised.
        completeNotice.panel.color = new Color(0, 0, 0, 0);
        completeNotice.text = Label("NoticeText", notice.transform, "Finish the ticket first!");
        completeNotice.text.color = new Color(1, 1, 1, 0);

        GameObject messager = Root("PrizeMessager", true);
        PrizeMessager prizeMessager = messager.AddComponent<PrizeMessager>();
        prizeMessager.WonWindow = Child("WonWindow", messager.transform, true);
        prizeMessager.WonWindow.SetActive(false);
        WonMessage won = prizeMessager.WonWindow.AddComponent<WonMessage>();
        won.myMultiplier = Label("Multiplier", prizeMessager.WonWindow.transform, "");
        won.myAmount = Label("Amount", prizeMessager.WonWindow.transform, "");
        // The window starts inactive; on each enable its default state Won plays for 3 s, sending
        // CountMoney at 0.5 s and EndMessage at 3 s.
        Animate(prizeMessager.WonWindow, "Won", State("Won", 3f, 0.5f, "CountMoney", 3f, "EndMessage"));
        prizeMessager.LostMessage = Child("LostMessage", messager.transform, true);
        prizeMessager.LostMessage.SetActive(false);
        prizeMessager.LostMessage.AddComponent<UnluckyStamp>();
        // This text is only described while LostMessage is active.
        prizeMessager.LostMessage.AddComponent<Text>().text = "Unlucky!";

        GameObject newLevel = Root("NewLevelMessage", true);
        NewLevelMessage message = newLevel.AddComponent<NewLevelMessage>();
        // No default state, because Find(null) matches no state, so enabling plays nothing; "show"
        // plays only on SetTrigger("show") and lasts 1 s with no events.
        Animate(newLevel, null, State("show", 1f));
        // Hidden children are UI objects that start inactive.
        message.panel = Hidden("Panel", newLevel.transform);
        message.panel.AddComponent<Image>();
        message.levelText = Label("LevelText", newLevel.transform, "");
        message.levelText.gameObject.SetActive(false);
        message.particles = Hidden("Particles", newLevel.transform);
        message.particles.AddComponent<ParticleSystem>();
        message.salute = Hidden("Salute", newLevel.transform);
        message.wheelButton = Hidden("WheelButton", newLevel.transform);
        message.wheelOfFortune = Hidden("Wheel", newLevel.transform);
        message.wheelOfFortune.AddComponent<Wheel>();
        // Hide is entered only by its trigger; after 0.5 s it ends and the WheelDisable
        // behaviour's OnStateExit runs.
        AnimatorState hide = State("Hide", 0.5f);
        hide.behaviours.Add(new WheelDisable());
        Animate(message.wheelOfFortune, null, hide);
        // A click plays the sound, shows the wheel, then hides this button, in that order.
        AddButton(message.wheelButton, () => message.wheelOfFortune.SetActive(true), () => message.wheelButton.SetActive(false));
        message.button = Hidden("NextButton", newLevel.transform);
        // The next button runs GoToNewTicket after the click sound.
        AddButton(message.button, message.GoToNewTicket);

        GameObject shop = Root("ShopManager", true);
        shop.AddComponent<ShopManager>();
        GameObject buyCoins = Hidden("BuyCoins", shop.transform);
        BuyCoins buy = buyCoins.AddComponent<BuyCoins>();
        Label("ShopText", buyCoins.transform, "Watch an ad for 50 coins");
        // Given an action, this button is interactable; its Button component is kept as watchAds.
        buy.watchAds = ButtonObject("WatchAd", buyCoins.transform, buy.ShowRewardedAd).GetComponent<Button>();
        // Closing only deactivates the BuyCoins panel.
        ButtonObject("CloseShop", buyCoins.transform, () => buyCoins.SetActive(false));

        GameObject bonus = Root("DailyBonus", true);
        bonus.AddComponent<DailyBonus>().myText = Label("BonusAmount", bonus.transform, "");
        // DailyBonus is an active root, so Show plays as soon as the second pass turns it on: it
        // lasts 3 s and sends DisableMe at 3 s.
        Animate(bonus, "Show", State("Show", 3f, 3f, "DisableMe"));

        GameObject rate = Root("RateUs", true);
        RateUs rateUs = rate.AddComponent<RateUs>();
        rateUs.rateUsPanel = Hidden("RateUsPanel", rate.transform);
        RateUsPanel panel = rateUs.rateUsPanel.AddComponent<RateUsPanel>();
        Label("RateText", rateUs.rateUsPanel.transform, "Enjoying the game? Rate us!");
        // A click on the rate button plays the sound, then runs WasAccepted, then DisableMe.
        ButtonObject("RateButton", rateUs.rateUsPanel.transform, rateUs.WasAccepted, panel.DisableMe);
        ButtonObject("LaterButton", rateUs.rateUsPanel.transform, panel.DisableMe);
    }

    void BuildTickets(Transform prefabs)
    {
        // The order of these names matters: case 1 below assigns the icons by index, from 0 for
        // seven to 8 for bigwin.
        string[] fruitNames = { "seven", "bar", "cherry", "melon", "leamon", "plum", "orange", "banana", "bigwin" };
        GameObject[] fruitIcons = new GameObject[fruitNames.Length];
        for (int i = 0; i < fruitNames.Length; i++) fruitIcons[i] = Icon(fruitNames[i], prefabs, 0);
        GameObject[] dice = new GameObject[6];
        for (int i = 0; i < 6; i++) dice[i] = Icon("dice" + (i + 1), prefabs, 0);
        string[] vegetableNames = { "carrot", "mushroom", "corn", "cabbage", "tomato", "peper" };
        GameObject[] vegetables = new GameObject[vegetableNames.Length];
        for (int i = 0; i < vegetableNames.Length; i++) vegetables[i] = Icon(vegetableNames[i], prefabs, 0);

        // One controller is shared by all six tickets. FlyIn is the default and sends OnPosition
        // at 1 s; Trash sends OnTrashed at 0.5 s; TurnCard and TurnCardBack last 0.5 s with no
        // events and are entered only by trigger.
        RuntimeAnimatorController ticketAnimation = Controller("FlyIn", State("FlyIn", 1f, 1f, "OnPosition"),
            State("Trash", 0.5f, 0.5f, "OnTrashed"), State("TurnCard", 0.5f), State("TurnCardBack", 0.5f));
        GameObject[] tickets = new GameObject[6];
        for (int level = 1; level <= 6; level++)
        {
            // The ticket is a plain child of the inactive holder; tickets[level - 1] keeps it as a
            // template for the spawner.
            GameObject ticket = Child("Ticket" + level, prefabs, false);
            tickets[level - 1] = ticket;
            Ticket script = ticket.AddComponent<Ticket>();
            script.ticketID = level;
            script.trashClip = new AudioClip { name = "trash" };
            ticket.AddComponent<Animator>().runtimeAnimatorController = ticketAnimation;
            ticket.AddComponent<AudioSource>();
            // Each level gets its own prize manager and icon set. The last argument of Icon is its
            // number of text faces: 1 for level 4 and 2 for each level 5 icon.
            switch (level)
            {
                case 1:
                    PrizeManager1 fruit = ticket.AddComponent<PrizeManager1>();
                    fruit.sevenIcon = fruitIcons[0]; fruit.barIcon = fruitIcons[1]; fruit.cherryIcon = fruitIcons[2];
                    fruit.melonIcon = fruitIcons[3]; fruit.leamonIcon = fruitIcons[4]; fruit.plumIcon = fruitIcons[5];
                    fruit.orangeIcon = fruitIcons[6]; fruit.bananaIcon = fruitIcons[7]; fruit.bigWinIcon = fruitIcons[8];
                    break;
                case 2: ticket.AddComponent<PrizeManager2>().icons = dice; break;
                case 3: ticket.AddComponent<PrizeManager3>().icons = vegetables; break;
                case 4: ticket.AddComponent<PrizeManager4>().icon = Icon("number", prefabs, 1); break;
                case 5:
                    PrizeManager5 cards = ticket.AddComponent<PrizeManager5>();
                    cards.dealerIcon = Icon("dealer", prefabs, 2);
                    cards.icon = Icon("hand", prefabs, 2);
                    break;
                case 6:
                    PrizeManager6 candy = ticket.AddComponent<PrizeManager6>();
                    candy.icon = Icon("candy", prefabs, 0);
                    candy.bonus1XIcon = Icon("1X", prefabs, 0);
                    candy.bonus2XIcon = Icon("2X", prefabs, 0);
                    break;
            }
            // The scratch area is built after the prize manager, so it comes later in the ticket's
            // children.
            BuildScratchArea(ticket, level);
        }

        // Made last, so the second activation pass turns the spawner on after every other root.
        GameObject spawner = Root("TicketSpowner", false);
        spawner.AddComponent<TicketSpowner>().tickets = tickets;
    }

    /// <summary>Spots, scratch camera, brushes, coin, masks and info buttons of one ticket.</summary>
    void BuildScratchArea(GameObject ticket, int level)
    {
        // The scratch camera views the box around the level's insta-scratch path, in world units.
        float unitsPerPixel = 2 * CameraSize / Screen.height;
        // Both corners start at the opposite extremes, so the first point sets both of them.
        Vector2 min = new Vector2(float.MaxValue, float.MaxValue), max = new Vector2(float.MinValue, float.MinValue);
        // This table is indexed by the level itself, 1 to 6, and not by level minus one as
        // spotCounts is.
        foreach (Vector2 point in SetupSettings.scretchPoints[level])
        {
            // Points are screen fractions, with 0.5 at the centre. With Screen.height 1280
            // unitsPerPixel is 0.01, so on a 720-wide screen the point (0.75, 0.5) maps to (1.8,
            // 0).
            Vector2 world = new Vector2((point.x - 0.5f) * Screen.width * unitsPerPixel, (point.y - 0.5f) * Screen.height * unitsPerPixel);
            min = new Vector2(System.Math.Min(min.x, world.x), System.Math.Min(min.y, world.y));
            max = new Vector2(System.Math.Max(max.x, world.x), System.Math.Max(max.y, world.y));
        }
        Vector2 size = max - min, centre = Vector2.Lerp(min, max, 0.5f);
        // The texture's longer side is 48 pixels and the other side keeps the box's ratio: a box 4
        // by 2 units gives 48 by 24, and a box 2 by 3 gives 32 by 48.
        int width = size.x >= size.y ? 48 : Mathf.RoundToInt(48 * size.x / size.y);
        int height = size.x >= size.y ? Mathf.RoundToInt(48 * size.y / size.x) : 48;

        // Spots go in 3 columns of 4 rows, filled row by row from the top left: for i = 4, the
        // column is 1 and the row is 1, so x = min.x + size.x * 1.5 / 3 (the centre) and y = max.y
        // - size.y * 1.5 / 4.
        for (int i = 0; i < spotCounts[level - 1]; i++)
        {
            GameObject spot = Child("Spot" + i, ticket.transform, false);
            spot.tag = "Spot";
            spot.transform.localPosition = new Vector3(min.x + size.x * (i % 3 + 0.5f) / 3, max.y - size.y * (i / 3 + 0.5f) / 4, 0);
        }

        GameObject scratch = Child("ScratchTracker", ticket.transform, false);
        // The camera is placed at the box centre, at z -10 in front of the ticket, as the main
        // camera is.
        scratch.transform.localPosition = new Vector3(centre.x, centre.y, -10);
        Camera camera = scratch.AddComponent<Camera>();
        // The texture keeps the box's ratio, so with orthographicSize set to half the box height,
        // the view's width matches the box width as well.
        camera.targetTexture = new RenderTexture(width, height, 0) { name = "ScratchTexture" + level };
        camera.cullingMask = 1 << BrushLayer;
        camera.orthographicSize = size.y / 2;
        ScratchTracker tracker = scratch.AddComponent<ScratchTracker>();
        tracker.completeConditions = CompleteConditions;
        // A fixed pool of ten brushes is placed on the brush layer so that only the scratch camera
        // sees them.
        tracker.brushes = new GameObject[10];
        for (int i = 0; i < tracker.brushes.Length; i++)
        {
            GameObject brush = Child("Brush" + i, ticket.transform, false);
            brush.layer = BrushLayer;
            // They start at local (100, 100), far from a box built from screen fractions, so a
            // fresh ticket's scratch view shows no brush.
            brush.transform.localPosition = new Vector3(100, 100, 0);
            brush.transform.localScale = new Vector3(BrushSize, BrushSize, 1);
            brush.AddComponent<SpriteRenderer>();
            tracker.brushes[i] = brush;
        }
        tracker.coin = Child("Coin", ticket.transform, false);
        // The coin's renderer starts disabled, so it is not drawn until something enables it.
        tracker.coin.AddComponent<SpriteRenderer>().enabled = false;
        tracker.coin.AddComponent<Coin>();
        tracker.clearMask = Hidden("ClearMask", ticket.transform);
        tracker.cross = Child("Cross", ticket.transform, false);

        GameObject info = Child("Info", ticket.transform, true);
        // Two info buttons, one set with toInfo true and one with false.
        info.AddComponent<InfoButton>().toInfo = true;
        GameObject infoBack = Child("InfoBack", ticket.transform, true);
        infoBack.AddComponent<InfoButton>().toInfo = false;
    }

    /// <summary>An icon prefab: IconPic with its particles, an Animator, tag IconPic, and its Texts.</summary>
    static GameObject Icon(string name, Transform prefabs, int texts)
    {
        GameObject icon = Child(name, prefabs, false);
        icon.tag = "IconPic";
        icon.AddComponent<Animator>();
        IconPic pic = icon.AddComponent<IconPic>();
        GameObject particle = Child("Particle", icon.transform, false);
        pic.myParticle = particle.AddComponent<ParticleSystem>();
        particle.AddComponent<Renderer>();
        pic.isWorldCanvas = texts > 0;
        for (int i = 0; i < texts; i++) Label("Face" + i, icon.transform, "");
        return icon;
    }

    /// <summary>Touches the screen at one point and drags to another, in fractions of the screen.</summary>
    public void Drag(float x1, float y1, float x2, float y2)
    {
        // Fractions are turned into pixels: Drag(0.2, 0.5, 0.8, 0.5) on a 720-wide screen goes
        // from x 144 to x 576 in ten OnDrag steps of 43.2 pixels.
        Engine.Drag(touchPanel, new Vector2(x1 * Screen.width, y1 * Screen.height), new Vector2(x2 * Screen.width, y2 * Screen.height), 10);
    }

    /// <summary>What the screen shows: each active object with a Text, Button, Slider, Scrollbar, Image sprite, IconPic or playing AudioSource.</summary>
    public static string Describe()
    {
        // One line per active object, as "name: parts", in Hierarchy order; an object with no
        // parts is left out.
        StringBuilder screen = new StringBuilder();
        foreach (GameObject go in Engine.Hierarchy())
        {
            List<string> parts = new List<string>();
            Text text = go.GetComponent<Text>();
            // A Text with alpha 0 counts as not shown.
            if (text != null && text.color.a > 0) parts.Add("\"" + text.text + "\"");
            Button button = go.GetComponent<Button>();
            if (button != null) parts.Add(button.interactable ? "on" : "off");
            Slider slider = go.GetComponent<Slider>();
            if (slider != null) parts.Add(slider.value + "/" + slider.maxValue);
            Scrollbar scrollbar = go.GetComponent<Scrollbar>();
            // The scrollbar value is written with two decimals, as are the audio volume and pitch
            // below.
            if (scrollbar != null) parts.Add(scrollbar.value.ToString("0.00"));
            Image image = go.GetComponent<Image>();
            if (image != null && image.sprite != null) parts.Add(image.sprite.name);
            AudioSource audio = go.GetComponent<AudioSource>();
            if (audio != null && audio.isPlaying) parts.Add(audio.clip.name + " volume " + audio.volume.ToString("0.00") + " pitch " + audio.pitch.ToString("0.00"));
            // Icon always adds an Animator next to IconPic; "-" means no trigger has been set yet.
            if (go.GetComponent<IconPic>() != null) parts.Add(go.GetComponent<Animator>().lastTrigger ?? "-");
            if (parts.Count > 0) screen.AppendLine(go.name + ": " + string.Join(" ", parts));
        }
        return screen.ToString();
    }

    /// <summary>
    /// Created inactive and recorded in roots, so only BuildAll's activation passes turn it on; ui
    /// adds a RectTransform.
    /// </summary>
    GameObject Root(string name, bool ui)
    {
        GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        go.SetActive(false);
        roots.Add(go);
        return go;
    }

    static GameObject Child(string name, Transform parent, bool ui)
    {
        GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        // Parenting with worldPositionStays false keeps the new object's default local values
        // relative to its parent.
        go.transform.SetParent(parent, false);
        return go;
    }

    static GameObject Hidden(string name, Transform parent)
    {
        // A UI child turned off straight after it is made.
        GameObject go = Child(name, parent, true);
        go.SetActive(false);
        return go;
    }

    static Text Label(string name, Transform parent, string text)
    {
        // The label is always a UI child holding only a Text.
        Text label = Child(name, parent, true).AddComponent<Text>();
        label.text = text;
        return label;
    }

    GameObject ButtonObject(string name, Transform parent, params UnityAction[] onClick)
    {
        GameObject go = Child(name, parent, true);
        Button button = AddButton(go, onClick);
        // A button is only clickable when it has actions of its own besides the click sound.
        button.interactable = onClick.Length > 0;
        return go;
    }

    /// <summary>A Button that clicks, then runs its listeners, as the scene's onClick lists would.</summary>
    Button AddButton(GameObject go, params UnityAction[] onClick)
    {
        // The click sound is added first, so it plays before the actions; this reads audioFX,
        // which must already be set.
        Button button = go.AddComponent<Button>();
        button.onClick.AddListener(audioFX.ButtonClick);
        foreach (UnityAction action in onClick) button.onClick.AddListener(action);
        return button;
    }

    static AnimatorState State(string name, float length, params object[] events)
    {
        AnimatorState state = new AnimatorState { name = name, length = length };
        // Events come as flat pairs of time and method name: State("Won", 3f, 0.5f, "CountMoney",
        // 3f, "EndMessage") gives (0.5, CountMoney) and (3, EndMessage). Each time must be a float
        // literal, since a boxed int fails the cast.
        for (int i = 0; i < events.Length; i += 2)
        {
            state.events.Add(new KeyValuePair<float, string>((float)events[i], (string)events[i + 1]));
        }
        return state;
    }

    static RuntimeAnimatorController Controller(string defaultState, params AnimatorState[] states)
    {
        // The default state plays on enable only if a state has that exact name; if none does, as
        // with null, nothing plays until a trigger.
        RuntimeAnimatorController controller = new RuntimeAnimatorController { defaultState = defaultState };
        controller.states.AddRange(states);
        return controller;
    }

    static void Animate(GameObject go, string defaultState, params AnimatorState[] states)
    {
        // Each call makes a new controller; only the tickets share one, passed in through
        // Controller.
        go.AddComponent<Animator>().runtimeAnimatorController = Controller(defaultState, states);
    }
}
