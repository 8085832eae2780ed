// Stand-in for the Unity engine's Android bridge: AndroidJavaClass/AndroidJavaObject only log the calls they get.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string target;
        internal AndroidJavaObject(string target) { this.target = target; }

        void Log(string method, object[] args)
        {
            string list = args == null ? "" : "(" + string.Join(", ", args.Select(a => a is string s ? "\"" + s + "\"" : a == null ? "null" : a.ToString())) + ")";
            Debug.Log("AndroidJava " + target + "." + method + list);
        }
        T Result<T>(string member)
        {
            if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T))) return (T)(object)new AndroidJavaObject(target + "." + member);
            return default(T);
        }
        public void Call(string methodName, params object[] args) { Log(methodName, args ?? new object[0]); }
        /// <summary>
        /// GetStatic yields default(T) for any type other than AndroidJavaObject, instead of
        /// reading the Java field as Unity does.
        /// </summary>
        public T GetStatic<T>(string fieldName) { Log(fieldName, null); return Result<T>(fieldName); }
        public override string ToString() { return "AndroidJavaObject(" + target + ")"; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { Debug.Log("AndroidJava class " + className); }
    }
}
