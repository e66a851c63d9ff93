// Plays the game from NAME and TRACK as the engine would. It builds what the scene files
// hold, sends the engine's messages and prints one line per step.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Loading Menu first names the active scene and, since the host can run more than once in one
// process, drops objects left by an earlier run unless their root was kept with DontDestroyOnLoad.
SceneManager.LoadScene("Menu");
GameObject manager = new GameObject("GameManager");
manager.AddComponent<DontDestroy>();
// args[0] is the player name and args[1] the track number; int.Parse throws on a track that is not
// a whole number.
manager.AddComponent<GameManager>().currentTrack = int.Parse(args[1]);
// There is no player loop, so each engine message is sent by hand; GameManager's Awake puts this
// object in the static Instance.
manager.SendMessage("Awake");
GameObject[] roads = Tracks();
// Start is sent right after AddComponent, so the roads' activeSelf printed below is what Start
// left.
new GameObject("TrackDeactivator").AddComponent<TrackDeactivator>().gameObject.SendMessage("Start");
Console.WriteLine($"Menu: roads on: {Names(roads.Where(r => r.activeSelf))}");

GameObject invalid = new GameObject("InvalidNameDialog");
invalid.SetActive(false);
InputField input = new GameObject("NameDialog").AddComponent<InputField>();
input.text = args[0];
Text shown = input.gameObject.AddComponent<Text>();
NameDialog dialog = Set(input.gameObject.AddComponent<NameDialog>(), ("playerInputField", input), ("playerName", shown), ("invalidNameDialog", invalid));
dialog.gameObject.SendMessage("Start");
// The name is submitted only if the dialog is still active after Start; the test expects it
// already closed once a name has been saved.
if (dialog.gameObject.activeSelf) dialog.SetPlayerName();
Console.WriteLine($"Name \"{input.text}\": dialog open {dialog.gameObject.activeSelf}, invalid-name dialog open {invalid.activeSelf}, shown \"{shown.text}\"");

GameObject videoButton = new GameObject("RewardedVideoButton");
videoButton.SetActive(false);
Text coins = new GameObject("TopBar").AddComponent<Text>();
TopBarFunctionality topBar = Set(coins.gameObject.AddComponent<TopBarFunctionality>(), ("coins", coins), ("rVideoBtn", videoButton));
// OnEnable goes before Start, the order the engine uses for an enabled object.
topBar.gameObject.SendMessage("OnEnable");
topBar.gameObject.SendMessage("Start");
topBar.Update();
Console.Write($"Coins {coins.text}, video button shown {videoButton.activeSelf}");
topBar.ShowRewardedVideo();
topBar.Update();
topBar.OpenStore();
Console.WriteLine($"; video watched: coins {coins.text}; store open {GDK_StoreManager.Instance.isOpen}");

// Leaving the menu disables its top bar.
topBar.gameObject.SendMessage("OnDisable");
new GameObject("ModeSelection").AddComponent<ModeSelectionBehavior>().ChangeScene("Race");
// The first frame always runs, since alpha is still 0 before any queued step has moved it and the
// loop would otherwise end at once; after that it runs until the fade is back at 0.
for (int frame = 1; frame == 1 || Fader.Instance.alpha > 0; frame++)
{
    Fader.Instance.gameObject.SendMessage("Update");
    // Prints every 15th frame and the last one, where alpha is 0.
    if (frame % 15 == 0 || Fader.Instance.alpha == 0)
        Console.WriteLine($"Frame {frame}: fade {Fader.Instance.alpha:F2}, scene {SceneManager.GetActiveScene().name}");
}
// Find looks only in GameObject.all, which LoadScene pruned, so a null here means the object's
// root was not kept.
Console.WriteLine($"Kept: GameManager {GameObject.Find("GameManager") != null}, TopBar {GameObject.Find("TopBar") != null}");

GameObject particles = new GameObject("Particles") { tag = "Particle" };
GameObject[] race = Tracks().Append(Child(particles, "Particle1")).Append(Child(particles, "Particle2")).ToArray();
// The roads and particle children start inactive, so the printout shows only what the activator
// turns on.
foreach (GameObject child in race) child.SetActive(false);
Set(new GameObject("TrackActivator").AddComponent<TrackActivator>(), ("skybox", new[] { new Material { name = "Skybox1" }, new Material { name = "Skybox2" } }))
    .gameObject.SendMessage("Awake");
// The null check covers a run where no skybox has been set, such as track 3 after the test clears
// it.
Console.WriteLine($"Track {args[1]}: skybox {RenderSettings.skybox?.name}, on: {Names(race.Where(c => c.activeSelf))}");

GameObject cam = new GameObject("Camera");
cam.AddComponent<CamTarget>().target = new GameObject("Target").transform;
cam.transform.position = new Vector3(-10, 0, 5);
// The test expects a tenth of the gap per frame: gap (10, 0, -5), step (1, 0, -0.5), giving (-9,
// 0, 4.5).
cam.SendMessage("Update");
Console.WriteLine($"Camera from (-10, 0, 5) to (0, 0, 0), one frame: {cam.transform.position}");

// Weapon slot 0 holds Sword and Hands, slot 1 Bow and Hands.
GameObject character = new GameObject("Character");
CharacterDemoController controller = Child(character, "Rig").AddComponent<CharacterDemoController>();
Renderer[] models = new[] { "Sword", "Bow", "Hands" }.Select(name => Child(character, name).AddComponent<Renderer>()).ToArray();
character.AddComponent<Outfitter>().weapons = new List<WeaponSlot>
    { new WeaponSlot { models = { models[0], models[2] } }, new WeaponSlot { models = { models[1], models[2] } } };
character.SendMessage("Start");
Console.Write($"Weapon 0: on: {Names(models.Where(m => m.enabled))}");
controller.WeaponState = 1;
character.SendMessage("Update");
Console.WriteLine($"; weapon 1: on: {Names(models.Where(m => m.enabled))}");

// Legs (Hip, Spine) and Torso (Spine, Head) share a material, Cloak (Head, Hip) has its own;
// each mesh has two vertices and stands one higher than the one before.
GameObject body = Child(character, "Body");
Transform[] bones = new[] { "Hip", "Spine", "Head" }.Select(name => Child(body, name).transform).ToArray();
Material skin = new Material();
for (int i = 0; i < 3; i++)
{
    SkinnedMeshRenderer source = Child(body, new[] { "Legs", "Torso", "Cloak" }[i]).AddComponent<SkinnedMeshRenderer>();
    source.transform.position = new Vector3(0, i, 0);
    source.sharedMaterial = i < 2 ? skin : new Material();
    // Mesh i takes bones i and i+1, wrapping round, so Legs has Hip and Spine, Torso Spine and
    // Head, Cloak Head and Hip.
    source.bones = new[] { bones[i], bones[(i + 1) % 3] };
    // boneIndex0 points into the mesh's own bones; once merged, Torso's 0 and 1 should become 1
    // and 2 in [Hip Spine Head], as the test expects.
    source.sharedMesh = new Mesh { vertices = new[] { new Vector3(0, 0, 0), new Vector3(0, 1, 0) },
        boneWeights = new[] { new BoneWeight { boneIndex0 = 0 }, new BoneWeight { boneIndex0 = 1 } } };
}
body.AddComponent<SkinnedMeshCombiner>().gameObject.SendMessage("Start");
// GetComponentsInChildren lists Body's own components before its children's, so skins[0] is a
// renderer on Body itself.
SkinnedMeshRenderer[] skins = body.transform.GetComponentsInChildren<SkinnedMeshRenderer>();
Console.WriteLine($"Merged: vertices {string.Join(" ", skins[0].sharedMesh.vertices)}, bones {Names(skins[0].bones)}, " +
    $"bone indices {string.Join(" ", skins[0].sharedMesh.boneWeights.Select(w => w.boneIndex0))}, " +
    $"material shared {skins[0].sharedMaterial == skin}, on: {Names(skins.Where(s => s.enabled))}");

Animator animator = character.AddComponent<Animator>();
animator.applyRootMotion = true;
new RootMotionOff().OnStateEnter(animator, new AnimatorStateInfo(), 0);
Console.Write($"Root motion on state enter: {animator.applyRootMotion}");
new RootMotionOff().OnStateExit(animator, new AnimatorStateInfo(), 0);
Console.WriteLine($", on exit: {animator.applyRootMotion}");

// Track1 and Track2: their children.
static GameObject[] Tracks() => new[] { Child(new GameObject("Track1"), "Road1"), Child(new GameObject("Track2"), "Road2") };

static GameObject Child(GameObject parent, string name)
{
    GameObject child = new GameObject(name);
    child.transform.SetParent(parent.transform);
    return child;
}

static string Names(IEnumerable<UnityEngine.Object> objects) => $"[{string.Join(" ", objects.Select(o => o.name))}]";

// Private serialized fields are set by reflection, as the engine sets them.
static T Set<T>(T component, params (string field, object value)[] fields)
{
    // A name that matches no instance field of T makes GetField return null, and SetValue then
    // throws.
    foreach (var (field, value) in fields)
        typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
    return component;
}
