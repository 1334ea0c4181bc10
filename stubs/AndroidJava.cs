// Stand-in for the Android side, reached through UnityEngine's AndroidJavaClass and
// AndroidJavaObject: it runs no Java; a call prints which method it was.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("Android: " + className + "." + methodName + "()");
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        // The static field's object: here, the only kind these scripts ask for.
        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject(fieldName);
        }
    }
}
