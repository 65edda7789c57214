// The start: does the engine's part for level 2 (excavator digging). It makes the objects that the
// level's scene would hold, wires them, runs the loop and plays the player: the bucket curled back
// into pick mode, a stay in a sand heap, a stay in the Thrower and the bucket curled past 60, twice.
using System;
using UnityEngine;
using UnityEngine.UI;

Preferences.Instance.Level = 2;

GameObject Make(string name, Transform parent = null)
{
    var g = new GameObject(name);
    g.transform.parent = parent;
    return g;
}

var mission = Make("MissionAI").AddComponent<MissionAI>();
mission.levelStory = "Dig the sand heaps and throw the sand into the Thrower";
mission.taskToDo = 2;
mission.missionPanel = Make("MissionPanel");
mission.panelChild = Make("PanelChild", mission.missionPanel.transform);
mission.txtStory = Make("Story", mission.panelChild.transform).AddComponent<Text>();
mission.driveControls = Make("DriveControls");

var progress = Make("ProgressBar").AddComponent<ProgressBar>();
progress.progressBar = Make("Bar");
progress.progressCount = Make("Count", progress.progressBar.transform).AddComponent<Text>();
progress.fillImage = Make("Fill", progress.progressBar.transform).AddComponent<Image>();

var manager = Make("GameManager").AddComponent<GameManager>();
manager.blinkingScreen = Make("Blinking");
manager.levelCompletePanel = Make("LevelComplete");
manager.gameOverPanel = Make("GameOver");
foreach (var panel in new[] { manager.blinkingScreen, manager.levelCompletePanel, manager.gameOverPanel })
    panel.SetActive(false);

var excavatorObject = Make("Excavator");
excavatorObject.AddComponent<RCC_CarControllerV3>();
var excavator = excavatorObject.AddComponent<ExcavatorControl>();
excavator.body = Make("Body", excavatorObject.transform).transform;
excavator.lBow = Make("Boom", excavator.body).transform;
excavator.arm = Make("Arm", excavator.lBow).transform;
excavator.hand = Make("Bucket", excavator.arm).transform;
(excavator.minBody, excavator.maxBody, excavator.minLBow, excavator.maxLBow) = (-90, 90, -20, 40);
(excavator.minArm, excavator.maxArm, excavator.minHand, excavator.maxHand) = (-30, 60, -40, 100);
excavator.chainRigh = Make("TrackRight", excavatorObject.transform).AddComponent<MeshRenderer>();
excavator.chainLeft = Make("TrackLeft", excavatorObject.transform).AddComponent<MeshRenderer>();
excavator.operatingControls = Make("ExcavatorControls");
excavator.sandInhand = Make("SandInBucket", excavator.hand);
excavator.sandInhand.SetActive(false);
excavator.pickObjectsParent = Make("PickPoint", excavator.hand);
excavator.sandParticles = Make("SandParticles");
mission.player = excavatorObject;
mission.driver = Make("Driver", excavatorObject.transform);
mission.playerPosition = Make("PlayerPosition").transform;

Collider Heap(string name)
{
    var heap = Make(name);
    heap.tag = "PickAble";
    return heap.AddComponent<BoxCollider>();
}
var heaps = new[] { Heap("SandHeap1"), Heap("SandHeap2") };
var thrower = Make("Thrower").AddComponent<BoxCollider>();

Engine.Run(1);
Console.WriteLine("Briefing: " + mission.txtStory.text);
mission.HideBriefening();

foreach (var heap in heaps)
{
    excavator.StateHand = -1;
    Engine.Run(1);
    excavator.StateHand = 0;
    excavatorObject.SendMessage("OnTriggerStay", heap);
    excavatorObject.SendMessage("OnTriggerStay", thrower);
    excavator.StateHand = 1;
    Engine.Run(1.5f);
    excavator.StateHand = 0;
    Engine.Run(2.5f);
    Console.WriteLine("Progress: " + progress.progressCount.text);
}
Engine.Run(2.5f);
Console.WriteLine("Level complete panel shown: " + manager.levelCompletePanel.activeSelf);
