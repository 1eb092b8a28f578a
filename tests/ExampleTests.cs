using HedgehogTeam.EasyTouch;
using UnityEngine;
using Xunit;

public class ExampleTests
{
    /// <summary>
    /// Set by the On_SimpleTap handler. Tap clears it first, so null afterwards means the tap
    /// picked nothing.
    /// </summary>
    static GameObject picked;

    /// <summary>A camera at z = -10 looking along z, and EasyTouch; the screen's middle is (400, 300).</summary>
    static void TouchScene()
    {
        Run.Boot();
        Engine.Reset();
        var cam = new GameObject("Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 0, -10);
        new GameObject("EasyTouch").AddComponent<EasyTouch>();
        EasyTouch.On_SimpleTap += g => picked = g.pickedObject;
    }

    static GameObject Box(string name, float x, int layer = 0)
    {
        var go = new GameObject(name) { layer = layer };
        go.AddComponent<BoxCollider>();
        go.AddComponent<MeshRenderer>();
        go.transform.position = new Vector3(x, 0, 0);
        return go;
    }

    /// <summary>
    /// Holds finger 0 for one frame and lifts it in the next; the default height 300 is the
    /// screen's middle row.
    /// </summary>
    static void Tap(float x, float y = 300)
    {
        picked = null;
        Engine.TouchDown(0, x, y);
        Engine.Frame();
        Engine.TouchUp(0);
        Engine.Frame();
    }

    static Color ColorOf(GameObject go) => go.GetComponent<Renderer>().material.color;

    [Fact]
    public void AniTestKeysPlayTheCarAnimationsFromTheStart()
    {
        Run.Boot();
        var go = new GameObject("Car");
        go.AddComponent<AniTest>().ani = go.AddComponent<Animator>();
        // Three presses give the four plays expected below, so one key plays two states in turn.
        foreach (KeyCode key in new[] { KeyCode.A, KeyCode.B, KeyCode.C }) {
            Engine.PressKey(key);
            Engine.Frame();
        }
        Assert.Contains("Car plays perfectBump from its first frame\nCar plays perfectBump from its first frame\nCar plays bumpCar from its first frame\nCar plays VictoryCrown from its first frame", Run.Output);
    }

    [Fact]
    public void TappingACubeTurnsItRedAndThePreviousOneBlue()
    {
        TouchScene();
        new GameObject("Select").AddComponent<CubeSelect>();
        GameObject first = Box("Cube", 0), second = Box("Cube", 3), other = Box("Sphere", -3);
        Tap(400);
        // Moves the selection to the cube at x = 3, which turns red while the first cube takes the
        // blue shade asserted next.
        Tap(556);
        Assert.Equal((new Color(60 / 255f, 143 / 255f, 201 / 255f), Color.red), (ColorOf(first), ColorOf(second)));
        // Picking the sphere at x = -3 leaves the last selected cube red.
        Tap(244);
        Assert.Same(other, picked);
        Assert.Equal(Color.red, ColorOf(second));
    }

    [Fact]
    public void DoubleTapMeChangesColourOnlyOnADoubleTapOnItWhileEnabled()
    {
        TouchScene();
        GameObject me = Box("Me", 0), other = Box("Other", 3);
        DoubleTapMe script = me.AddComponent<DoubleTapMe>();
        Tap(400);
        // Half a second between these two taps is too long for them to count as a double tap; the
        // next pair lands on the other box.
        Run.Wait(0.5f);
        Tap(400);
        Tap(556);
        Tap(556);
        script.enabled = false;
        Tap(400);
        Tap(400);
        Assert.Equal(Color.white, ColorOf(me));
        script.enabled = true;
        Tap(400);
        Tap(400);
        Assert.NotEqual(Color.white, ColorOf(me));
    }

    [Fact]
    public void AnAddedCameraPicksWhatOnlyItSees()
    {
        TouchScene();
        GameObject far = Box("Far", 100);
        var cam2 = new GameObject("Camera2").AddComponent<Camera>();
        cam2.transform.position = new Vector3(100, 0, -10);
        MultiCameraUI ui = new GameObject("UI").AddComponent<MultiCameraUI>();
        ui.cam2 = cam2;
        // The second camera sits over x = 100, so once it is added its middle pixel looks straight
        // at the far box, which the main camera at x = 0 cannot see.
        ui.AddCamera2(true);
        Tap(400);
        Assert.Same(far, picked);
        ui.AddCamera2(false);
        Tap(400);
        Assert.Null(picked);
    }

    [Fact]
    public void LayerTogglesChangeOnlyTheirLayerAndPickingCanBeStoppedOrKept()
    {
        TouchScene();
        GameObject box = Box("Box", 0, 9);
        MultiLayerUI ui = new GameObject("UI").AddComponent<MultiLayerUI>();
        ui.Layer2(true);
        ui.Layer3(true);
        ui.Layer1(false);
        ui.Layer3(false);
        // Bit 0 and the box's layer 9 must remain set: 1 | 1 << 9 is 513.
        Assert.Equal(1 | 1 << 9, (int)EasyTouch.Get3DPickableLayer());
        ui.SetAutoUpdate(false);
        // With automatic updating off, finger 0 is held at x = 420 before the tap moves it to 435,
        // and the tap still picks the box.
        Engine.TouchDown(0, 420, 300);
        Engine.Frame();
        Tap(435);
        Assert.Same(box, picked);
        ui.SetAutoSelect(false);
        Tap(400);
        Assert.Null(picked);
    }

    [Fact]
    public void ATouchOnEmptySpaceSpawnsAMarkerThatFollowsItsFinger()
    {
        TouchScene();
        Box("Box", 0);
        var marker = new GameObject("Marker");
        marker.AddComponent<FingerTouch>();
        Engine.MakePrefab(marker);
        new GameObject("Touch").AddComponent<MutliFingersScreenTouch>().touchGameObject = marker;
        Tap(400);
        Engine.TouchDown(1, 100, 300);
        Engine.Frame();
        FingerTouch spawned = Object.FindObjectOfType<FingerTouch>();
        // The marker is placed 5 units in front of the camera; at that depth, screen (400, 300)
        // maps to (0, 0, -5), which the next assertion checks after the finger moves.
        Assert.Equal(-5, spawned.transform.position.z, 3);
        Engine.TouchDown(1, 400, 300);
        Engine.Frame();
        Assert.Equal(new Vector3(0, 0, -5), spawned.transform.position);
        Engine.TouchUp(1);
        Engine.Frame();
        Assert.True(spawned == null);
    }

    [Fact]
    public void LoadExampleLoadsARegisteredSceneOnly()
    {
        Run.Boot();
        var loader = new GameObject("Loader").AddComponent<LoadExamples>();
        loader.LoadExample("missing");
        Engine.Frame();
        Assert.Contains("Error: Scene 'missing' couldn't be loaded", Run.Output);
        Assert.Equal(1, Engine.activeScene);
        loader.LoadExample("level5");
        Engine.Frame();
        Assert.Equal(5, Engine.activeScene);
    }
}
