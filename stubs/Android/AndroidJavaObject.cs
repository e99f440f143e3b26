// Stand-in for Unity's Android Java bridge: a Java object. Nothing runs; each construction and
// call is recorded in AndroidJavaObject.calls.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public static readonly List<AndroidJavaCall> calls = new List<AndroidJavaCall>();

        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Record("new", "<init>", args);
        }

        protected AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Record("Call", methodName, args);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Record("CallStatic", methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            Record("GetStatic", fieldName, new object[0]);
            // A Java object field comes back as an object of its own, named after the field.
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + fieldName);
            return default(T);
        }

        void Record(string kind, string member, object[] args)
        {
            calls.Add(new AndroidJavaCall { kind = kind, className = className, member = member, args = args });
        }
    }
}
