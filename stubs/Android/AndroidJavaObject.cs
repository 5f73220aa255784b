// Stand-in for UnityEngine.AndroidJavaObject/AndroidJavaClass (engine): calls go to the C# class named like the Java class (stubs/Android).
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected Type javaType;

        internal AndroidJavaObject() { }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)Invoke(methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            FieldInfo f = javaType.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
            if (f == null) throw new MissingFieldException(javaType.FullName, fieldName);
            return (T)f.GetValue(null);
        }

        object Invoke(string methodName, object[] args)
        {
            MethodInfo m = javaType.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static, args.Select(a => a.GetType()).ToArray());
            if (m == null) throw new MissingMethodException(javaType.FullName, methodName);
            return m.Invoke(null, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        /// <summary>
        /// Releases nothing here, unlike Unity, which frees the Java object reference.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            javaType = typeof(AndroidJavaClass).Assembly.GetType(className);
            if (javaType == null) throw new TypeLoadException("no stand-in for Java class " + className);
        }
    }
}
