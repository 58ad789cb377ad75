// Stand-in for the Android bridge (AndroidJavaObject/AndroidJavaClass): answers as a device with no app installed.
using System;

namespace UnityEngine
{
    public sealed class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        readonly string cls;
        /// <summary>
        /// The constructor's arguments are ignored and no Java object is built, unlike Unity, which
        /// calls the class's constructor with them.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { cls = className; }

        public ReturnType Call<ReturnType>(string methodName, params object[] args) => (ReturnType)Answer(methodName, args);
        public void Call(string methodName, params object[] args) => Answer(methodName, args);
        public FieldType Get<FieldType>(string fieldName) => (FieldType)Answer(fieldName, null);
        public FieldType GetStatic<FieldType>(string fieldName) => (FieldType)Answer(fieldName, null);
        /// <summary>
        /// Dispose frees nothing here, while Unity's releases the Java reference.
        /// </summary>
        public void Dispose() { }

        object Answer(string member, object[] args)
        {
            switch (cls + "." + member)
            {
                case "com.unity3d.player.UnityPlayer.currentActivity": return new AndroidJavaObject("android.app.Activity");
                case "android.app.Activity.getPackageManager": return new AndroidJavaObject("android.content.pm.PackageManager");
                case "android.content.pm.PackageManager.getInstalledPackages": return new AndroidJavaObject("java.util.List");
                case "java.util.List.size": return 0;
                case "java.util.List.get": throw new AndroidJavaException("java.lang.IndexOutOfBoundsException: Index: " + args[0] + ", Size: 0");
                default: throw new AndroidJavaException("java.lang.NoSuchMethodError: no member '" + member + "' in " + cls);
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
