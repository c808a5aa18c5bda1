// The host's six scenes, by build index: each builds the objects that its scripts use and fills their
// fields, as Unity's scene files do. Objects are named after the field that holds them or the script that
// they carry; sprites and sounds are blank placeholders.
using System.Linq;
using EZCameraShake;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every builder here runs inside Engine.Load while its building flag is set, so no Awake or
/// OnEnable fires until the builder returns; all the fields a builder fills are in place before any
/// script wakes.
/// </summary>
static class Scenes
{
    public static void Register()
    {
        // Engine.Load and Engine.IndexOf go by these build indexes, and Program loads index 0
        // first; indexes 3 and 5 share one builder and differ only in its flag.
        Engine.AddScene(0, "Splash", Splash);
        Engine.AddScene(1, "MainMenu", Menu);
        Engine.AddScene(2, "LevelSelection", LevelSelection);
        Engine.AddScene(3, "GunSelection", () => Selection(false));
        Engine.AddScene(4, "Gameplay", Gameplay);
        Engine.AddScene(5, "CharacterSelection", () => Selection(true));
    }

    /// <summary>
    /// The position is local, relative to the parent when there is one, because SetParent with
    /// false keeps local values. An object made inactive, or placed under an inactive one, gets no
    /// Awake when the scene loads, only once it becomes active in the hierarchy.
    /// </summary>
    static GameObject Go(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent == null ? null : parent.transform, false);
        g.transform.localPosition = new Vector3(x, y, z);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Each component gets an object of its own under the given name, so Program's typed commands
    /// and show reach it by that name.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Go(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// The sprite carries only a name, which is what Program's show prints for an Image.
    /// </summary>
    static Sprite Blank(string name) { return new Sprite { name = name }; }

    static Image Img(string name, GameObject parent = null)
    {
        Image image = Add<Image>(name, parent);
        image.sprite = Blank(name);
        return image;
    }

    /// <summary>
    /// Engine's IK pass runs only for live Animators, so these disabled ones bring none, and show
    /// lists them as "animator off" until a script enables them.
    /// </summary>
    static Animator Anim(string name)
    {
        Animator animator = Add<Animator>(name);
        animator.enabled = false;
        return animator;
    }

    /// <summary>
    /// Fifteen units back from the origin on z; the tag lets lookups by the MainCamera tag find
    /// this object.
    /// </summary>
    static GameObject MainCamera()
    {
        GameObject camera = Go("MainCamera", z: -15);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        return camera;
    }

    /// <summary>
    /// The Purchaser products take isConsumable from their index: i &lt; 4 makes the four coin
    /// packs at indexes 0 to 3 consumable, so coins_40000 at index 2 is consumable while remove_ads
    /// at index 4 and the three unlocks are not.
    /// </summary>
    static void Splash()
    {
        Add<TaptoPlayScript>("TaptoPlayScript");
        // ConsoliAds builds its rate-us and more-games links from bundleIdentifier and
        // publisherName set here.
        ConsoliAds ads = Add<ConsoliAds>("ConsoliAds");
        ads.productName = "Mobile Shooter";
        ads.bundleVersion = "1.0";
        ads.bundleIdentifier = "com.example.shooter";
        ads.supportEmail = "support@example.com";
        ads.platform = "Android";
        ads.publisherName = "ExampleGames";
        // Index 5 unlocks all levels, 6 all guns and 7 all characters.
        Add<Purchaser>("Purchaser").inappsIds = new[] { "coins_5000", "coins_15000", "coins_40000", "coins_100000", "remove_ads", "unlock_all_levels", "unlock_all_guns", "unlock_all_characters" }
            .Select((id, i) => new InappsIds { Id = id, isConsumable = i < 4 }).ToArray();
    }

    static void Menu()
    {
        MainMenu menu = Add<MainMenu>("MainMenu");
        // ExitDialog starts inactive, and with it its child _adsImage, so neither wakes until the
        // dialog is activated.
        ExitDialog exit = Add<ExitDialog>("ExitDialog", active: false);
        exit._adsImage = Img("_adsImage", exit.gameObject);
        exit.adsArray = Enumerable.Range(1, 3).Select(i => new Ads { _image = Blank("App" + i), _url = "market://details?id=com.example.app" + i, BundleId = "com.example.app" + i }).ToArray();
        menu.ExitDialog = exit.gameObject;
        menu.ButtonsAnimator = Anim("ButtonsAnimator");
        menu.TitleAnimator = Anim("TitleAnimator");
        menu.Unlockallbutton = Go("Unlockallbutton", active: false);
        menu.UnlockAllDilog = Go("UnlockAllDilog", active: false);
        Add<RatingDialog>("RatingDialog").RateUsDilog = Go("RateUsDilog");
        StoreManager store = Add<StoreManager>("StoreManager");
        // ItemIDs run 1 to 3 at prices 1000, 2000 and 3000, so item N sits at VirtualItems[N - 1]
        // as the one-based rule asks.
        store.VirtualItems = Enumerable.Range(1, 3).Select(i => new VirtualItem { ItemID = i, Name = "Ammo pack " + i, Price = 1000 * i, Icon = Blank("AmmoPack" + i), ItemButton = ItemButton("VirtualItem" + i) }).ToArray();
        // 5000 * i is computed before the string is joined, giving "5000 coins" at "$1.99" and
        // "10000 coins" at "$2.99".
        store.CurrencyItems = Enumerable.Range(1, 2).Select(i => new CurrencyItem { ItemID = i, Name = 5000 * i + " coins", Price = "$" + i + ".99", Icon = Blank("Coins" + i), ItemButton = ItemButton("CurrencyItem" + i) }).ToArray();
        // The order is fixed: index 0 is the purchased message, index 1 the not-enough-coins one,
        // both hidden at start.
        store.MessageDialogue = new[] { Go("PurchasedMessage", active: false), Go("NotEnoughCoinsMessage", active: false) };
        store.Coins = Add<Text>("Coins");
    }

    /// <summary>
    /// Name, Price and Icon are made as children of the button, so each store button carries its
    /// own three.
    /// </summary>
    static Button ItemButton(string name)
    {
        Button button = Add<Button>(name);
        Add<Text>("Name", button.gameObject);
        Add<Text>("Price", button.gameObject);
        Img("Icon", button.gameObject);
        return button;
    }

    static void LevelSelection()
    {
        LevelSelect select = Add<LevelSelect>("LevelSelect");
        select.Panel = Go("Panel");
        // LevelButton1 to LevelButton10 go into LevelButtons in order, so level i's button is
        // LevelButtons[i - 1].
        for (int i = 1; i <= 10; i++)
        {
            Image button = Img("LevelButton" + i, select.Panel);
            button.gameObject.AddComponent<LevelImageSet>();
            select.LevelButtons.Add(button);
        }
        // LevelButtons[9] is LevelButton10, the last level, and only it gets the extra art and
        // title as children.
        Img("FinalLevelArt", select.LevelButtons[9].gameObject);
        Add<Text>("FinalLevelTitle", select.LevelButtons[9].gameObject).text = "Final mission";
        select.Load_Screen = Go("Load_Screen", active: false);
        select.Locked = true;
        select.FillBar = Img("FillBar");
        select.LockImage = Blank("Lock");
        select.ButtonsAnimator = Anim("ButtonsAnimator");
        select.Unlockallbutton = Go("Unlockallbutton", active: false);
        select.UnlockAllDilog = Go("UnlockAllDilog", active: false);
    }

    /// <summary>Gun selection, or character selection: their PlayerPrefs keys are "Gun1"... and "Chractor1"...</summary>
    static void Selection(bool character)
    {
        // The item word is both the PlayerPrefs prefix and the name stem, so the objects are Gun1
        // to Gun3 or Chractor1 to Chractor3, with GunSpecs1 or ChractorSpecs1 and so on.
        string item = character ? "Chractor" : "Gun";
        MainCamera();
        BusSelection select = Add<BusSelection>("BusSelection");
        select.isCharactorSelection = character;
        select.itemName = item;
        // The three items stand in a row at x 10, 20 and 30.
        select.buses = Enumerable.Range(1, 3).Select(i => Go(item + i, x: 10 * i)).ToArray();
        // Only the first specs object starts active, matching the first item.
        select.specs = Enumerable.Range(1, 3).Select(i => Go(item + "Specs" + i, active: i == 1)).ToArray();
        // Prices line up with buses and specs by index: item 1 is free, item 2 costs 3000 and item
        // 3 costs 6000.
        select.prices = new[] { 0, 3000, 6000 };
        select.lockImage = Go("lockImage");
        select.buyButton = Go("buyButton");
        select.select = Go("select");
        select.totalEarning = Add<Text>("totalEarning");
        select.price = Add<Text>("price");
        select.cameraOffset = new Vector3(0, 2, 0);
        select.Loading = Go("Loading", active: false);
        select.ButtonsAnimator = Anim("ButtonsAnimator");
        select.Unlockallbutton = Go("Unlockallbutton", active: false);
        select.UnlockAllDilog = Go("UnlockAllDilog", active: false);
        select.fillbar = Img("fillbar");
    }

    static void Gameplay()
    {
        LevelManager manager = Add<LevelManager>("LevelManager");
        manager.usingBusSelection = true;
        // The shaker goes on the camera object, and GetComponent returns the Camera that
        // MainCamera added, so the shaker moves the same transform that FPSCamera uses.
        manager.FPSCamera = MainCamera().AddComponent<CameraShaker>().GetComponent<Camera>();
        GameObject player = Go("PlayerMain");
        // The player's box is 1 by 2 by 1 around the origin and is no trigger, so Engine reports
        // its overlaps only with trigger boxes such as the dummy tanks.
        player.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        manager.PlayerMain = player;
        manager.DiverPlayer = Go("DiverPlayer", player);
        // MainPlayer starts inactive, and with it FPSPlayer, the three guns and the three
        // characters beneath it, so none of their scripts wakes until MainPlayer is activated;
        // DiverPlayer is active from the start.
        manager.MainPlayer = Go("MainPlayer", player, active: false);
        GameObject fps = Go("FPSPlayer", manager.MainPlayer);
        fps.AddComponent<FPSPlayer>();
        fps.AddComponent<PlayerWeapons>();
        manager.MainPlayer.AddComponent<gunchanger>().playerweapon = fps;
        SetWeapon weapons = Add<SetWeapon>("SetWeapon");
        weapons.maxWeapon = 3;
        // Gun1 to Gun3 are children of FPSPlayer, and maxWeapon 3 matches the length of wB.
        weapons.wB = Enumerable.Range(1, 3).Select(i => Add<WeaponBehavior>("Gun" + i, fps)).ToArray();
        Add<SetPlayer>("SetPlayer").Players = Enumerable.Range(1, 3).Select(i => Character(i, manager.MainPlayer)).ToArray();

        manager.Game_Elements = new Game_Dialogues
        {
            Instruction_Panel = Go("Instruction_Panel", active: false),
            InstructionText = Add<Text>("InstructionText"),
            Timer_txt = Add<Text>("Timer_txt"),
            LevelComplete = Go("LevelComplete", active: false),
            FinalComplete = Go("FinalComplete", active: false),
            LevelFailed = Go("LevelFailed", active: false),
            LoadingScreen = Go("LoadingScreen", active: false)
        };
        manager.SFX_Elements = new SFX_Objects
        {
            Background_SFX = Add<AudioSource>("Background_SFX").gameObject,
            CoundDownSFX = Go("CoundDownSFX", active: false),
            FXAudioSource = Add<AudioSource>("FXAudioSource"),
            LevelCompleteSFX = new AudioClip { name = "LevelCompleteSFX" },
            LevelFailedSFX = new AudioClip { name = "LevelFailedSFX" }
        };
        manager.typing = Add<AudioSource>("typing");
        manager.FpsCotrols = Go("FpsCotrols", active: false);
        manager.crossHire = Go("crossHire", active: false);
        manager.minimap = Add<bl_MiniMap>("minimap");
        manager.killcountText = Add<Text>("killcountText");
        manager.FillBar = Img("FillBar");
        // The three enemies all carry the name "Enemy" and start inactive, so Program's Find
        // returns the first of them for that name.
        manager.EnemiesPrefab = Enumerable.Range(1, 3).Select(i => Add<EnemyAttackOnScript>("Enemy", active: false).gameObject).ToArray();
        GameObject ground = Go("Ground", y: -0.5f);
        // The ground is 2000 wide and spans y -1 to 0, under everything else; it is no trigger.
        ground.AddComponent<BoxCollider>().size = new Vector3(2000, 1, 2000);
        // eas holds the same three EnemyAttackOnScript components as EnemiesPrefab, in the same
        // order.
        ground.AddComponent<OnGround>().eas = manager.EnemiesPrefab.Select(e => e.GetComponent<EnemyAttackOnScript>()).ToArray();
        // The hill's box spans x 285 to 315, y 0 to 5 and z 30 to 60.
        Go("Hill", x: 300, y: 2.5f, z: 45).AddComponent<BoxCollider>().size = new Vector3(30, 5, 30);
        // Level(1) to Level(10) are built in order, so Levels[0] is level 1.
        manager.Levels = Enumerable.Range(1, 10).Select(Level).ToArray();

        PlayerScript tank = player.AddComponent<PlayerScript>();
        tankButtonsScript buttons = player.AddComponent<tankButtonsScript>();
        LevelObjectives objectives = player.AddComponent<LevelObjectives>();
        // conan has ten slots, one per level; only the first four hold tanks, DummyTank1 to
        // DummyTank4, and slots 5 to 10 are null, while ObjectivesText holds four texts.
        objectives.conan = Enumerable.Range(1, 10).Select(i => i <= 4 ? DummyTank(i) : null).ToArray();
        objectives.ObjectivesText = new[] { "Drive the tank to the bridge.", "Destroy the enemy camp.", "Break through the gate.", "Clear the harbour." };
        // The chained assignments hand PlayerScript and tankButtonsScript the very same objects,
        // so what either script does to them, such as activating one, the other sees.
        tank.palyerCanvas = buttons.palyerCanvas = Go("palyerCanvas");
        tank.TankUI = buttons.TankUI = Go("TankUI", active: false);
        tank.Playertank = buttons.Playertank = Go("Playertank", active: false);
        // PlayerPosition sits at y -100, far below the ground.
        tank.PlayerPosition = Go("PlayerPosition", y: -100);
        tank.FadeOut = buttons.fadeout = Go("FadeOut", active: false);
        tank.levelObjectives = buttons.levelObjectives = objectives;
        tank.Dialogue = buttons.Dialogue = Go("Dialogue", active: false);
        tank.objectiveText = Add<Text>("objectiveText", tank.Dialogue);
        // This is the same object as manager.crossHire, hidden at start.
        tank.crossHair = buttons.crossHair = manager.crossHire;

        // The gate has no collider; its PlayerCollision points at the gate object itself and at
        // the player's transform.
        GameObject gate = Go("Gate", x: 100, z: -30);
        gate.AddComponent<Animator>().enabled = false;
        PlayerCollision collision = gate.AddComponent<PlayerCollision>();
        collision.gate = gate;
        collision.player = player.transform;
        Go("Rocket", x: 100, y: 80, z: 200).AddComponent<RocketTransform>().cart = Go("Cart", x: 100, z: 300).transform;
        SettingBtnScript settings = Add<SettingBtnScript>("SettingBtnScript");
        settings.settingPanel = Go("settingPanel", active: false);
        settings.joystickBtn = Go("joystickBtn");
        settings.runBtn = Go("runBtn", active: false);
        settings.Text = Go("Text", active: false);
        Add<StartShake>("StartShake");
        Add<WatchVideoScript>("WatchVideoScript").VideoDilog = Go("VideoDilog", active: false);
        Add<Reload_btn>("Reload_btn").reload_btn = Go("reload_btn");
    }

    static GameObject Character(int i, GameObject parent)
    {
        // Unlike Anim's, this Animator stays enabled, so once the character is live Engine sends
        // OnAnimatorIK to SetHandIk each frame, and show reports the right-hand IK position
        // whenever its weight is above zero.
        GameObject character = Go("Chractor" + i, parent);
        character.AddComponent<Animator>();
        SetHandIk hands = character.AddComponent<SetHandIk>();
        hands.ikActive = true;
        hands.rightHandObj = Go("RightHandGrip", character, x: 0.3f, y: 1.2f, z: 0.5f).transform;
        return character;
    }

    /// <summary>Level i: two enemy groups named by their counts, a spawn point, and every third level from the second on time.</summary>
    static Level_Data Level(int i)
    {
        // The level object starts inactive at the origin, so its groups' local positions are also
        // world ones: for level 3, group "2" stands at (300, 0, 40) and group "3" at (300, 0, 50).
        GameObject level = Go("Level" + i, active: false);
        level.AddComponent<LevelsScript>().enemiesGroups = new[] { 2, 3 }.Select(n =>
        {
            GameObject group = Go(n.ToString(), level, false, 100 * i, 0, 20 + 10 * n);
            group.AddComponent<SetEnemyGroup>();
            return new EnemyGroups { enemyGroup = group, enemiesInGroup = n };
        }).ToArray();
        // i % 3 == 2 picks levels 2, 5 and 8; each level's groups hold 2 + 3 = 5 enemies, matching
        // Objective 5, so level 5's instruction reads "Kill all 5 enemies within 40 seconds."
        bool timed = i % 3 == 2;
        return new Level_Data
        {
            SpawnPoint = Go("SpawnPoint" + i, x: 100 * i).transform,
            LevelObject = level,
            Objective = 5,
            isTimeBased = timed,
            LevelTime = 40,
            Instruction = "Kill all 5 enemies" + (timed ? " within 40 seconds." : ".")
        };
    }

    static GameObject DummyTank(int i)
    {
        // Tank i stands ten units past spawn point i, and its trigger box spans x 100 * i + 8.5 to
        // 100 * i + 11.5, so the player's box at the spawn point does not touch it; Engine sends
        // OnTriggerEnter only once the two boxes overlap.
        GameObject tank = Go("DummyTank" + i, x: 100 * i + 10);
        tank.tag = "DummyTank";
        BoxCollider box = tank.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(3, 2, 5);
        return tank;
    }
}
