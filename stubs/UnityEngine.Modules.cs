// Stand-in for Unity's UI, events, scene management and event system modules (UnityEngine.UI,
// UnityEngine.Events, UnityEngine.SceneManagement, UnityEngine.EventSystems), and for the editor's
// UnityEventTools with which a scene wires a void method to an event that carries an argument.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal List<Delegate> calls = new List<Delegate>();

        /// <summary>A copy whose listeners on objects of a copied tree point at their copies.</summary>
        internal UnityEventBase Copy(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.calls = calls.ConvertAll(d => d.Target is Object o && map.TryGetValue(o, out var m) ? Delegate.CreateDelegate(d.GetType(), m, d.Method) : d);
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray()) call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0)
        {
            foreach (var call in calls.ToArray())
                if (call is UnityAction<T0> action) action(arg0); else ((UnityAction)call)();
        }
    }
}

namespace UnityEditor.Events
{
    public static class UnityEventTools
    {
        public static void AddVoidPersistentListener(UnityEngine.Events.UnityEventBase unityEvent, UnityEngine.Events.UnityAction call) => unityEvent.calls.Add(call);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class AspectRatioFitter : Behaviour
    {
        public enum AspectMode { WidthControlsHeight }
        public AspectMode aspectMode;
        float ratio;

        /// <summary>Width over height; the height follows the width.</summary>
        public float aspectRatio
        {
            get => ratio;
            set
            {
                ratio = value;
                var rt = (RectTransform)transform;
                rt.sizeDelta = new Vector2(rt.sizeDelta.x, rt.sizeDelta.x / value);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>What builds each scene's objects, registered by the host.</summary>
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static bool building;
        static string active;

        public static Scene GetActiveScene() => new Scene { name = active };

        /// <summary>
        /// Drops the current scene's objects but those kept by DontDestroyOnLoad, builds the named
        /// scene, then wakes it once its objects and fields are in place.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            foreach (var g in GameObject.all.ToArray())
                if (g.transform.parent == null && !g.kept) Object.Destroy(g);
            active = sceneName;
            building = true;
            try
            {
                builders[sceneName]();
            }
            finally
            {
                building = false;
            }
            foreach (var g in GameObject.all.ToArray()) if (g.transform.parent == null) g.Wake();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public static EventSystem current;
        /// <summary>False: the stand-in has no UI raycaster.</summary>
        public bool IsPointerOverGameObject() => false;
    }
}
