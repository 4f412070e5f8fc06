// Does Unity's part of loading the game's scenes: builds each scene's objects with the
// Inspector values that its scripts read. The canvas covers the 1080 x 1920 screen.
using System.Reflection;
using Frame;
using Hunt;
using Hunt2d;
using Info;
using InfoCollection;
using Menu;
using MyDebug;
using PhotoCamera;
using PopUpWindows;
using UnityEngine;
using UnityEngine.UI;
using WebCamera;

public static class Scenes
{
    /// <summary>
    /// Builders make fresh objects and hand them to scripts through Add and Set, which write fields
    /// by name through reflection, so a renamed script field shows up as an exception only when its
    /// scene is built.
    /// </summary>
    public static void Register()
    {
        // Host.Start calls Register before Engine.Start("Start"), so this table already holds
        // every builder when the first scene opens.
        Engine.Scenes["Start"] = BuildStart;
        Engine.Scenes["Menu"] = BuildMenu;
        Engine.Scenes["Frames"] = BuildFrames;
        Engine.Scenes["Hunt"] = BuildHunt;
        Engine.Scenes["Hunt3d"] = BuildHunt3d;
        Engine.Scenes["Info"] = BuildInfo;
        Engine.Scenes["InfoCollection"] = BuildInfoCollection;
        Engine.Scenes["ThemeChecker"] = BuildThemeChecker;
        Engine.Scenes["TargetChecker"] = BuildTargetChecker;
        // No script of these two scenes exists yet.
        Engine.Scenes["Collection"] = () => { };
        Engine.Scenes["Camera"] = () => { };
    }

    /// <summary>The kept objects, then the start script, which loads Menu.</summary>
    private static void BuildStart()
    {
        // Game holds the singletons, and its inactive Prefabs child holds the popup templates that
        // PopUpManager.Show copies with Instantiate.
        GameObject game = Obj("Game");
        GameObject prefabs = Prefabs(game);
        // The settings popup carries SettingsDebugScript beside its PopUpWindow, so every copy of
        // it has both.
        GameObject settings = PopUp(prefabs, "SettingsPref", "Settings");
        settings.AddComponent<SettingsDebugScript>();
        // Prefabs are children before the singletons' Awake keeps the object.
        Add<GameConfig>(game);
        Add<ThemesManager>(game);
        Add<Sound>(game);
        // Set looks fields up by exact name, so catch_ must keep its underscore to reach the
        // SoundSettings field.
        Add<SoundSettings>(game, "open", new AudioClip("open"), "close", new AudioClip("close"), "beep", new AudioClip("beep"), "catch_", new AudioClip("catch"));
        // Each WindowSettings field gets its own inactive popup with its message; SettingsPref
        // reuses the settings popup made above rather than a new one.
        Add<WindowSettings>(game,
            "FrameGetPref", PopUp(prefabs, "FrameGetPref", "Watch an ad to open this frame for 24 hours?"),
            "FrameNewPref", PopUp(prefabs, "FrameNewPref", "The frame is yours. Go hunting?"),
            "BallGetPref", PopUp(prefabs, "BallGetPref", "No balls left. Watch an ad for more?"),
            "BallGotPref", PopUp(prefabs, "BallGotPref", "You got more balls!"),
            "SettingsPref", settings);
        // PopUpManager's Awake sets the Instance that PopUpWindow.OnButton closes through.
        Add<PopUpManager>(game);

        // WebCamManager keeps WebCamSystem across scenes; its target stays null until Link hands
        // it a scene's RawImage object.
        Add<WebCamManager>(Obj("WebCamSystem"));

        GameObject camera = Obj("Main Camera");
        camera.tag = "MainCamera";
        Add<Camera>(camera);
        // Tagged and kept here, this is the only Camera component any builder adds; later scenes
        // make none.
        Object.DontDestroyOnLoad(camera);

        // StartScript goes last: its Start reads GameConfig.Instance and ThemesManager.instance,
        // which the components added above set in their Awake.
        Add<StartScript>(Obj("Start"));
    }

    private static void BuildMenu()
    {
        GameObject canvas = Canvas();
        // Add returns the component, so the themelizer goes straight into MenuScript's
        // menuThemelizer field.
        MenuThemelizer themelizer = Add<MenuThemelizer>(canvas, "background", Picture("Background", canvas), "logo", Label("Logo", canvas),
            "hunt", Label("Hunt", canvas), "collection", Label("Collection", canvas), "frames", Label("Frames", canvas));
        Add<MenuScript>(canvas, "menuThemelizer", themelizer);
    }

    private static void BuildFrames()
    {
        GameObject canvas = Canvas();
        FrameThemelizer themelizer = Add<FrameThemelizer>(canvas, "background", Picture("Background", canvas), "frames", Label("Title", canvas), "hunt", Label("Hunt", canvas));
        GameObject content = Obj("Content", canvas);
        GameObject item = Obj("FrameItem", content);
        // FrameItem is the inactive template: FrameInitContent.getFrame copies it under Content,
        // names the copy Frame plus the index and activates it, so the template itself never
        // shows.
        item.SetActive(false);
        // Set needs each value to match its field's type, hence .gameObject on the three pictures,
        // while the Button sits on the item object itself.
        Add<FrameCommonObject>(item, "backlightObj", Picture("Backlight", item).gameObject, "lockObj", Picture("Lock", item).gameObject,
            "timeText", Label("Time", item), "checkmark", Picture("Checkmark", item).gameObject, "button", Add<Button>(item));
        FrameInitContent initContent = Add<FrameInitContent>(canvas, "itemTemplate", item, "content", content.transform);
        Add<FrameScript>(canvas, "frameThemelizer", themelizer, "frameInitContent", initContent);
    }

    private static void BuildHunt()
    {
        GameObject canvas = Canvas();
        HuntThemelizer themelizer = Add<HuntThemelizer>(canvas, "background", Picture("Background", canvas));
        GameObject webCam = Obj("WebCam", canvas);
        // WebCamManager.Link finds this RawImage with GetComponent, and HuntScript receives the
        // object as webCamObj.
        Add<RawImage>(webCam);

        GameObject view = Obj("View", canvas);
        // View is full screen, with the creature picture, its RectTransform and View's own rect
        // handed to CreaturePresentation.
        Size(view, 1080f, 1920f);
        Image creatureImage = Picture("Creature", view);
        CreaturePresentation creature = Add<CreaturePresentation>(view, "creatureObj", creatureImage.gameObject, "creatureRT", creatureImage.transform,
            "creatureImage", creatureImage, "rectRT", view.transform);

        GameObject radar = Obj("Radar", canvas, 0f, 700f);
        GameObject sector = Obj("Sector", radar);
        Size(sector, 300f, 300f);
        Image point = Picture("RadarPoint", radar);
        point.gameObject.SetActive(false);
        RadarScript radarScript = Add<RadarScript>(radar, "sectorRT", sector.transform, "pointObj", point.gameObject, "pointRT", point.transform,
            "frameRT", Obj("RadarFrame", point.gameObject).transform);

        // GyroScript sits on a separate root object, Gyro, outside the canvas; the environment
        // gets off-stage times from 2 to 4 and on-stage times from 8 to 12.
        CreatureEnvironmentScript environment = Add<CreatureEnvironmentScript>(canvas, "gyro", Add<GyroScript>(Obj("Gyro")), "radar", radarScript,
            "creature", creature, "minOffStageTime", 2f, "maxOffStageTime", 4f, "minOnStageTime", 8f, "maxOnStageTime", 12f);

        GameObject touchpad = Obj("Touchpad", canvas);
        // Host.Contains tests a touch against position and sizeDelta; with the canvas centre at
        // (540, 960), a touch at (100, 200) is 440 and 760 away, inside the half-size of 540 by
        // 960, so it lands on Touchpad.
        Size(touchpad, 1080f, 1920f);
        TouchpadLogic touchpadLogic = Add<TouchpadLogic>(touchpad, "touchpadController", Add<TouchpadController>(touchpad, "touchpadRT", touchpad.transform));

        // The canvas centre is at 960, so the ball's -760 puts it at screen y 200 and the count's
        // -880 at y 80, both at x 540.
        Image ball = Picture("Ball", canvas, 0f, -760f);
        Text count = Label("BallCount", canvas, 0f, -880f);
        // The pulse curve goes 1, then 1.2 at 0.5, then back to 1 at 1.
        BallManager ballManager = Add<BallManager>(canvas, "ballObj", ball.gameObject, "ballRT", ball.transform, "countObj", count.gameObject, "countText", count,
            "canvasRT", canvas.transform, "pulseCurve", new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.5f, 1.2f), new Keyframe(1f, 1f)));

        GameObject debug = Label("Debug", canvas).gameObject;
        debug.SetActive(false);
        // HuntScript is added last, once every part it is handed exists; Effects() builds a fresh
        // Effects root for this scene.
        Add<HuntScript>(canvas, "huntThemelizer", themelizer, "creatureEnvironment", environment, "touchpadLogic", touchpadLogic,
            "ballManager", ballManager, "effectManager", Effects(), "webCamObj", webCam, "debugObj", debug);
    }

    private static void BuildHunt3d()
    {
        GameObject canvas = Canvas();
        GameObject webCam = Obj("WebCam", canvas);
        Add<RawImage>(webCam);

        // Prefabs(null) makes an inactive root, so the Dinosaur and RadarPoint templates handed to
        // CreateDinosaurs stay hidden.
        GameObject prefabs = Prefabs(null);
        GameObject dinosaur = Obj("Dinosaur", prefabs);
        // Host.Hit finds a creature by this Enemy tag.
        dinosaur.tag = "Enemy";
        Add<SpriteRenderer>(dinosaur);
        GameObject radarPoint = Obj("RadarPoint", prefabs);
        Add<ChangeRadarFraim>(radarPoint, "frameRT", radarPoint.transform);
        Add<RadarSearchRotation>(radarPoint);
        GameObject spawner = Obj("Dinosaurs");
        // The clip is set on the returned AudioSource rather than through Set's field pairs.
        Add<AudioSource>(spawner).clip = new AudioClip("radar");
        CreateDinosaurs createDinosaurs = Add<CreateDinosaurs>(spawner, "radarPrefab", radarPoint, "dinosourPrefab", dinosaur);

        GameObject ball = Obj("Ball");
        Add<Rigidbody>(ball);
        Add<AudioSource>(ball);
        // Host.Hit sends OnCollisionEnter to this ball's object, where EasyThrowing sits beside
        // its Rigidbody and AudioSource.
        EasyThrowing throwing = Add<EasyThrowing>(ball, "parent_throw", Obj("Throw"), "ball", ball, "throwSpeed", 10f, "clips", new[] { new AudioClip("hit") });

        View view = Add<View>(canvas, "ETScript", throwing, "createDenScript", createDinosaurs, "infoText", Label("Info", canvas, 0f, 800f),
            "ballText", Label("Balls", canvas, 0f, -880f));
        Presenter presenter = Add<Presenter>(Obj("Presenter"), "viewScript", view, "effectManager", Effects(), "minOffStageTime", 2f, "maxOffStageTime", 4f,
            "minOnStageTime", 8f, "maxOnStageTime", 12f, "webCamObj", webCam);
        // View and Presenter refer to each other, so View is made without its presenter and Set
        // fills presenterScript once the Presenter exists.
        Set(view, "presenterScript", presenter);

        GameObject player = Obj("Player");
        Add<AudioSource>(player);
        // SpawnArea is a root object at (2, 0.5, -11), passed as GyroscopeControl's enemy.
        Add<GyroscopeControl>(player, "enemy", Obj("SpawnArea", null, 2f, 0.5f, -11f), "clips", new[] { new AudioClip("search") });
    }

    private static void BuildInfo()
    {
        GameObject canvas = Canvas();
        GameObject hud = Obj("HUD", canvas);
        // Photo and MakePhoto hang from HUD, which InfoScript gets as hudObj, while Name,
        // Description and Creature sit on the canvas.
        InfoThemelizer themelizer = Add<InfoThemelizer>(canvas, "background", Picture("Background", canvas), "photo", Label("Photo", hud),
            "make_photo", Label("MakePhoto", hud), "nameText", Label("Name", canvas), "descriptionText", Label("Description", canvas),
            "creatureImage", Picture("Creature", canvas));
        Add<InfoScript>(canvas, "infoThemelizer", themelizer, "photoCamManager", Add<PhotoCamManager>(canvas), "nativeShare", Add<NativeShare>(canvas), "hudObj", hud);
    }

    private static void BuildInfoCollection()
    {
        GameObject canvas = Canvas();
        GameObject hud = Obj("HUD", canvas);
        // Info's layout without the photo labels, so this HUD stays empty.
        InfoCollectionThemelizer themelizer = Add<InfoCollectionThemelizer>(canvas, "background", Picture("Background", canvas),
            "nameText", Label("Name", canvas), "descriptionText", Label("Description", canvas), "creatureImage", Picture("Creature", canvas));
        Add<InfoCollectionScript>(canvas, "infoCollectionThemelizer", themelizer, "photoCamManager", Add<PhotoCamManager>(canvas),
            "nativeShare", Add<NativeShare>(canvas), "hudObj", hud);
    }

    private static void BuildThemeChecker()
    {
        GameObject canvas = Canvas();
        GameObject list = Obj("List", canvas);
        GameObject button = Obj("ThemeButton", list);
        // ThemeButton is an inactive template under List with a Button and a Label child.
        button.SetActive(false);
        Add<Button>(button);
        Label("Label", button);
        Add<ThemeCheckerScript>(canvas, "originButton", button, "parentRT", list.transform);
    }

    private static void BuildTargetChecker()
    {
        GameObject canvas = Canvas();
        TargetCheckerThemelizer themelizer = Add<TargetCheckerThemelizer>(canvas, "nameText", Label("Name", canvas), "descriptionText", Label("Description", canvas),
            "creatureImage", Picture("Creature", canvas));
        Add<TargetCheckerScript>(canvas, "infoText", Label("Index", canvas), "targetCheckerThemelizer", themelizer);
    }

    /// <summary>The catch effect: an effects camera, switched on while one effect prefab plays.</summary>
    private static EffectManager Effects()
    {
        GameObject effects = Obj("Effects");
        GameObject effectCamera = Obj("EffectCamera", effects);
        effectCamera.SetActive(false);
        // Sparkles, the only AllEffect entry, sits under an inactive Prefabs child of Effects, and
        // EffectCamera starts switched off.
        CatchEttectsControl control = Add<CatchEttectsControl>(effects, "cameraObj", effectCamera, "AllEffect", new[] { Obj("Sparkles", Prefabs(effects)) });
        return Add<EffectManager>(effects, "catchEttectsControl", control, "effectTotalTime", 2f);
    }

    private static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f)
    {
        GameObject gameObject = new GameObject(name);
        // SetParent with false keeps the local values, so x, y, z are relative to the parent, and
        // a null parent leaves the object at the root.
        gameObject.transform.SetParent(parent?.transform, false);
        gameObject.transform.localPosition = new Vector3(x, y, z);
        return gameObject;
    }

    private static GameObject Canvas()
    {
        // Screen.width and height come from Host.Start, so the canvas centre is (540, 960) and
        // each scene builds its own canvas.
        GameObject canvas = Obj("Canvas", null, Screen.width / 2f, Screen.height / 2f);
        Size(canvas, Screen.width, Screen.height);
        return canvas;
    }

    /// <summary>An inactive holder: the prefabs under it are copied, never shown.</summary>
    private static GameObject Prefabs(GameObject parent)
    {
        GameObject prefabs = Obj("Prefabs", parent);
        // Deactivating the holder hides all children under it without changing their own active
        // flags.
        prefabs.SetActive(false);
        return prefabs;
    }

    private static GameObject PopUp(GameObject parent, string name, string message)
    {
        GameObject popUp = Obj(name, parent);
        // PopUpManager.Show calls Init on this PopUpWindow, so every popup template needs one.
        Add<PopUpWindow>(popUp);
        Label("Message", popUp).text = message;
        return popUp;
    }

    private static Text Label(string name, GameObject parent, float x = 0f, float y = 0f)
    {
        // Label and Picture return the component, not the object, so callers take .gameObject
        // where a field wants the object.
        return Add<Text>(Obj(name, parent, x, y));
    }

    private static Image Picture(string name, GameObject parent, float x = 0f, float y = 0f)
    {
        return Add<Image>(Obj(name, parent, x, y));
    }

    private static void Size(GameObject gameObject, float width, float height)
    {
        ((RectTransform)gameObject.transform).sizeDelta = new Vector2(width, height);
    }

    private static T Add<T>(GameObject gameObject, params object[] fields) where T : Component, new()
    {
        // Pairs are written after AddComponent returns, over any value already there.
        T component = gameObject.AddComponent<T>();
        Set(component, fields);
        return component;
    }

    /// <summary>Sets Inspector values: pairs of field name and value.</summary>
    private static void Set(object target, params object[] fields)
    {
        // Pairs run name then value: ("hunt", label, "frames", label2) sets two fields; an odd
        // count or an unknown name throws, and NonPublic reaches private SerializeField fields
        // such as itemTemplate.
        for (int i = 0; i < fields.Length; i += 2)
            target.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, fields[i + 1]);
    }
}
