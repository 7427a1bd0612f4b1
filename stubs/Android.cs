// Stand-in for Unity's Android bridge (a device, not rebuilt here): not Unity's code. The objects
// record the calls made on them, and starting an activity logs the intent's recorded calls.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;
        readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return this is T self ? self : default(T);
        }

        public void Call(string methodName, params object[] args)
        {
            calls.Add(methodName + "(" + string.Join(", ", args) + ")");
            if (methodName == "startActivity" && args[0] is AndroidJavaObject intent)
                Debug.Log(className + ".startActivity: " + intent.className + " " + string.Join(" ", intent.calls));
        }

        public override string ToString() { return className; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        // A string field gives its own name; an object field, an object of that name.
        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(string)) return (T)(object)fieldName;
            return (T)(object)new AndroidJavaObject(className + "." + fieldName);
        }
    }
}
