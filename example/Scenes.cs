// The game's three scenes, built as their scene files would: objects, the game's components, the
// references and data that the Inspector holds. Art is blank placeholders named after its field.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public partial class Host
{
    // Assets shared by the shop and the game, as in a Unity project.
    static readonly Texture[] Textures = Enumerable.Range(0, 3).Select(i => new Texture { name = "Texture" + i }).ToArray();
    /// <summary>
    /// Three wing textures beside three body textures; the shop and QuestManager both get these
    /// same arrays, so index i is the same texture in each.
    /// </summary>
    static readonly Texture[] Wings = Enumerable.Range(0, 3).Select(i => new Texture { name = "Wings" + i }).ToArray();

    /// <summary>
    /// Builds the main menu: the menu canvas, the in-app shop and the start point. Fields set here
    /// are kept, because FillUnset runs last and fills only what is still unset.
    /// </summary>
    void BuildMainMenu()
    {
        GameObject canvas = Make("MenuCanvas"), inApp = Make("InApp");
        // The start point gets both roots, the menu canvas and the shop, which are both active at
        // first.
        gameStartPoint start = Make("GameStart").AddComponent<gameStartPoint>();
        start.MainMenu = canvas;
        start.InApp = inApp;
        MainMenu menu = Make("Menu").AddComponent<MainMenu>();
        menu.gameObject.AddComponent<AudioSource>();
        // The true or false argument decides what is visible when the scene opens: the main panel
        // and its two buttons are, the others start hidden.
        Place(menu, canvas, true, "MainPanel", "volumeBtn", "SelectGameBtn");
        Place(menu, canvas, false, "Rate", "chooseGame", "Exit", "ChoosePlayerPnl", "getBonusPnl", "NamePnl");
        // The player buttons are active themselves but sit under the hidden ChoosePlayerPnl, so
        // they are not active in the hierarchy and the host refuses ChoosePlayer2 and
        // ChoosePlayer3 until that panel is shown.
        Place(menu, menu.ChoosePlayerPnl, true, "Player2Btn", "Player3Btn");
        Place(menu, menu.NamePnl, true, "PlayerName");
        Place(menu, inApp, true, "PlayerNameInApp");

        inappurchase shop = inApp.AddComponent<inappurchase>();
        Place(shop, inApp, true, "BuyBtn", "playbtn", "TexturesPnl", "HatsPnl", "GlassesPnl", "scoretxt", "Playerprice");
        Place(shop, inApp, false, "watchVideoPanel");
        // A model for the shop to dress: Body puts the two-material renderer on it and Items adds
        // its hats and shades as hidden children.
        GameObject model = Make("ShopEagle", inApp);
        shop.playerData = new[]
        {
            new playerSetting
            {
                // Prices go with the items at the same index, the first of each kind free: texture
                // 1 costs 500, hat 2 costs 600.
                PlayerBody = Body(model), playerTexture = Textures, wingsTexture = Wings, TexturePrices = new[] { 0, 500, 1000 },
                playerHats = Items("Hat", model), HatsPrices = new[] { 0, 300, 600 },
                playerGlasses = Items("Shades", model), GlassesPrices = new[] { 0, 200, 400 },
            },
        };
        FillUnset();
    }

    void BuildLoading()
    {
        // The loading scene holds one script; FillUnset gives it fresh objects for each public
        // reference.
        Make("Loading").AddComponent<loading>();
        FillUnset();
    }

    void BuildGamePlay()
    {
        // The in-app canvas starts hidden, so the status and nest panels placed under it stay
        // hidden in the hierarchy until it is switched on, even those made active.
        GameObject canvas = Make("MainCanvas"), inAppCanvas = Make("InAppCanvas", null, false);
        // Of the three cameras only the main one starts active.
        GameObject mainCam = Cam("MainCam", true), nestCam = Cam("NestCam", false), attackCam = Cam("AttackCam", false);
        // The MainCamera tag is what Camera.main looks for, which the host's touch command uses to
        // reach screen points.
        mainCam.tag = "MainCamera";
        // The main camera stands 50 units back along z from the world objects, which are all
        // placed at positive z.
        mainCam.transform.position = new Vector3(0f, 0f, -50f);
        Make("AttackTrail", attackCam, false);

        // The bird is tagged Player and named Eagle, the name by which the host's enter, exit, fly
        // and land find it.
        GameObject eagle = Make("Eagle", null, true, "Player");
        eagle.AddComponent<Animator>();
        eagle.AddComponent<AudioSource>();
        eagle.AddComponent<Rigidbody>();
        eagle.AddComponent<BoxCollider>();
        // All the player scripts go on this one object, so GetComponent on the eagle reaches each
        // of them.
        QuestStatC questStat = eagle.AddComponent<QuestStatC>();
        // The pick point is a child of the eagle, so its world position follows the bird.
        eagle.AddComponent<BaldEagleCharacterScript>().PickPoint = Make("PickPoint", eagle).transform;
        eagle.AddComponent<BaldEagleUserControllerScript>();
        eagle.AddComponent<PlayerHealth>();
        GamePlay play = eagle.AddComponent<GamePlay>();
        PlayerStatus status = eagle.AddComponent<PlayerStatus>();
        PlayerSpecialAttack attack = eagle.AddComponent<PlayerSpecialAttack>();

        GameObject questDataBase = Make("QuestDataBase");
        // Twelve quests, 0 to 11; those listed here are FindAndBring and all others FindPrey, so
        // quest 2 is a bring quest and quest 1 a prey quest.
        int[] bringQuests = { 2, 5, 8, 9, 11 };
        questDataBase.AddComponent<QuestDataC>().questData = Enumerable.Range(0, 12).Select(i => new QuestDataC.QuestData
        {
            QuestType = bringQuests.Contains(i) ? QuestDataC.QuestType.FindAndBring : QuestDataC.QuestType.FindPrey,
        }).ToArray();
        // Five quests are slotted: quest 1 asks for prey, quests 2, 5, 8 and 9 for something
        // brought.
        questStat.questSlot = new[] { 1, 2, 5, 8, 9 };
        // One progress entry per quest in the database, indexed by quest number and starting at
        // zero.
        questStat.questProgress = new int[12];
        questStat.questDataBase = questDataBase;

        // An inactive deer used as the levels' enemy: SpawnSystem copies it to a spawn point and
        // activates the copy, while this one stays hidden.
        GameObject deerPrefab = Creature("Deer", "Respawn", new Vector3(0f, 0f, 20f), false);
        QuestManager quest = Make("QuestManager").AddComponent<QuestManager>();
        quest.gameObject.AddComponent<AudioSource>();
        quest.Player = eagle;
        // QuestManager gets a renderer and hidden hats and shades laid out as on the shop model,
        // with the same texture arrays.
        quest.rend = Body(eagle);
        quest.PlayerTextures = Textures;
        quest.WingsTextures = Wings;
        quest.Hats = Items("Hat", eagle);
        quest.Shades = Items("Shades", eagle);
        quest.Mate = Make("Mate", null, false);
        quest.Mate.AddComponent<Animator>();
        // Five levels grow with the index i: MaxEnemies 2 + i, experience 50(i + 1), each stat 100
        // + 20i; level index 2 allows 4 deer and gives 150 experience and 140 of each stat.
        quest.Levels = Enumerable.Range(0, 5).Select(i => new LevelProperties
        {
            Enemies = new[] { deerPrefab }, MaxEnemies = 2 + i, ExperienceToGain = 50 * (i + 1),
            PlayerHP = 100 + 20 * i, PlayerMP = 100 + 20 * i, PlayerEatValue = 100 + 20 * i, PlayerDrinkValue = 100 + 20 * i,
        }).ToArray();
        // Buttons, map, score and level number show from the start; the panels below are hidden
        // until the game opens them.
        Place(quest, canvas, true, "GameBtns", "mapPnl", "CurrentScoreText", "LevelNo");
        Place(quest, canvas, false, "pausePanel", "FailurePanel", "QuestEndPanel", "TutorialPnl", "QuestPanel", "LevelUpPrefab");
        Place(quest, canvas, false, "ExpPopUp", "CoinsPopUp");
        // Place makes bare objects for GameObject fields, so the two popups are given a Text here.
        quest.ExpPopUp.AddComponent<Text>();
        quest.CoinsPopUp.AddComponent<Text>();
        // pauseBtn is under GameBtns and resumeBtn under the hidden pausePanel, so the host
        // refuses Resume until that panel is shown.
        Place(quest, quest.GameBtns, true, "pauseBtn");
        Place(quest, quest.pausePanel, true, "resumeBtn");
        Place(quest, quest.FailurePanel, true, "scoreOnFail");
        Place(quest, quest.QuestEndPanel, true, "GameEndScore");

        play.mainCam = mainCam;
        play.EatCam = Cam("EatCam", false);
        Place(play, canvas, true, "ActionBar");
        Place(play, canvas, false, "eat", "drinkBtn", "pickBtn", "dropBtn");
        play.dropBtn.AddComponent<Animator>().enabled = false;

        Place(status, canvas, true, "StaminaBar", "EatStatusBar", "DrinkStatusBar", "ExperienceBar", "currentExpText");
        // PlayerStatusPnl is hidden itself and also under the hidden in-app canvas, so both must
        // be switched on before its bars are active in the hierarchy.
        Place(status, inAppCanvas, false, "PlayerStatusPnl");
        Place(status, status.PlayerStatusPnl, true, "PriceForHP", "HealthBarOnStatus", "PriceForMP", "StaminaBarOnStatus",
            "PriceForEat", "EatBarOnStatus", "PriceForDrink", "DrinkBarOnStatus");
        Place(status, status.PlayerStatusPnl, false, "WatchVideoPnl", "UpdateStatParticles");

        attack.MainCam = mainCam;
        attack.OtherCam = attackCam;
        // The attack's MainPnl is the same GameBtns object that QuestManager holds.
        attack.MainPnl = quest.GameBtns;
        // The enemy tag matches the Respawn tag given to the deer.
        attack.EnemyTag = "Respawn";
        Place(attack, canvas, false, "ZoomPnl", "ZoomCamera");

        NestStatus nest = Make("NestStatus").AddComponent<NestStatus>();
        // The nest stands at z 30 and is tagged DropPoint; its five levels become hidden children
        // of it.
        GameObject dropPoint = Prop("Nest", "DropPoint", new Vector3(0f, 0f, 30f));
        // Level i has health 100 + 50i and costs 500(i + 1): the third level, i = 2, has 200
        // health and costs 1500; repair costs 50 for 30 at every level.
        nest.nests = Enumerable.Range(0, 5).Select(i => new NestStatus.Nests
        {
            Nest = Make("NestLevel" + (i + 1), dropPoint, false), Health = 100 + 50 * i, PointsNeededForNext = 100,
            RepairPrice = 50, RepairValue = 30, BuyingPrice = 500 * (i + 1), NestImage = new Sprite { name = "NestImage" + (i + 1) },
        }).ToArray();
        nest.MainCam = mainCam;
        nest.NestCam = nestCam;
        nest.MainCanvas = canvas;
        nest.InAppCanvas = inAppCanvas;
        nest.QuestGiverMate = Make("QuestGiverMate");
        // NestStatus gets its own WatchVideoPnl under the in-app canvas, apart from the one
        // PlayerStatus holds.
        Place(nest, inAppCanvas, false, "NestStatusPnl", "MateStatusPnl", "WatchVideoPnl");
        Place(nest, inAppCanvas, true, "CurrentScore");
        // MateStatusBtnOnPnl lies inside the nest panel and MateStatusBtn on the main canvas; the
        // host accepts OpenMateStatus when either of them can be pressed.
        Place(nest, nest.NestStatusPnl, true, "BuyBtn", "BuyAmount", "NestImage", "NestProgressBar", "NestHealthBar", "MateStatusBtnOnPnl");
        Place(nest, nest.MateStatusPnl, true, "MateHappinessMeter");
        Place(nest, canvas, true, "MateStatusBtn");
        nest.MateStatusBtn.gameObject.AddComponent<Animator>().enabled = false;
        // The repair price text is a child of RepairBtn, and the food text of FeedBtn, because the
        // host reaches these buttons through the text's parent.
        nest.NestRepairPrice = Make("NestRepairPrice", Btn("RepairBtn", nest.NestStatusPnl)).AddComponent<Text>();
        nest.RemainingFoodItems = Make("RemainingFoodItems", Btn("FeedBtn", nest.MateStatusPnl)).AddComponent<Text>();
        GameObject nestButton = Make("NestBtn", canvas);
        nestButton.AddComponent<Animator>().enabled = false;
        nest.NestHealthBarOnBtn = Make("NestHealthBarOnBtn", nestButton).AddComponent<Image>();
        // The orbit script on the nest gets NestCam and the nest as the point to look at; the
        // camera starts 5 up and 10 short of the nest along z.
        RotateCameraAround orbit = dropPoint.AddComponent<RotateCameraAround>();
        orbit.cam = nestCam;
        orbit.ObjectLookAt = dropPoint.transform;
        nestCam.transform.position = new Vector3(0f, 5f, 20f);

        SpawnSystem spawner = Make("SpawnSystem").AddComponent<SpawnSystem>();
        // Three spawn points at x 30, 35 and 40, all at z 20.
        spawner.SpawnPoints = Enumerable.Range(0, 3).Select(i => Make("SpawnPoint" + i).transform).ToArray();
        for (int i = 0; i < 3; i++) spawner.SpawnPoints[i].position = new Vector3(30f + 5f * i, 0f, 20f);

        GameObject tray = Make("QuestTray", canvas);
        tray.AddComponent<Animator>();
        tray.AddComponent<questOpenClose>();
        LevelUpPopup popup = Make("GainPopup").AddComponent<LevelUpPopup>();
        popup.GainText = "Let's fly!";
        GameObject rex = Make("Rex");
        rex.transform.position = new Vector3(-30f, 0f, 40f);
        rex.AddComponent<Animator>();
        rex.AddComponent<playAnimation>();

        // The world: what the bird eats, drinks, carries, finds and hunts.
        Creature("Carcass", "Dead", new Vector3(5f, 0f, 10f), true);
        // A live deer in the world, apart from the hidden one the spawner copies.
        Creature("Deer", "Respawn", new Vector3(20f, 0f, 20f), true);
        Prop("Water", "Drink", new Vector3(-5f, 0f, 10f));
        // Four pickables in a row at x 10 to 16, z 10, each marked with its PickableObjects type.
        Pickable("Stick", 10f, GamePlay.PickableObjects.Stick);
        Pickable("Flower", 12f, GamePlay.PickableObjects.Flower);
        Pickable("Necklace", 14f, GamePlay.PickableObjects.Necklace);
        Pickable("Ring", 16f, GamePlay.PickableObjects.Ring);
        string[] findables = { "Fireworks", "NaughtyHare", "Mother", "Herbs", "Antique" };
        // Five findables at x -10, -12, -14, -16 and -18, z 10, each with a minimap marker child.
        for (int i = 0; i < findables.Length; i++)
            Make(findables[i] + "Marker", Prop(findables[i], "Findable", new Vector3(-10f - 2f * i, 0f, 10f))).AddComponent<bl_MiniMapItem>();
        FillUnset();
    }

    /// <summary>
    /// Creates a named, tagged object, optionally under a parent; the parent is set before the
    /// active state, so an active child of a hidden parent is still hidden in the hierarchy.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject g = new GameObject(name) { tag = tag };
        if (parent) g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    static GameObject Cam(string name, bool active)
    {
        GameObject g = Make(name, null, active);
        g.AddComponent<Camera>();
        return g;
    }

    /// <summary>
    /// A pressable button: an Image to draw it and a Button, on a new active child of parent.
    /// </summary>
    static GameObject Btn(string name, GameObject parent)
    {
        GameObject g = Make(name, parent);
        g.AddComponent<Image>();
        g.AddComponent<Button>();
        return g;
    }

    static SkinnedMeshRenderer Body(GameObject model)
    {
        SkinnedMeshRenderer body = model.AddComponent<SkinnedMeshRenderer>();
        // Two materials, wings first and body second.
        body.materials = new[] { new Material { name = "WingsMaterial" }, new Material { name = "BodyMaterial" } };
        return body;
    }

    static GameObject[] Items(string name, GameObject model)
    {
        // Three hidden children named after the kind and index, as Hat0, Hat1 and Hat2, one per
        // price entry.
        return Enumerable.Range(0, 3).Select(i => Make(name + i, model, false)).ToArray();
    }

    static GameObject Prop(string name, string tag, Vector3 position)
    {
        // A world object at the given position with a box collider and a rigidbody.
        GameObject g = Make(name, null, true, tag);
        g.transform.position = position;
        g.AddComponent<BoxCollider>();
        g.AddComponent<Rigidbody>();
        return g;
    }

    // A pickable's first child is its on-screen label, the second its minimap marker.
    static void Pickable(string name, float x, GamePlay.PickableObjects type)
    {
        GameObject g = Prop(name, "Pickable", new Vector3(x, 0f, 10f));
        g.AddComponent<EnemyPickedCheck>().ObjectType = type;
        Make(name + "Label", g).AddComponent<UI_Enabler>();
        Make(name + "Marker", g).AddComponent<bl_MiniMapItem>();
    }

    /// <summary>
    /// The active state is applied last, after the components are added, so the hidden deer still
    /// has all its parts.
    /// </summary>
    static GameObject Creature(string name, string tag, Vector3 position, bool active)
    {
        GameObject g = Prop(name, tag, position);
        g.AddComponent<Emerald_AI>();
        // Each creature can be carried and is marked with type Enemy.
        g.AddComponent<EnemyPickedCheck>().ObjectType = GamePlay.PickableObjects.Enemy;
        // The target marker starts hidden; EnemyTarget shows it while the special attack is being
        // switched on.
        g.AddComponent<EnemyTarget>().Target = Make(name + "Target", g, false);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Makes a fresh object for one field type: a hidden GameObject, an active object for a
    /// Transform, an asset from its default constructor given the name, or an active object
    /// carrying the component.
    /// </summary>
    static Object Fresh(Type type, string name)
    {
        if (type == typeof(GameObject)) return Make(name, null, false);
        if (type == typeof(Transform)) return Make(name).transform;
        if (!typeof(Component).IsAssignableFrom(type))
        {
            Object asset = (Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
        GameObject g = Make(name);
        // A button draws itself with an Image.
        if (type == typeof(Button)) g.AddComponent<Image>();
        return g.AddComponent(type);
    }

    // Fills the named fields with fresh objects placed under parent.
    static void Place(Component owner, GameObject parent, bool active, params string[] fields)
    {
        foreach (string field in fields)
        {
            // Fields are looked up as public instance fields by exact name.
            FieldInfo f = owner.GetType().GetField(field);
            Object value = Fresh(f.FieldType, field);
            // For a component field the object that holds the component is what gets placed.
            GameObject g = value as GameObject ?? ((Component)value).gameObject;
            g.transform.parent = parent.transform;
            g.SetActive(active);
            f.SetValue(owner, value);
        }
    }

    // As a scene fills every reference: each one still unset gets a fresh object named after its
    // field, and each unset list three of them.
    static void FillUnset()
    {
        // The list is taken from active objects when the pass starts: scripts on hidden objects,
        // such as the spawner's deer or anything under a hidden panel, are not filled, nor are
        // scripts that Fresh adds during the pass.
        foreach (MonoBehaviour script in Object.FindObjectsOfType(typeof(MonoBehaviour)).Where(s => s.GetType().Assembly == typeof(GamePlay).Assembly))
        {
            // Public instance fields only; other fields keep what the scripts set.
            foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Type element = f.FieldType.GetElementType();
                // A null or destroyed reference counts as unset; set ones are left alone.
                if (typeof(Object).IsAssignableFrom(f.FieldType) && !(Object)f.GetValue(script))
                {
                    f.SetValue(script, Fresh(f.FieldType, f.Name));
                }
                else if (element != null && typeof(Object).IsAssignableFrom(element) && f.GetValue(script) == null)
                {
                    Array items = Array.CreateInstance(element, 3);
                    // Elements are named after the field plus an index from 0 to 2.
                    for (int i = 0; i < 3; i++) items.SetValue(Fresh(element, f.Name + i), i);
                    f.SetValue(script, items);
                }
            }
        }
    }
}
