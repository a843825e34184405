// The engine's part: the scenes that Unity's scene files would hold, built with the values the
// editor would keep there, and what each on-screen button is wired to. No game rule lives here.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>What a click on each on-screen button calls.</summary>
    public static readonly Dictionary<GUITexture, Action> clicks = new Dictionary<GUITexture, Action>();

    public static void Register()
    {
        // Each scene's builder is wrapped so the click map is emptied first. By then the previous
        // scene's textures have been destroyed, so only the new scene's buttons remain as keys.
        void Add(string name, Action build) => Engine.AddScene(name, () => { clicks.Clear(); build(); });
        Add("Loading", Loading);
        Add("Menu", Menu);
        Add("GunSelectAfterLevelComplete", AfterLevel);
        // Theme1 to Theme3 share one builder. Level reads StaticVariables._levelNumber rather than
        // the scene name, so the same level number gives the same layout in any theme.
        for (int i = 1; i <= 3; i++) Add("Theme" + i, Level);
        Add("BulletTest", BulletTestScene);
    }

    /// <summary>
    /// The position is set after parenting, so x, y and z are local to the parent. On-screen
    /// pictures use view fractions from 0 to 1 here.
    /// </summary>
    static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    /// <summary>A script as Unity serialises it: strings left blank are "", and public lists,
    /// arrays and [Serializable] classes are there, empty.</summary>
    static T Add<T>(GameObject g) where T : MonoBehaviour, new()
    {
        var script = g.AddComponent<T>();
        // Fills each public instance field that is still null. UnityEngine.Object references stay
        // null, as unset references do; a string becomes "", an array becomes an empty one, and
        // any other class gets a new instance from its parameterless constructor, so a class
        // without a public one makes this throw. Value-type fields are never null and keep their
        // values. This filling is what lets Level set Character(...)._characterWearing.hat without
        // first creating _characterWearing.
        foreach (var f in typeof(T).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
            if (f.GetValue(script) == null && !typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType))
                f.SetValue(script, f.FieldType == typeof(string) ? ""
                    : f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0)
                    : Activator.CreateInstance(f.FieldType));
        return script;
    }

    /// <summary>
    /// Textures and clips carry only a name, which is what Program's show command prints.
    /// </summary>
    static Texture Art(string name) => new Texture { name = name };
    static Texture[] Arts(params string[] names) => names.Select(Art).ToArray();
    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>A picture on screen at a point of the view (0 to 1), a button when it has a click.</summary>
    static GUITexture Button(string name, Transform parent, float x, float y, Action click = null)
    {
        var button = Go(name, parent, x, y).AddComponent<GUITexture>();
        // The lower-cased name is the picture a button starts with. Program's Show prints a
        // texture name only when it differs from this.
        button.texture = Art(name.ToLower());
        // Without a click the picture is only shown: Press ignores textures that have no entry in
        // clicks.
        if (click != null) clicks[button] = click;
        return button;
    }

    static GUIText Label(string name, Transform parent, float x, float y)
    {
        return Go(name, parent, x, y).AddComponent<GUIText>();
    }

    /// <summary>A page whose buttons slide in from the left of the screen.</summary>
    static ButtonAnims Page(string name, params GUITexture[] buttons)
    {
        var page = Add<ButtonAnims>(Go(name));
        // The buttons are reparented under the page, so deactivating the page takes them off
        // screen with it, since activeInHierarchy follows the parent.
        foreach (var b in buttons) b.transform.parent = page.transform;
        // Each button also gets its own MoveUIBase, and these are collected into _items in the
        // order the buttons were given.
        page._items = buttons.Select(b => Slide(b.gameObject)).ToArray();
        return page;
    }

    static MoveUIBase Slide(GameObject g)
    {
        var move = Add<MoveUIBase>(g);
        move._shownPosition = g.transform.localPosition;
        // The hidden place is one view width to the left: PLAY at x 0.5 hides at -0.5, outside the
        // 0 to 1 view, so it is neither listed nor pressable until it is moved back.
        move._hiddenPosition = move._shownPosition + new Vector3(-1, 0, 0);
        // The object starts at its hidden place, so nothing on a page shows before its MoveUIBase
        // moves it.
        g.transform.localPosition = move._hiddenPosition;
        return move;
    }

    static GameObject MainCamera(float fieldOfView)
    {
        var g = Go("Main Camera");
        // The MainCamera tag is what Unity's Camera.main looks up, and Program's show command uses
        // Camera.main.
        g.tag = "MainCamera";
        g.AddComponent<Camera>().fieldOfView = fieldOfView;
        return g;
    }

    static void Sound()
    {
        var sound = Add<SoundManager>(Go("Sound Manager"));
        sound.gameObject.AddComponent<AudioSource>();
        sound._levelWin = Clip("win music");
        sound._levelFail = Clip("fail music");
        sound._playArea = Clip("play area music");
        sound._menu = Clip("menu music");
        sound._shoot = Clip("shot");
        sound._reload = Clip("reload");
        sound._shellFall = Clip("shell fall");
        sound._characterFall = Clip("fall");
        sound._convertation = Clip("voices 1");
        sound._convertation1 = Clip("voices 2");
    }

    static void Loading()
    {
        var loading = Add<LoadingGame>(Go("Loading"));
        // The UI pieces here use pixel-like positions rather than view fractions. Only the loading
        // label is a GUIText, at view point (0.5, 0.3).
        loading.BarBG = Go("Bar Background", null, 200, 100).AddComponent<Image>();
        loading.BarBG.gameObject.AddComponent<RectTransform>().rect = new Rect { width = 400, height = 20 };
        loading.Bar = Go("Bar", null, 200, 100).AddComponent<Image>();
        // The bar starts empty.
        loading.Bar.fillAmount = 0;
        loading.Perc = Go("Percentage", null, 400, 140).AddComponent<Text>();
        loading.bullet = Go("Bullet", null, 200, 100);
        loading._loadingText = Label("Loading Text", null, .5f, .3f);
    }

    static void Menu()
    {
        var camera = MainCamera(60);
        // MainMenu, GunsandLevelsUnlocker and UnlockSetter share the camera's object. The promo
        // command's SendMessage to "Main Camera" therefore reaches whichever of them has
        // OnPromoSucess.
        var menu = Add<MainMenu>(camera);
        var unlocker = Add<GunsandLevelsUnlocker>(camera);
        Add<UnlockSetter>(camera);
        Sound();
        // SETTINGS here passes false, while the gun shop page's SETTINGS passes true.
        menu._mainTitlePage = Page("Title Page", Button("PLAY", null, .5f, .6f, menu.OnPlayClick),
            Button("STORE", null, .5f, .45f, menu.OnStoreClick), Button("SETTINGS", null, .5f, .3f, () => menu.OnSettingsClick(false)));
        var picture = menu._targetForThemeImage = Button("T 1", null, .5f, .55f);
        // The number is read from the picture's name at click time, not build time. "T 1" gives
        // Substring(2) = "1" and OnThemeSelection(1); if a script renames the picture to "T 3",
        // the same button selects 3.
        clicks[picture] = () => menu.OnThemeSelection(int.Parse(picture.name.Substring(2)));
        menu._targetForThemeName = Button("THEME NAME", null, .5f, .8f);
        menu._themeNext = Button("NEXT", null, .85f, .55f, menu.ThemeNext);
        menu._themePre = Button("PREV", null, .15f, .55f, menu.ThemePre);
        menu._themeSelectionPage = Page("Theme Page", picture, menu._targetForThemeName, menu._themeNext, menu._themePre,
            Button("BACK", null, .1f, .1f, menu.OnThemeBack));
        menu._missionPageParent = Go("Missions");
        menu._gunShopPageParent = Go("Gun Shop");
        // The level grid and gun shop are built under their parents before the pages. The level
        // buttons call menu.LevelClicked with their own number.
        Shop(unlocker, menu._missionPageParent, menu._gunShopPageParent, menu.LevelClicked);
        // These BACK, STORE and SETTINGS clicks first run the menu's handler, then
        // unlocker.OnGunSelecctionPage1.
        menu._missionSelctPage = Page("Mission Page", Button("GUN SHOP", null, .9f, .1f, menu.OnGunShopClick),
            Button("BACK", null, .1f, .1f, () => { menu.OnMissionBack(); unlocker.OnGunSelecctionPage1(); }));
        menu._gunshopPage = Page("Gun Shop Page", Button("STORE", null, .3f, .1f, () => { menu.OnStoreClick(); unlocker.OnGunSelecctionPage1(); }),
            Button("SETTINGS", null, .5f, .1f, () => { menu.OnSettingsClick(true); unlocker.OnGunSelecctionPage1(); }),
            Button("BACK", null, .1f, .1f, menu.OnGunSelectionBack));
        menu._storePage = Page("Store Page", Button("HOME", null, .1f, .1f, menu.StoreHome));
        menu._tilt = Button("TILT", null, .5f, .5f, menu.ChangeTiltTexture);
        menu._setingsPage = Page("Settings Page", menu._tilt, Button("HOME", null, .1f, .1f, menu.OnSettingsHomeClick));
        // The three side buttons get a MoveUIBase of their own without a page, so they too start
        // one view width to the left.
        unlocker.unlockSideDownGun = Slide(Button("UNLOCK ALL GUNS", null, .9f, .8f).gameObject);
        unlocker.unlockSideDownLevels = Slide(Button("UNLOCK ALL LEVELS", null, .9f, .7f).gameObject);
        unlocker.Get500DownLevels = Slide(Button("GET 500", null, .9f, .6f).gameObject);
        menu._scoreVal = Label("Score", null, .9f, .95f);
        // The arrays are in theme order 1 to 3. The tilt pictures are "tilt on" then "tilt off".
        menu._themeImages = Arts("theme 1 picture", "theme 2 picture", "theme 3 picture");
        menu._themenames = Arts("theme 1 name", "theme 2 name", "theme 3 name");
        menu._tiltTexture = Arts("tilt on", "tilt off");
    }

    /// <summary>The levels behind their locks and the gun shop, the same in both menus.</summary>
    static void Shop(GunsandLevelsUnlocker unlocker, GameObject missions, GameObject shop, Action<int> levelClicked)
    {
        var list = Go("Level List", missions.transform);
        Add<SwipeScript>(list)._max = .3f;
        unlocker._levelLocks = new GameObject[15];
        for (int i = 0; i < 15; i++)
        {
            // A fresh copy is made on each pass, because a lambda capturing the for variable i
            // would see its final value, and every button would pass 16.
            int level = i + 1;
            // Buttons come five to a row: i = 7 gives x 0.2 + 0.15·2 = 0.5 and y 0.75 − 0.2·1 =
            // 0.55, so the 15 levels fill three rows.
            var button = Button("LEVEL " + level, list.transform, .2f + .15f * (i % 5), .75f - .2f * (i / 5), () => levelClicked(level));
            // The lock is a child at local (0, 0), so it sits exactly on its level button. Being
            // created later, it covers the button in Press while it is shown.
            unlocker._levelLocks[i] = Button("LOCK " + level, button.transform, 0, 0).gameObject;
        }
        // Ten costs for ten guns, indexed from 0: the first gun costs 0 and the tenth 20000.
        unlocker._gunCosts = new[] { 0, 1000, 2500, 4000, 6000, 8000, 10000, 13000, 16000, 20000 };
        unlocker._gunLocks = new GameObject[10];
        unlocker._avialable = new GameObject[10];
        unlocker._equip = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            int gun = i;
            // Guns also come five to a row: i = 6 gives x 0.32 and y 0.35. The lock sits 0.08
            // above that point, the AVAILABLE picture 0.16 above, and EQUIP 0.08 below.
            float x = .15f + .17f * (i % 5), y = .65f - .3f * (i / 5);
            // gun, like level above, is copied on each pass, so each click passes its own index
            // from 0 to 9.
            unlocker._gunLocks[i] = Button("GUN LOCK " + (i + 1), shop.transform, x, y + .08f, () => unlocker.PurchaseGun(gun)).gameObject;
            unlocker._avialable[i] = Button("AVAILABLE " + (i + 1), shop.transform, x, y + .16f).gameObject;
            unlocker._equip[i] = Button("EQUIP " + (i + 1), shop.transform, x, y - .08f, () => unlocker.EquipGun(gun)).gameObject;
        }
    }

    static void AfterLevel()
    {
        var camera = MainCamera(60);
        var after = Add<GunSelectionAfterLevelComplete>(camera);
        var unlocker = Add<GunsandLevelsUnlocker>(camera);
        Sound();
        after._missionPageParent = Go("Missions");
        after._gunShopPageParent = Go("Gun Shop");
        Shop(unlocker, after._missionPageParent, after._gunShopPageParent, after.LevelClicked);
        // The Select is lazy and runs once, in ToArray below, so each THEME button is made once,
        // at x 0.2, 0.4 and 0.6. THEME n selects theme n.
        var themes = Enumerable.Range(1, 3).Select(n => Button("THEME " + n, null, .2f * n, .92f, () => after.OnThemeSelection(n)));
        // The GUN SHOP button is appended after the three theme buttons.
        after._missionSelctPage = Page("Mission Page", themes.Append(Button("GUN SHOP", null, .9f, .1f, after.OnGunShopClick)).ToArray());
        after._gunshopPage = Page("Gun Shop Page", Button("BACK", null, .1f, .1f, after.OnGunSelectionBack));
        after._scoreVal = Label("Score", null, .9f, .95f);
        // The two unlock buttons here are plain pictures, with no click and no slide, unlike the
        // menu's. The two offers are pages that start slid out.
        after.unlockAllGunsSidedownPopUp = Button("UNLOCK ALL GUNS", null, .9f, .8f);
        after.unlockAllLevelsSidedownPopUp = Button("UNLOCK ALL LEVELS", null, .9f, .7f);
        after.unlockAllGUnsSidePopUp = Page("Guns Offer", Button("GUNS OFFER", null, .5f, .15f));
        after.unlockAllLevelsSidePopUp = Page("Levels Offer", Button("LEVELS OFFER", null, .7f, .15f));
    }

    /// <summary>The level StaticVariables._levelNumber names: 1, 4, 7... a plain level, 2, 5, 8... one
    /// with wind and distance, 3, 6, 9... a one-bullet level.</summary>
    static void Level()
    {
        // Level 1 gives kind 1, level 5 gives 5 % 3 = 2 (wind and distance), and level 6 gives 0
        // (one bullet).
        int kind = StaticVariables._levelNumber % 3;
        var camera = MainCamera(40);
        var view = Add<CameraController>(camera);
        view._minXAngle = -30;
        view._maxXAngle = 30;
        view._minYAngle = -10;
        view._maxYAngle = 10;
        view.sensitivityX = view.sensitivityY = 5;
        view._targetZoomVal = 20;
        // The Bullet script sits on the camera, and SHOOT calls its ShootBullet.
        var bullet = Add<Bullet>(camera);
        Sound();

        var manager = Add<GameManager>(Go("Game Manager"));
        // The blood object is marked as an asset, so Find does not see it and its scripts get no
        // calls.
        manager._bloodEffect = Engine.MakeAsset(Go("Blood"));
        manager._scope = Button("SCOPE", null, .5f, .5f);
        manager._primaryScope = Art("scope");
        manager._secondaryScope = Art("scope with wind and distance");
        // ZOOM sends ZoomCamera to every script on the camera's object that has such a method,
        // rather than calling one script directly.
        manager._zoomBtn = Button("ZOOM", null, .9f, .3f, () => camera.GetComponent<Camera>().SendMessage("ZoomCamera"));
        manager._pause = Button("PAUSE", null, .95f, .95f, manager.OnPuasePressed);
        manager._shootBtn = Button("SHOOT", null, .9f, .15f, bullet.ShootBullet);
        manager._wind = Label("Wind", null, .1f, .9f);
        manager._dis = Label("Distance", null, .1f, .85f);
        manager._pauseScreen = Go("Pause Screen");
        // RESUME is not stored anywhere; its click calls the same OnPuasePressed as PAUSE.
        Button("RESUME", manager._pauseScreen.transform, .5f, .5f, manager.OnPuasePressed);
        var info = manager._missionInfo = Go("Mission Info");
        manager._LevelNo = Label("Level No", info.transform, .5f, .8f);
        manager._description = Label("Description", info.transform, .5f, .6f);
        manager._hintTexture = Button("HINT", info.transform, .5f, .4f);
        manager._hint = Label("Hint", info.transform, .5f, .4f);
        // START calls OnPuasePressed, then TotalPlayAreaOn, then deactivates Mission Info. This
        // takes all of Mission Info's pictures and labels off screen.
        Button("START", info.transform, .5f, .2f, () => { manager.OnPuasePressed(); manager.TotalPlayAreaOn(); info.SetActive(false); });
        manager._bg = Button("HELP BACKGROUND", null, .5f, .5f);
        // While disabled, the help background is left out of Press and show until a script enables
        // it.
        manager._bg.enabled = false;
        manager._helpBoad = Button("HELP", null, .5f, .6f);
        manager._helpOk = Button("OK", null, .5f, .3f, manager.PopUpOFF);
        manager.Lcobj = Go("Complete Screen");
        Button("MISSION COMPLETE", manager.Lcobj.transform, .5f, .7f);
        manager._missionReward = Label("Reward", manager.Lcobj.transform, .5f, .5f);
        manager._levelWin = Page("Complete Buttons", Button("N MISSION", null, .7f, .2f, manager.NextLevel));
        manager.LFObj = Go("Fail Screen");
        Button("MISSION FAILED", manager.LFObj.transform, .5f, .7f);
        manager._levelFailText = Label("Fail Reason", manager.LFObj.transform, .5f, .5f);
        manager._levelFail = Page("Fail Buttons", Button("RETRY", null, .3f, .2f, manager.Retry));
        // The fail page starts inactive, so its RETRY button is not found on screen until a script
        // activates it. The complete page is left active.
        manager._levelFail.gameObject.SetActive(false);
        // One reload time per gun, from 3 for the first down to 1.2 for the tenth, the same count
        // as the ten gun costs.
        manager._gunReloadTimes = new[] { 3f, 2.8f, 2.6f, 2.4f, 2.2f, 2f, 1.8f, 1.6f, 1.4f, 1.2f };

        var level = Add<LevelTextandtarget>(Go("Level"));
        // A wind level has one target and the others have two. Only kind 0 demands both targets
        // with one bullet.
        level._levelTargetCount = kind == 2 ? 1 : 2;
        level.killwithOneBullet = kind == 0;
        var end = Go("EndPoint", null, 40, 0, 100);
        // One model prefab is shared by every character of the level.
        var model = Model();
        if (kind == 1)
        {
            level._levelDescriptionText = "Kill the man in the hat-Don't let the guard with the gun see you";
            Character("Target", 0, 40, model)._characterWearing.hat = true;
            var guard = Character("Target", -20, 50, model);
            guard.levelFailifFind = true;
            guard._animationToPlay.withGun = guard._characterWearing._bigGun = true;
            var walker = Character("Walker", 20, 40, model);
            walker._animationToPlay.walk = true;
            // The walker's end point is a separate object at (30, 0, 40), 10 units along x from
            // where the walker starts.
            walker._endPoint = Go("Walker End", null, 30, 0, 40).transform;
            Character("Climber", -5, 70, model, 5)._animationToPlay.climbingRope = true;
            var hider = Character("Hider", 10, 60, model);
            hider.transform.parent = Go("Cover", null, 10, 0, 60).transform;
            hider._animationToPlay.hide = true;
            var talker = Character("Talker", -8, 30, model);
            talker._animationToPlay.girlTalking = talker._characterWearing.girlHair = true;
            Character("Listener", -9, 27, model)._animationToPlay.tellingSecret = true;
            var psycho = Character("Psycho", 30, 80, model);
            psycho._animationToPlay.psycoRun = psycho.defaultWalk = true;
            // The psycho is given the level's EndPoint, at (40, 0, 100), as its end point.
            psycho._endPoint = end.transform;
            Character("Dancer", 5, 80, model)._animationToPlay.dancing = true;
        }
        else if (kind == 2)
        {
            level._levelDescriptionText = "Shoot the man across the river-Mind the wind and the distance";
            level._extraDis = "500";
            level._extraWind = "10";
            Character("Target", 0, 40, model)._animationToPlay.idle = true;
            Character("Sitter", -15, 45, model)._animationToPlay.sitting = true;
            Character("Dancer", 15, 50, model)._animationToPlay.dancing = true;
        }
        else
        {
            level._levelDescriptionText = "Two targets, one bullet-Take them both with one shot";
            Character("Target", 0, 20, model)._animationToPlay.idle = true;
            Character("Target", 0, 40, model)._animationToPlay.idle = true;
            Character("Dancer", 20, 40, model)._animationToPlay.dancing = true;
        }
    }

    /// <summary>The character prefab: its Animator, and the accessories that ChracterElements shows.</summary>
    static GameObject Model()
    {
        var model = Engine.MakeAsset(Go("Model"));
        model.AddComponent<Animator>();
        var elements = Add<ChracterElements>(model);
        // Every public GameObject field of ChracterElements gets a child of the model with a
        // Renderer, named after the field without its leading underscores. This leaves no
        // accessory reference null.
        foreach (var f in typeof(ChracterElements).GetFields().Where(f => f.FieldType == typeof(GameObject)))
        {
            var part = Go(f.Name.TrimStart('_'), model.transform);
            part.AddComponent<Renderer>();
            f.SetValue(elements, part);
        }
        return model;
    }

    static CharacterController Character(string name, float x, float z, GameObject model, float y = 0)
    {
        var g = Go(name, null, x, y, z);
        g.tag = "Enemey";
        // Each character gets the tag Enemey and a sphere collider of radius 1 around its
        // position.
        g.AddComponent<SphereCollider>().radius = 1;
        var character = Add<CharacterController>(g);
        character._characterPrefab = model;
        character.walkspeed = 2;
        return character;
    }

    static void BulletTestScene()
    {
        var shooter = Add<BulletTest>(MainCamera(60));
        // The distance and wind are given as the strings "500M" and "10Wind".
        shooter.forX = "500M";
        shooter.forY = "10Wind";
        shooter._quad = Engine.MakeAsset(Go("Marker"));
        // A sphere of radius 20 at z 60 lies along the camera's default forward (+z), so a ray
        // fired straight ahead meets a collider.
        Go("Backdrop", null, 0, 0, 60).AddComponent<SphereCollider>().radius = 20;
    }
}
