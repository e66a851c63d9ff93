// Stand-in for the Unity engine, just what the scripts call. It draws nothing and has no player
// loop: the host makes the objects, sets what a scene file would set and sends the messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public class Object
    {
        internal static readonly HashSet<Object> kept = new HashSet<Object>();
        public virtual string name { get; set; }
        public static void DontDestroyOnLoad(Object target) => kept.Add(target);
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public string tag;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        /// <summary>
        /// SetActive only sets the flag; unlike Unity, it sends no OnEnable or OnDisable, so the
        /// host sends those itself.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        /// <summary>
        /// Unlike Unity, AddComponent runs no Awake or OnEnable; the host sends them.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() { T c = new T { gameObject = this }; components.Add(c); return c; }

        public void SendMessage(string methodName)
        {
            // A component with no method of that name is skipped silently, where Unity by default
            // logs an error when nothing receives the message.
            foreach (Component c in components.ToArray())
                c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
        }

        public static GameObject Find(string name) => all.Find(g => g.activeSelf && g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => all.Find(g => g.activeSelf && g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => Walk(transform).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
        static IEnumerable<Transform> Walk(Transform t) => t.children.SelectMany(Walk).Prepend(t);
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour { public static void print(object message) => Console.WriteLine(message); }

    // Positions only, so the matrices are translations.
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Transform parent;
        public Vector3 position;
        public Matrix4x4 localToWorldMatrix => new Matrix4x4 { translation = position };
        public Matrix4x4 worldToLocalMatrix => new Matrix4x4 { translation = new Vector3() - position };
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            (parent = p)?.children.Add(this);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    public struct Matrix4x4
    {
        public Vector3 translation;
        public Vector3 MultiplyPoint(Vector3 point) => point + translation;
    }

    /// <summary>
    /// Fixed at one sixtieth of a second, unlike Unity, where it is the measured time of the last
    /// frame.
    /// </summary>
    public static class Time { public static float deltaTime = 1f / 60; }
    public class Material : Object { }
    public static class RenderSettings { public static Material skybox; }

    public class Renderer : Behaviour
    {
        public Material sharedMaterial;
        public Material material { get => sharedMaterial; set => sharedMaterial = value; }
    }

    public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; public Transform[] bones; }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public BoneWeight[] boneWeights;
        public Matrix4x4[] bindposes;
        public int subMeshCount = 1;
        public int vertexCount => vertices.Length;

        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            vertices = combine.SelectMany(c => c.mesh.vertices.Select(v => useMatrices ? c.transform.MultiplyPoint(v) : v)).ToArray();
            subMeshCount = mergeSubMeshes ? 1 : combine.Sum(c => c.mesh.subMeshCount);
        }

        public void RecalculateBounds() { }
    }

    public struct CombineInstance { public Mesh mesh; public Matrix4x4 transform; }
    public struct BoneWeight { public int boneIndex0, boneIndex1, boneIndex2, boneIndex3; }
    public struct AnimatorStateInfo { }
    public class Animator : Behaviour { public bool applyRootMotion; }

    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key) => (int)prefs.GetValueOrDefault(key, 0);
        public static string GetString(string key) => (string)prefs.GetValueOrDefault(key, "");
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        /// <summary>
        /// Save does nothing, unlike Unity, which writes the prefs to disk.
        /// </summary>
        public static void Save() { }
    }

    public static class Application
    {
        public static string persistentDataPath = Directory.CreateDirectory(
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game")).FullName;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text; }
    public class InputField : Behaviour { public string text; }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        static Scene active;
        public static Scene GetActiveScene() => active;

        // Drops every object whose root was not passed to DontDestroyOnLoad.
        public static void LoadScene(string sceneName)
        {
            // The load happens at once, while Unity's LoadScene finishes on the next frame.
            active.name = sceneName;
            GameObject.all.RemoveAll(g =>
            {
                Transform root = g.transform;
                while (root.parent != null) root = root.parent;
                return !Object.kept.Contains(root.gameObject);
            });
        }
    }
}
