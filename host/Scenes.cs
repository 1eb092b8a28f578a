using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes that the engine's editor would hold, built in code: the boot scene (build index 0)
/// and the levels level1 to level15, all of one layout. Art is blank.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The car's mapMask is 1 &lt;&lt; 8 = 256, which matches the layer that Level puts the ground
    /// on.
    /// </summary>
    public const int MapLayer = 8;

    public static void Register()
    {
        Engine.RegisterScene("boot", 0, Boot);
        for (int i = 1; i <= 15; i++) {
            // Every level uses the same builder; only the build index differs.
            Engine.RegisterScene("level" + i, i, Level);
        }
    }

    static GameObject Child(GameObject parent, string name, Vector3 position = default)
    {
        var go = new GameObject(name);
        // Passing false keeps the given position as the local position. With a null parent the
        // object stays at the root, so that position is then also its world position.
        go.transform.SetParent(parent?.transform, false);
        go.transform.localPosition = position;
        return go;
    }

    static GameObject UI(GameObject parent, string name)
    {
        GameObject go = Child(parent, name);
        go.AddComponent<RectTransform>();
        return go;
    }

    /// <summary>
    /// The object gets its RectTransform before T is added, as a UI component expects.
    /// </summary>
    static T UI<T>(GameObject parent, string name) where T : Component, new() => UI(parent, name).AddComponent<T>();

    static Text Label(GameObject parent, string name, string text = "")
    {
        Text t = UI<Text>(parent, name);
        t.text = text;
        return t;
    }

    static Button Button(GameObject parent, string name)
    {
        Button b = UI<Button>(parent, name);
        // The child label is named "Text" and shows the button's own name, so Host.Screen lists
        // the button by name alone.
        Label(b.gameObject, "Text", name);
        return b;
    }

    /// <summary>
    /// Each call makes count separate sprite objects, all named "blank"; screens that pick a sprite
    /// by index get one for every slot.
    /// </summary>
    static Sprite[] Blank(int count) => Enumerable.Range(0, count).Select(i => new Sprite { name = "blank" }).ToArray();

    static GameObject Prefab(GameObject go)
    {
        Engine.MakePrefab(go);
        return go;
    }

    static void Boot()
    {
        var app = new GameObject("App");
        App game = app.AddComponent<App>();
        game.res = app.AddComponent<ResMgr>();
        GameObject canvas = UI(app, "Canvas");
        // The canvas is centred on the camera's width and height, so UI child positions count from
        // the middle of the screen.
        canvas.transform.position = new Vector3(Camera.Width / 2, Camera.Height / 2, 0);
        UIMgr ui = game.ui = canvas.AddComponent<UIMgr>();

        ui.uiGameStart = UI<UIGameStart>(canvas, "UIGameStart");
        ui.uiGameStart.buttonPlay = Button(ui.uiGameStart.gameObject, "Play");
        ui.uiGameStart.textRanking = Label(ui.uiGameStart.gameObject, "Ranking");
        ui.uiGameStart.imageMedal = UI<Image>(ui.uiGameStart.gameObject, "Medal");
        ui.uiGameStart.spMedals = Blank(5);

        // The same UIGame is stored in both UIMgr and UIGameStart, so the start screen opens the
        // very screen that UIMgr holds.
        ui.uiGame = ui.uiGameStart.uiGame = UI<UIGame>(canvas, "UIGame");
        ui.uiGame.textKill = Label(ui.uiGame.gameObject, "Kill");
        ui.uiGame.buttonSkip = Button(ui.uiGame.gameObject, "Skip");
        // Skip stays hidden inside UIGame until game code shows it.
        ui.uiGame.buttonSkip.gameObject.SetActive(false);

        ui.uiGameEnd = UI<UIGameEnd>(canvas, "UIGameEnd");
        GameObject end = ui.uiGameEnd.gameObject;
        (ui.uiGameEnd.buttonContinue, ui.uiGameEnd.buttonRevive, ui.uiGameEnd.buttonPause) = (Button(end, "Continue"), Button(end, "Revive"), Button(end, "Pause"));
        (ui.uiGameEnd.textRank, ui.uiGameEnd.textKill, ui.uiGameEnd.textKillBy) = (Label(end, "Rank"), Label(end, "Kill"), Label(end, "KillBy"));
        ui.uiUnits = UI(canvas, "UIUnits");
        // All three screens begin inactive, so their behaviours get no Awake here; the screen
        // shows only what game code switches on.
        foreach (MonoBehaviour screen in new MonoBehaviour[] { ui.uiGameStart, ui.uiGame, ui.uiGameEnd }) {
            screen.gameObject.SetActive(false);
        }

        // Effects are bare objects with no components; they exist only to be copied.
        game.res.fxSplash = Prefab(new GameObject("FxSplash"));
        game.res.fxHit = Prefab(new GameObject("FxHit"));
        game.res.fxAcc = Prefab(new GameObject("FxAcc"));
        game.res.unit = Car();
        game.res.uiUnit = ui.prefabUIUnit = NameTag();
        game.res.playerCam = PlayerCam();

        var sdk = new GameObject("SDKNet");
        // An empty level name is set before any game code reads it.
        sdk.AddComponent<SDKNet>().levelName = "";
        // Both children are inactive, so their behaviours wait for activation before they receive
        // any messages.
        Child(sdk, "GameAD").AddComponent<GameAD>().gameObject.SetActive(false);
        Child(sdk, "GameAN").AddComponent<GameAN>().gameObject.SetActive(false);
    }

    /// <summary>The car: physics, looks, and its five controllers switched off until Game.Play.</summary>
    static Unit Car()
    {
        var car = new GameObject("Car");
        Rigidbody body = car.AddComponent<Rigidbody>();
        // The box is lifted 0.5 so the car rests on its bottom face at the transform's height.
        car.AddComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
        Animator animator = car.AddComponent<Animator>();
        MeshRenderer look = car.AddComponent<MeshRenderer>();
        Unit unit = car.AddComponent<Unit>();
        (unit.myRigibody, unit.myTransform, unit.myAnimator, unit.mRender, unit.mapMask) = (body, car.transform, animator, look, 1 << MapLayer);
        car.AddComponent<CarMovement>().enabled = false;
        car.AddComponent<CarCollision>().enabled = false;
        car.AddComponent<NavAgent>().enabled = false;
        car.AddComponent<CarAIControl>().enabled = false;
        car.AddComponent<PlayerControl>().enabled = false;
        // Prefab runs after all five controllers are added, so every copy of the car has them
        // disabled.
        Prefab(car);
        return unit;
    }

    static UIUnit NameTag()
    {
        // A null parent makes the tag a root object, so it belongs to no canvas until a copy is
        // placed under one.
        UIUnit tag = UI<UIUnit>(null, "UIUnit");
        tag.imageFlag = UI<Image>(tag.gameObject, "Flag");
        tag.textName = Label(tag.gameObject, "Name");
        tag.spFlags = Blank(4);
        Prefab(tag.gameObject);
        return tag;
    }

    /// <summary>The player's camera, tagged MainCamera, looking down at the car from behind.</summary>
    static PlayerCamera PlayerCam()
    {
        // A 45 degree pitch about x tilts the view downward.
        var go = new GameObject("PlayerCamera") { tag = "MainCamera" };
        go.transform.rotation = Quaternion.Euler(45, 0, 0);
        go.AddComponent<Camera>();
        Prefab(go);
        // The component is added after Prefab, but it still lands on the prefab object, because
        // Prefab only moves that object out of the scenes.
        return go.AddComponent<PlayerCamera>();
    }

    /// <summary>
    /// Each point is a child named after its group plus its index at height 0. For example,
    /// "aiSpawnPoints" gets aiSpawnPoints0 to aiSpawnPoints3.
    /// </summary>
    static Transform Points(GameObject parent, string name, params (float x, float z)[] points)
    {
        GameObject group = Child(parent, name);
        for (int i = 0; i < points.Length; i++) {
            Child(group, name + i, new Vector3(points[i].x, 0, points[i].z));
        }
        return group.transform;
    }

    /// <summary>A flat 20 by 20 ground on its own layer, top at y = 0, over water that knocks cars out.</summary>
    static void Level()
    {
        var ground = new GameObject("Ground") { layer = MapLayer };
        BoxCollider floor = ground.AddComponent<BoxCollider>();
        (floor.center, floor.size) = (new Vector3(0, -0.5f, 0), new Vector3(20, 1, 20));

        var water = new GameObject("Water");
        BoxCollider sea = water.AddComponent<BoxCollider>();
        (sea.isTrigger, sea.center, sea.size) = (true, new Vector3(0, -27, 0), new Vector3(200, 50, 200));

        var level = new GameObject("Level");
        LevelData data = level.AddComponent<LevelData>();
        data.navMap = Child(level, "navMap").transform;
        // The four corners sit at plus or minus 6, with a fifth point at the centre.
        data.navPoints = Points(level, "navPoints", (-6, -6), (6, -6), (-6, 6), (6, 6), (0, 0));
        // The player spawns 3 units toward negative z, and the revive point is left at the origin.
        data.playerSpawnPoint = Child(level, "playerSpawnPoint", new Vector3(0, 0, -3)).transform;
        data.playerRevivePoint = Child(level, "playerRevivePoint").transform;
        // Four AI spawns, two at z 5 and two at z -6, keep clear of the player spawn at z -3.
        data.aiSpawnPoints = Points(level, "aiSpawnPoints", (-5, 5), (5, 5), (-5, -6), (5, -6));
        data.goWater = water;
    }
}
