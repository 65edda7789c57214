/*
 * Builds test levels: it makes objects, places and turns them, adds scripts with their unset
 * object fields filled in, and asserts on whether objects are shown. Start resets the engine,
 * stores the level number, builds the mission, progress bar, game manager and camera, and returns
 * them in a Level whose properties read their text, panels and anchor.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Makes a level's objects and wires them the way its scene would.</summary>
static class Scene
{
    public static GameObject Make(string name, Transform parent = null, string tag = "Untagged", bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        // A null parent leaves the object at the scene root.
        g.transform.parent = parent;
        // Hiding an object also hides its children, so one inactive parent hides a whole subtree.
        g.SetActive(active);
        return g;
    }

    public static Transform At(float x, float y, float z, float turn = 0)
    {
        var t = Make("Position").transform;
        // Turn is a yaw in degrees about the vertical axis; for example, turn 90 makes the
        // transform face +x.
        t.SetPositionAndTurn(x, y, z, turn);
        return t;
    }

    public static void SetPositionAndTurn(this Transform t, float x, float y, float z, float turn)
    {
        t.position = new Vector3(x, y, z);
        t.rotation = Quaternion.Euler(0, turn, 0);
    }

    public static GameObject Car(string name, bool control = false)
    {
        var car = Make(name);
        // With control left false, the car starts without control, and Controls reads this flag
        // back.
        car.AddComponent<RCC_CarControllerV3>().canControl = control;
        car.AddComponent<Rigidbody>();
        car.AddComponent<AudioSource>().enabled = false;
        Make("Driver", car.transform, active: false);
        return car;
    }

    /// <summary>Adds the script and fills each unset object field with a new, hidden object named after it.</summary>
    public static T Add<T>(this GameObject g) where T : MonoBehaviour, new()
    {
        var c = g.AddComponent<T>();
        // Only public fields that are still null are filled; for example, an unset GameObject
        // field named blinkingScreen gets a hidden object of that name, while fields of other
        // types stay null.
        foreach (var f in typeof(T).GetFields().Where(f => f.GetValue(c) == null))
            if (f.FieldType == typeof(GameObject))
                f.SetValue(c, Make(f.Name, active: false));
            else if (f.FieldType == typeof(Transform))
                f.SetValue(c, Make(f.Name).transform);
        return c;
    }

    public static void Shown(params GameObject[] objects) => Assert.All(objects, o => Assert.True(o.activeSelf, o.name));
    public static void Hidden(params GameObject[] objects) => Assert.All(objects, o => Assert.False(o.activeSelf, o.name));

    public static bool Controls(this GameObject car) => car.GetComponent<RCC_CarControllerV3>().canControl;

    public static Collider Trigger(string name, string tag = "Untagged") => Make(name, null, tag).AddComponent<BoxCollider>();

    /// <summary>Resets the engine and makes the level's frame: mission, progress bar, game manager, camera.</summary>
    public static Level Start(int level, int tasks = 1)
    {
        Engine.Reset();
        Preferences.Instance.Level = level;
        var l = new Level();
        l.Mission = Make("MissionAI").AddComponent<MissionAI>();
        l.Mission.taskToDo = tasks;
        l.Mission.levelStory = "Story " + level;
        // Only the panel starts hidden, so its active state alone decides whether the story text
        // is visible.
        l.Mission.missionPanel = Make("MissionPanel", active: false);
        l.Mission.panelChild = Make("PanelChild", l.Mission.missionPanel.transform);
        l.Mission.txtStory = Make("Story", l.Mission.panelChild.transform).AddComponent<Text>();
        // Add fills the bar's unset object fields, but its text and image are not objects, so they
        // are set by hand below.
        l.Progress = Make("ProgressBar").Add<ProgressBar>();
        l.Progress.progressCount = Make("Count").AddComponent<Text>();
        l.Progress.fillImage = Make("Fill").AddComponent<Image>();
        l.Manager = Make("GameManager").Add<GameManager>();
        l.Camera = Make("Camera").AddComponent<com.ootii.Cameras.CameraController>();
        return l;
    }
}

class Level
{
    public MissionAI Mission;
    public ProgressBar Progress;
    public GameManager Manager;
    public com.ootii.Cameras.CameraController Camera;
    public string Text => Progress.progressCount.text;
    public string Story => Mission.txtStory.text;
    /// <summary>
    /// Unless GameManager sets levelCompletePanel itself, Add makes it hidden, so Complete starts
    /// false.
    /// </summary>
    public bool Complete => Manager.levelCompletePanel.activeSelf;
    public GameObject Blink => Manager.blinkingScreen;
    public Transform Anchor => Camera.Anchor;
}
