// Stand-in for Unity's Java bridge: here the "Java" classes are the C# classes of stubs/ with the same full names,
// reached by name through reflection.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class AndroidJNI
    {
        public static int AttachCurrentThread() => 0;
    }

    public class AndroidJavaObject
    {
        internal Type type;
        internal object instance;

        internal AndroidJavaObject(Type type, object instance) { this.type = type; this.instance = instance; }

        public AndroidJavaObject(string className, params object[] args)
        {
            type = Find(className);
            instance = Activator.CreateInstance(type, args.Select(a => a is AndroidJavaObject j ? j.instance : a).ToArray());
        }

        public T Call<T>(string methodName, params object[] args) => (T)type.GetMethod(methodName).Invoke(instance, args);

        /// <summary>
        /// Resolves the name to a C# type in the loaded assemblies rather than to a Java class;
        /// First throws when no assembly has it.
        /// </summary>
        internal static Type Find(string className) =>
            AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(Find(className), null) { }

        public T CallStatic<T>(string methodName, params object[] args) => (T)type.GetMethod(methodName).Invoke(null, args);

        public T GetStatic<T>(string fieldName)
        {
            object value = type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static).GetValue(null);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(value.GetType(), value) : (T)value;
        }
    }
}
