// Plain stand-in for the Unity 4 API: the UnityScript and Boo runtime helpers the compiled scripts call.
using System;
using System.Collections;

namespace UnityScript.Lang
{
    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object obj)
        {
            if (obj == null) return new object[0].GetEnumerator();
            IEnumerator e = obj as IEnumerator;
            return e ?? ((IEnumerable)obj).GetEnumerator();
        }
        public static void Update(IEnumerator e, object newValue) { }
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value)) return value;
            return Convert.ChangeType(value, toType);
        }
        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (lhs == null || rhs == null) return lhs == rhs || (lhs ?? rhs) is UnityEngine.Object && !(UnityEngine.Object)(lhs ?? rhs);
            return lhs.Equals(rhs);
        }
        public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
    }
}
