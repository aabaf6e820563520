/*
 * Builds each scene's object graph in code. Register names layers 8 to 10 and hands three builders
 * to PlayerLoop under their scene names. Each builder creates controller objects, lays out UI with
 * the Canvas, Panel, Button and Label helpers, and wires controller fields and click listeners
 * together. Make, Ui, Inactive and Rect fix the layout rules: UI elements get a RectTransform
 * first, and panels start inactive. Gun data is matched across parallel arrays by index: _gunKeys,
 * gunData, gunTypes and Icons.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The game's three scenes, built in code as the Unity editor would have laid them out, with blank
/// art. Components are added in the order the scripts need them to wake.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Index i here must match index i in gunData, in gunTypes and in Icons. Reordering one list
    /// alone pairs names with the wrong models, guns and icons.
    /// </summary>
    private static readonly string[] _gunKeys = { "M24", "AWP", "BOR", "BARRETT", "CHEYTAC" };
    /// <summary>
    /// One inactive child per entry is created under each level item, in this order.
    /// </summary>
    private static readonly string[] _starNames = { "Unfinished", "Finished", "Good", "Excellent" };

    public static void Register()
    {
        // These names are read back through NameToLayer: "Enemy" for hit colliders and the
        // GameController ray mask, "Gun" for each gun camera's culling mask, and "Hidden" as the
        // gun controller's hide layer.
        LayerMask.SetLayerName(8, "Enemy");
        LayerMask.SetLayerName(9, "Gun");
        LayerMask.SetLayerName(10, "Hidden");
        PlayerLoop.RegisterScene("Boot", BuildBoot);
        PlayerLoop.RegisterScene("MainMenu", BuildMainMenu);
        PlayerLoop.RegisterScene(Consts.Location, BuildOffice);
    }

    private static void BuildBoot()
    {
        ApplicationController application = new GameObject("ApplicationController").AddComponent<ApplicationController>();
        // The UI camera and the load canvas are children of the ApplicationController object. The
        // load window is made by Panel, so it starts inactive.
        application.UICamera = Make<Camera>("UICamera", application.transform);
        application.loadWindow = Panel("LoadWindow", Canvas("LoadCanvas", application.transform).transform);
    }

    private static void BuildMainMenu()
    {
        MenuController menu = new GameObject("MenuController").AddComponent<MenuController>();
        SettingsController settings = new GameObject("SettingsController").AddComponent<SettingsController>();
        GunStoreController store = new GameObject("GunStoreController").AddComponent<GunStoreController>();
        PreviewController preview = new GameObject("PreviewController").AddComponent<PreviewController>();
        LevelsController levels = new GameObject("LevelsController").AddComponent<LevelsController>();

        Canvas canvas = Canvas("MenuCanvas", null);
        menu.currentCanvas = canvas;
        Transform main = Panel("MainPanel", canvas.transform).transform;
        Transform levelsPanel = Panel("LevelsPanel", canvas.transform).transform;
        Transform settingsPanel = Panel("SettingsPanel", canvas.transform).transform;
        Transform storePanel = Panel("StorePanel", canvas.transform).transform;
        Transform preClose = Panel("PreClosePanel", canvas.transform).transform;
        // The panel order is main, levels, settings, store, pre-close. Each Animator comes from
        // the Panel helper.
        menu.panels = new[] { main, levelsPanel, settingsPanel, storePanel, preClose }.Select(p => p.GetComponent<Animator>()).ToArray();

        // The names Play, Back and Money repeat across panels. Host.Click and Show act on
        // whichever match FindObjectsOfType yields first.
        Button("Play", main, menu.Play);
        Button("Store", main, () => menu.OpenPanel("StorePanel"));
        Button("Settings", main, () => menu.OpenPanel("SettingsPanel"));
        Button("Info", main, menu.ShowMoneyInfo);
        Button("More", main, menu.MoreGames);
        Button("Rate", main, menu.RateGame);
        // Exit resets the backscreen banner before opening the pre-close panel. Its "No" button
        // resets the main banner instead.
        Button("Exit", main, () => { menu.ResetBackscreenBanner(); menu.OpenPanel("PreClosePanel"); });
        store.MenuMoneyLabel = Label("Money", main, "");

        levels.levels = new GameObject[Consts.levelCount];
        for (int i = 0; i < Consts.levelCount; i++)
        {
            // Passing typeof(Toggle) puts the Toggle on the same object that then receives
            // LevelItem. The levels panel has a RectTransform, so Make takes the UI path.
            LevelItem item = Make<LevelItem>("Level" + (i + 1), levelsPanel, typeof(Toggle));
            item.activeButton = item.GetComponent<Toggle>();
            // The label is 1-based: i = 0 shows "1".
            item.levelLable = Label("Label", item.transform, (i + 1).ToString());
            // Four inactive children, named from _starNames, are placed under the item in that
            // order.
            item.levelsState = _starNames.Select(star => Inactive(new GameObject(star), item.transform)).ToArray();
            levels.levels[i] = item.gameObject;
        }
        Button("Play", levelsPanel, menu.Play);
        Button("Back", levelsPanel, () => menu.OpenPanel("MainPanel"));

        settings.sensitivitySlider = Make<Slider>("Sensitivity", settingsPanel);
        // The sensitivity slider runs from 0.1 to 2.
        settings.sensitivitySlider.minValue = 0.1f;
        settings.sensitivitySlider.maxValue = 2f;
        settings.handedDropdown = Make<Dropdown>("Handed", settingsPanel);
        Button("Save", settingsPanel, settings.SaveSettings);
        Button("Back", settingsPanel, () => menu.OpenPanel("MainPanel"));

        foreach (string key in _gunKeys)
        {
            // The foreach variable is fresh on each pass, so each lambda captures its own key and
            // every button switches to its own gun.
            Button(key, storePanel, () => store.SwitchGun(key));
        }
        Button("Equip", storePanel, store.TryEquip);
        Button("Back", storePanel, () => menu.OpenPanel("MainPanel"));
        store.InventoryMoneyLabel = Label("Money", storePanel, "");
        store.GunIcon = Make<Image>("GunIcon", storePanel);
        store.PriceLabel = Label("Price", storePanel, "");
        store.GunIcons = Icons();
        Type[] gunData = { typeof(M24Data), typeof(AwpData), typeof(BorData), typeof(BarrettData), typeof(CheytacData) };
        // Each model object gets its data component and a name such as "AWP model".
        store.Guns = gunData.Select((data, i) => new GameObject(_gunKeys[i] + " model", data)).ToArray();
        for (int i = 0; i < store.Guns.Length; i++)
        {
            store.Guns[i].transform.SetParent(storePanel);
            // Models are spaced 5 units apart on x, so index 3 sits at x = 15.
            store.Guns[i].transform.position = new Vector3(5f * i, 0f, 0f);
        }
        preview.previewCamera = Make<Camera>("PreviewCamera", preview.transform);
        // The preview camera sits 2 units behind the origin on z, facing the first model.
        preview.previewCamera.transform.position = new Vector3(0f, 0f, -2f);

        Button("Yes", preClose, menu.ExitGame);
        Button("No", preClose, () => { menu.ResetMainBanner(); menu.OpenPanel("MainPanel"); });

        ModalDialog dialog = Make<ModalDialog>("ModalDialog", canvas.transform);
        // Ui parents the dialog under the ModalDialog object. Inactive is given a null parent, so
        // it only deactivates the dialog.
        dialog.modalDialogObject = Inactive(Ui("Dialog", dialog.transform), null);
        dialog.header = Label("Header", dialog.modalDialogObject.transform, "");
        dialog.label = Label("Label", dialog.modalDialogObject.transform, "");
        dialog.btn1 = Button("Button1", dialog.modalDialogObject.transform, null);
        // Each dialog button gets a Text child named "Text" for its caption.
        dialog.btn1Text = Label("Text", dialog.btn1.transform, "");
        dialog.btn2 = Button("Button2", dialog.modalDialogObject.transform, null);
        dialog.btn2Text = Label("Text", dialog.btn2.transform, "");
        dialog.btn3 = Button("Button3", dialog.modalDialogObject.transform, null);
        dialog.btn3Text = Label("Text", dialog.btn3.transform, "");
    }

    private static void BuildOffice()
    {
        // The player stands at the level's spawn; the gun sits below and before the eyes.
        MoveController player = new GameObject("Player").AddComponent<MoveController>();
        // The player has no RectTransform and Camera is not a Graphic, so the camera is a plain
        // child object.
        Camera mainCamera = Make<Camera>("MainCamera", player.transform);
        mainCamera.gameObject.tag = "MainCamera";
        // The eyes sit 1.2 units above the player's origin.
        mainCamera.transform.localPosition = new Vector3(0f, 1.2f, 0f);
        Transform gunPosition = new GameObject("GunPosition").transform;
        gunPosition.SetParent(mainCamera.transform);
        // The gun position is relative to the camera: 0.2 to the right, 0.2 down and 0.5 forward.
        gunPosition.localPosition = new Vector3(0.2f, -0.2f, 0.5f);

        GunController gunController = new GameObject("GunController").AddComponent<GunController>();
        gunController.gunPosition = gunPosition;
        gunController.showLayerName = "Gun";
        gunController.hideLayerName = "Hidden";

        // Every gun has its own camera that draws it; AWP and CHEYTAC have a reload clip.
        Type[] gunTypes = { typeof(M24Gun), typeof(AwpGun), typeof(BorGun), typeof(BarrettGun), typeof(CheytacGun) };
        GameObject[] guns = new GameObject[gunTypes.Length];
        for (int i = 0; i < guns.Length; i++)
        {
            // Each gun object is named by its key and carries its gun component, an Animator and
            // an AudioSource. It starts inactive with no parent.
            guns[i] = Inactive(new GameObject(_gunKeys[i], gunTypes[i], typeof(Animator), typeof(AudioSource)), null);
            Camera gunCamera = Make<Camera>("GunCamera", guns[i].transform);
            // With "Gun" on layer 9, the mask is 1 << 9 = 512, so each gun camera draws only the
            // Gun layer.
            gunCamera.cullingMask = 1 << LayerMask.NameToLayer("Gun");
            Animator animator = guns[i].GetComponent<Animator>();
            // Odd indices 1 and 3 are AWP and CHEYTAC in _gunKeys, so only those get a Reload
            // parameter.
            animator.parameters = (i % 2 == 1 ? new[] { "Shoot", "Bolt", "Reload" } : new[] { "Shoot", "Bolt" })
                .Select(name => new AnimatorControllerParameter { name = name }).ToArray();
            // Fields are set by reflection, so every name must be a public field on that gun type.
            // Otherwise GetField returns null and SetValue throws.
            SetFields(guns[i].GetComponent<IGun>(), ("playerCamera", mainCamera), ("gunCamera", gunCamera),
                ("anim", animator), ("audioSource", guns[i].GetComponent<AudioSource>()),
                ("shootAudio", new AudioClip { name = "shoot" }), ("boltAudio", new AudioClip { name = "bolt" }),
                ("reloadAudio", new AudioClip { name = "reload" }));
        }

        // The HUD; its Joystick wakes before GameController, HUDController after it.
        Canvas hud = Canvas("HUD", null);
        Transform gameScreen = Panel("Game-Screen", hud.transform).transform;
        // Panel leaves every screen inactive. Only the game screen is switched back on here, and
        // the others stay hidden until shown.
        gameScreen.gameObject.SetActive(true);
        Image crosshair = Make<Image>("Crosshair", gameScreen);
        Image health = Make<Image>("Health", gameScreen);
        Text ammo = Label("Ammo", gameScreen, "");
        Image gunIcon = Make<Image>("GunIcon", gameScreen);
        // Rect takes the anchor x and y, the offset from that anchor, and a square size. This
        // panel is anchored bottom-left, 200 right and 150 up, and is 300 across.
        Image joystickPanel = Rect(Make<Image>("JoystickPanel", gameScreen), 0f, 0f, 200f, 150f, 300f);
        Joystick joystick = Rect(Make<Joystick>("Stick", joystickPanel.transform, typeof(Image)), 0.5f, 0.5f, 0f, 0f, 100f);
        // Fire is anchored bottom-right, 150 in from each edge. Aim sits 200 above it, and Pause
        // sits 60 below the top centre.
        Button fire = Rect(Button("Fire", gameScreen, null), 1f, 0f, -150f, 150f, 150f);
        Button aim = Rect(Button("Aim", gameScreen, null), 1f, 0f, -150f, 350f, 150f);
        Button pause = Rect(Button("Pause", gameScreen, null), 0.5f, 1f, 0f, -60f, 80f);
        Radar radar = Rect(Make<Radar>("Radar", gameScreen), 1f, 1f, -120f, -120f, 200f);
        Animator scopePanel = Panel("Scope-Panel", hud.transform);
        // The zoom slider starts at its minimum of 1. Its maximum is not set here.
        Slider zoom = Rect(Make<Slider>("Zoom", scopePanel.transform), 0.5f, 0.5f, 500f, 0f, 60f);
        zoom.minValue = 1f;
        zoom.value = 1f;
        Animator winScreen = Panel("Win-Screen", hud.transform);
        Animator completeScreen = Panel("GameComplete-Screen", hud.transform);
        Animator loseScreen = Panel("Lose-Screen", hud.transform);
        Animator outOfAmmoScreen = Panel("OutOfAmmo-Screen", hud.transform);

        // The enemy pool, inactive with Enemy disabled until a level places them.
        Enemy[] enemies = new Enemy[2];
        for (int i = 0; i < enemies.Length; i++)
        {
            enemies[i] = MakeEnemy("Enemy" + (i + 1), player.transform, mainCamera);
            // Blips is null on the first pass, so it starts as an empty array and grows by one
            // each pass. Blip i therefore pairs with enemy i in EnemyTransforms.
            radar.Blips = (radar.Blips ?? new Image[0]).Append(Make<Image>("Blip" + (i + 1), radar.transform)).ToArray();
        }
        radar.Player = player.transform;
        radar.MainCamera = mainCamera.transform;
        radar.EnemyTransforms = enemies.Select(enemy => enemy.transform).ToArray();

        // Each level has its spawn; one enemy stands 20 ahead on the line of sight, the other 20
        // away at 45 degrees to the right and patrols 12 further on.
        GameController game = new GameObject("GameController").AddComponent<GameController>();
        game.guns = guns;
        game.enemys = enemies;
        // With "Enemy" on layer 8, the ray mask is 1 << 8 = 256.
        game.layerToRay = 1 << LayerMask.NameToLayer("Enemy");
        game.playerSpawnPoints = new Transform[Consts.levelCount];
        game.enemySpawnPoints = new System.Collections.Generic.List<SpawnPoint>();
        for (int level = 0; level < Consts.levelCount; level++)
        {
            // Level spawns are 60 units apart on x, so level index 2 spawns at x = 120.
            Vector3 spawn = new Vector3(60f * level, 0f, 0f);
            game.playerSpawnPoints[level] = new GameObject("PlayerSpawn" + (level + 1)).transform;
            game.playerSpawnPoints[level].SetParent(game.transform);
            game.playerSpawnPoints[level].localPosition = spawn;
            game.enemySpawnPoints.Add(MakeSpawn(game.transform, level, spawn + new Vector3(0f, 0f, 20f), null));
            // Since 14.142 is about 20 divided by √2, this point lies 20 from the spawn: √(14.142²
            // + 14.142²) ≈ 20.0.
            game.enemySpawnPoints.Add(MakeSpawn(game.transform, level, spawn + new Vector3(14.142f, 0f, 14.142f), new Vector3(0f, 0f, 12f)));
        }

        // HUDController goes onto the HUD canvas's own object, and only after GameController
        // exists.
        HUDController hudController = hud.gameObject.AddComponent<HUDController>();
        hudController.currentCanvas = hud;
        hudController.panels = new[] { scopePanel };
        // The screens are ordered game, win, complete, lose and out-of-ammo.
        hudController.screens = new[] { gameScreen.GetComponent<Animator>(), winScreen, completeScreen, loseScreen, outOfAmmoScreen };
        hudController.zoomSlider = zoom;
        hudController.GunIcon = gunIcon;
        hudController.Crosshair = crosshair;
        hudController.health = health;
        hudController.ammo = ammo;
        hudController.JoystickPanel = joystickPanel.rectTransform;
        hudController.ButtonFire = (RectTransform)fire.transform;
        hudController.ButtonAim = (RectTransform)aim.transform;
        hudController.sliderRect = (RectTransform)zoom.transform;
        hudController.GunIcons = Icons();
        hudController.WinScreen = Stars(winScreen.transform);
        hudController.CompleteScreen = Stars(completeScreen.transform);
        hudController.RewardLable = Label("Reward", winScreen.transform, "");
        foreach (Animator screen in new[] { winScreen, completeScreen, loseScreen, outOfAmmoScreen })
        {
            // Every end screen gets Menu, Restart and More. Only the win screen also gets Next,
            // which advances the level and then reloads.
            Button("Menu", screen.transform, game.MenuLoad);
            Button("Restart", screen.transform, game.Reload);
            if (screen == winScreen)
            {
                Button("Next", screen.transform, () => { game.NextLevel(); game.Reload(); });
            }
            Button("More", screen.transform, game.More);
        }

        InputController input = new GameObject("InputController").AddComponent<InputController>();
        input.zoomSlider = zoom;
        // Fire and Aim were made with no listener because InputController did not exist yet. They
        // are wired here instead.
        fire.onClick.AddListener(input.Fire);
        aim.onClick.AddListener(input.Aim);
        // The slider's new value is ignored, and ZoomChange reads the slider itself.
        zoom.onValueChanged.AddListener(value => input.ZoomChange());
        pause.onClick.AddListener(game.GamePause);
        new GameObject("RewardController").AddComponent<RewardController>();

        // The headshot bullet and the camera that follows it.
        CameraPresent present = new GameObject("PresentCamera", typeof(Camera)).AddComponent<CameraPresent>();
        // The present camera starts disabled.
        present.GetComponent<Camera>().enabled = false;
        // The bullet object starts inactive, with HeadshotHandler added after deactivation.
        game.Bullet = Inactive(new GameObject("Bullet"), null).AddComponent<HeadshotHandler>();
        game.Bullet.PresentCamera = present;
        game.Bullet.GunPosition = gunPosition;
    }

    private static Enemy MakeEnemy(string name, Transform player, Camera mainCamera)
    {
        // The enemy object starts inactive, and its Enemy component is disabled too, so nothing
        // runs until a level places it.
        GameObject gameObject = Inactive(new GameObject(name, typeof(NavMeshAgent), typeof(Animation), typeof(AudioSource)), null);
        Enemy enemy = gameObject.AddComponent<Enemy>();
        enemy.enabled = false;
        enemy.player = player;
        enemy.fireRate = 1f;
        enemy.audioSource = gameObject.GetComponent<AudioSource>();
        enemy.shootClip = new AudioClip { name = "enemy shot" };
        enemy.navMeshAgent = gameObject.GetComponent<NavMeshAgent>();
        enemy.navMeshAgent.speed = 1.5f;
        enemy.anim = gameObject.GetComponent<Animation>();
        // These two named clip states get fixed lengths of 1.5 and 2 seconds.
        enemy.anim["Die forward"].length = 1.5f;
        enemy.anim["Reload_rifle"].length = 2f;
        enemy.bodyHiter = Make<BodyHiter>("Body", gameObject.transform, typeof(SphereCollider));
        enemy.headHiter = Make<HeadHiter>("Head", gameObject.transform, typeof(SphereCollider));
        foreach (BulletHiter hiter in new BulletHiter[] { enemy.bodyHiter, enemy.headHiter })
        {
            bool head = hiter == enemy.headHiter;
            hiter.gameObject.layer = LayerMask.NameToLayer("Enemy");
            // The head collider is centred at 1.8 with radius 0.25, and the body at 1.2 with
            // radius 0.4. Both sit on the Enemy layer that the game's ray mask selects.
            hiter.transform.localPosition = new Vector3(0f, head ? 1.8f : 1.2f, 0f);
            hiter.GetComponent<SphereCollider>().radius = head ? 0.25f : 0.4f;
            // Both hit colliders point RootObject at the body's transform, including the head's.
            hiter.RootObject = enemy.bodyHiter.transform;
        }
        // The health bar floats 2.2 units up, and its Billboard is given the main camera.
        enemy.HealthBar = Make<Image>("HealthBar", gameObject.transform, typeof(Billboard));
        enemy.HealthBar.transform.localPosition = new Vector3(0f, 2.2f, 0f);
        enemy.HealthBar.GetComponent<Billboard>().WorldCamera = mainCamera;
        return enemy;
    }

    private static SpawnPoint MakeSpawn(Transform parent, int level, Vector3 position, Vector3? patrol)
    {
        SpawnPoint spawnPoint = Make<SpawnPoint>("EnemySpawn" + (level + 1), parent);
        // The level index is cast to Enums.Spawn, so level 0 maps to the enum value 0.
        spawnPoint.spawn = (Enums.Spawn)level;
        spawnPoint.transform.localPosition = position;
        // The first waypoint is always the spawn point itself. With a patrol offset, a child
        // waypoint is appended as the second.
        spawnPoint.wayPoints = new[] { spawnPoint.transform };
        if (patrol.HasValue)
        {
            Transform wayPoint = new GameObject("WayPoint").transform;
            wayPoint.SetParent(spawnPoint.transform);
            wayPoint.localPosition = patrol.Value;
            spawnPoint.wayPoints = spawnPoint.wayPoints.Append(wayPoint).ToArray();
        }
        return spawnPoint;
    }

    private static StarManager Stars(Transform screen)
    {
        StarManager stars = Make<StarManager>("Stars", screen);
        // The three rating objects start inactive under the Stars object.
        stars.Finished = Inactive(Ui("Finished", stars.transform), null);
        stars.Good = Inactive(Ui("Good", stars.transform), null);
        stars.Excellent = Inactive(Ui("Excellent", stars.transform), null);
        return stars;
    }

    private static Sprite[] Icons()
    {
        // New sprites are made on every call, so the store and the HUD hold separate arrays with
        // the same names.
        return _gunKeys.Select(key => new Sprite { name = key }).ToArray();
    }

    private static void SetFields(object target, params (string Name, object Value)[] fields)
    {
        foreach ((string name, object value) in fields)
        {
            target.GetType().GetField(name).SetValue(target, value);
        }
    }

    private static GameObject Ui(string name, Transform parent, params Type[] components)
    {
        // RectTransform is put first in the component list, ahead of any others asked for.
        GameObject gameObject = new GameObject(name, components.Prepend(typeof(RectTransform)).ToArray());
        if (parent != null)
        {
            gameObject.transform.SetParent(parent);
        }
        return gameObject;
    }

    /// <summary>
    /// A component on a new object of its own: a UI element under a RectTransform, else a plain one.
    /// </summary>
    private static T Make<T>(string name, Transform parent, params Type[] others) where T : Component
    {
        // The UI path is taken when the parent has a RectTransform or T is a Graphic. A Button
        // under a panel takes it through its parent, while a Camera under the player is a plain
        // object.
        GameObject gameObject = parent is RectTransform || typeof(Graphic).IsAssignableFrom(typeof(T))
            ? Ui(name, parent, others)
            : new GameObject(name, others);
        // Ui has already set the parent, so only the plain path still needs SetParent here.
        if (parent != null && gameObject.transform.parent == null)
        {
            gameObject.transform.SetParent(parent);
        }
        return gameObject.AddComponent<T>();
    }

    private static GameObject Inactive(GameObject gameObject, Transform parent)
    {
        gameObject.SetActive(false);
        if (parent != null)
        {
            gameObject.transform.SetParent(parent);
        }
        return gameObject;
    }

    private static T Rect<T>(T component, float anchorX, float anchorY, float x, float y, float size) where T : Component
    {
        RectTransform rect = (RectTransform)component.transform;
        // Equal anchor min and max make a point anchor, so sizeDelta is the element's actual size.
        rect.anchorMin = rect.anchorMax = new Vector2(anchorX, anchorY);
        rect.anchoredPosition = new Vector2(x, y);
        rect.sizeDelta = new Vector2(size, size);
        return component;
    }

    private static Canvas Canvas(string name, Transform parent)
    {
        // The canvas is sized to Screen.width by Screen.height.
        Canvas canvas = Make<Canvas>(name, parent, typeof(RectTransform));
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        return canvas;
    }

    /// <summary>
    /// A panel or screen: inactive, as large as its parent, with an Animator resting "Closed".
    /// </summary>
    private static Animator Panel(string name, Transform parent)
    {
        Animator animator = Make<Animator>(name, parent, typeof(RectTransform));
        // restingState is set to "Closed".
        animator.restingState = "Closed";
        ((RectTransform)animator.transform).anchorMin = Vector2.zero;
        ((RectTransform)animator.transform).anchorMax = new Vector2(1f, 1f);
        // With a null parent, Inactive only deactivates the panel and keeps the parent that Make
        // set.
        Inactive(animator.gameObject, null);
        return animator;
    }

    private static Text Label(string name, Transform parent, string text)
    {
        Text label = Make<Text>(name, parent);
        label.text = text;
        return label;
    }

    private static Button Button(string name, Transform parent, UnityAction onClick)
    {
        Button button = Make<Button>(name, parent);
        // A null listener is allowed for buttons that are wired later, such as Fire, Aim, Pause
        // and the dialog buttons.
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }
}
