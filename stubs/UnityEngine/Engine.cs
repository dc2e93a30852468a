// Plain stand-in for the Unity engine, written from the scripts' calls: game objects, components,
// the player loop, scene loading, input, screen and application. It draws nothing; the host
// (example/) builds the scenes and feeds the input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        internal readonly List<Component> components = new List<Component>();

        // Joins the scene being loaded; a Transform type among the components (RectTransform for UI
        // objects) becomes the object's transform.
        public GameObject(string name, params Type[] componentTypes)
        {
            this.name = name;
            Type transformType = Array.Find(componentTypes, t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            transform = (Transform) Attach(transformType);
            foreach (Type type in componentTypes)
                if (type != transformType) Attach(type);
            SceneManager.objects.Add(this);
        }

        private Component Attach(Type type)
        {
            Component component = (Component) Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public void SendMessage(string methodName, object value = null)
        {
            // A component without the method is skipped silently, unlike Unity, whose default
            // options log an error when nothing receives the message.
            foreach (Component component in components.ToArray()) PlayerLoop.Call(component, methodName, value);
        }

        public static GameObject Find(string name) { return SceneManager.objects.Find(o => o.name == name); }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        internal bool awoken, started;

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class MonoBehaviour : Component { }

    // Positions are world positions; the parent only orders the hierarchy.
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            // Setting a parent leaves the transform in its old parent's children, and null throws
            // here, unlike Unity, where null moves the object to the scene root.
            set { parentTransform = value; value.children.Add(this); }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform Find(string name) { return children.Find(c => c.gameObject.name == name); }
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMax, offsetMin, sizeDelta;
    }

    // Each frame: Awake and Start once for new behaviours, FixedUpdate, the physics step, Update,
    // LateUpdate, then a pending scene load, whose behaviours get Awake and Start at once.
    public static class PlayerLoop
    {
        public static void Frame()
        {
            List<Component> all = WakeNewComponents();
            foreach (Component c in all) Call(c, "FixedUpdate");
            List<Collider2D> colliders = all.OfType<Collider2D>().ToList();
            foreach (Rigidbody2D body in all.OfType<Rigidbody2D>()) body.Step(colliders);
            foreach (Component c in all) Call(c, "Update");
            foreach (Component c in all) Call(c, "LateUpdate");
            if (SceneManager.ApplyPendingLoad()) WakeNewComponents();
        }

        private static List<Component> WakeNewComponents()
        {
            List<Component> all = SceneManager.objects.SelectMany(o => o.components).ToList();
            foreach (Component c in all) if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            foreach (Component c in all) if (!c.started) { c.started = true; Call(c, "Start"); }
            return all;
        }

        public static void Run(float seconds)
        {
            int frames = (int) Math.Round(seconds / Time.deltaTime);
            for (int i = 0; i < frames && !Application.quitRequested; i++) Frame();
        }

        internal static void Call(Component component, string methodName, object value = null)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 0.02 seconds every frame, so PlayerLoop.Run(1) runs 50 frames; in Unity
        /// deltaTime follows the real time of each frame.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
    }

    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    // Set by the host: the finger (mouse button 0) and the device's orientation.
    public static class Input
    {
        public static bool mouseButtonHeld;
        public static Vector3 mousePosition;
        public static DeviceOrientation deviceOrientation = DeviceOrientation.Portrait;

        /// <summary>
        /// Buttons other than 0 always read as not held in this stub.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseButtonHeld; }
    }

    public struct Resolution
    {
        public int width, height;
    }

    // A 720 x 1280 phone; AutoRotation reads as the device's orientation.
    public static class Screen
    {
        private static ScreenOrientation requested = ScreenOrientation.Portrait;

        public static ScreenOrientation orientation
        {
            get
            {
                if (requested != ScreenOrientation.AutoRotation) return requested;
                return Input.deviceOrientation == DeviceOrientation.Unknown ? ScreenOrientation.Portrait : (ScreenOrientation) Input.deviceOrientation;
            }
            set { requested = value; }
        }

        private static bool portrait { get { return orientation == ScreenOrientation.Portrait || orientation == ScreenOrientation.PortraitUpsideDown; } }
        public static int width { get { return portrait ? 720 : 1280; } }
        public static int height { get { return portrait ? 1280 : 720; } }
        /// <summary>
        /// Stays 720 x 1280 whatever the orientation, while width and height swap with it.
        /// </summary>
        public static Resolution currentResolution { get { return new Resolution { width = 720, height = 1280 }; } }
    }

    public static class Application
    {
        private static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "quiz-trento");

        // A per-user folder, created when read; a host or a test may point it elsewhere.
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            set { dataPath = value; }
        }

        public static bool quitRequested { get; private set; }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            quitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    // A load takes effect at the end of the frame: the scene's objects are dropped and the host's
    // builder makes the named scene.
    public static class SceneManager
    {
        public static Action<string> sceneBuilder;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static string activeScene = string.Empty;
        private static string pendingScene;

        public static Scene GetActiveScene() { return new Scene { name = activeScene }; }

        public static void LoadScene(string sceneName) { pendingScene = sceneName; }

        internal static bool ApplyPendingLoad()
        {
            if (pendingScene == null) return false;
            objects.Clear();
            activeScene = pendingScene;
            pendingScene = null;
            sceneBuilder(activeScene);
            return true;
        }
    }
}
