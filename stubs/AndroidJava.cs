// Stand-in for Android's clipboard behind Unity's JNI bridge (AndroidJavaClass, AndroidJavaObject):
// calls go by reflection to a few plain classes named as the Java ones; the clip is really kept.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly object target;
        protected Type type;

        public AndroidJavaObject(object target)
        {
            this.target = target;
            type = target?.GetType();
        }

        /// <summary>Java names are matched without case, so toString finds ToString.</summary>
        protected object Invoke(string method, object[] args)
        {
            // This stub matches methods by name ignoring case and by argument count only, whereas
            // Unity's JNI bridge resolves Java methods by exact name and signature.
            var m = type.GetMethods().First(x => string.Equals(x.Name, method, StringComparison.OrdinalIgnoreCase) && x.GetParameters().Length == args.Length);
            return m.Invoke(target, args.Select(a => a is AndroidJavaObject o ? o.target : a).ToArray());
        }

        protected static T Wrap<T>(object value) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(value) : (T)value;

        public void Call(string methodName, params object[] args) => Invoke(methodName, args);
        public T Call<T>(string methodName, params object[] args) => Wrap<T>(Invoke(methodName, args));
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(null) => type = Type.GetType(className, true);
        public T GetStatic<T>(string fieldName) => Wrap<T>(type.GetField(fieldName).GetValue(null));
        public T CallStatic<T>(string methodName, params object[] args) => Wrap<T>(Invoke(methodName, args));
    }
}

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static android.app.Activity currentActivity = new android.app.Activity();
    }
}

namespace android.app
{
    public class Activity
    {
        readonly android.content.ClipboardManager clipboard = new android.content.ClipboardManager();
        public object getSystemService(string name) => name == android.content.Context.CLIPBOARD_SERVICE ? clipboard : null;
    }
}

namespace android.content
{
    public class Context
    {
        public static string CLIPBOARD_SERVICE = "clipboard";
    }

    public class ClipboardManager
    {
        ClipData clip;
        public void setPrimaryClip(ClipData clip) => this.clip = clip;
        public bool hasPrimaryClip() => clip != null;
        public ClipDescription getPrimaryClipDescription() => clip.description;
        public ClipData getPrimaryClip() => clip;
    }

    public class ClipDescription
    {
        public static string MIMETYPE_TEXT_PLAIN = "text/plain";
        public string mimeType;
        public bool hasMimeType(string mime) => mime == mimeType;
    }

    public class ClipData
    {
        public class Item
        {
            public string text;
            public string getText() => text;
        }

        public ClipDescription description;
        Item item;

        public static ClipData newPlainText(string label, string text) =>
            new ClipData { description = new ClipDescription { mimeType = ClipDescription.MIMETYPE_TEXT_PLAIN }, item = new Item { text = text } };

        /// <summary>
        /// This stub ignores the index and always gives its one item, unlike Android, which returns
        /// the item at that index.
        /// </summary>
        public Item getItemAt(int index) => item;
    }
}
