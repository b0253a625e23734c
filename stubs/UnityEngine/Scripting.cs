// Plain stand-in for the Unity 4 API: the UnityScript and Boo runtime helpers the compiled scripts call.
using System;
using System.Collections;

namespace UnityScript.Lang
{
    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object obj) { return ((IEnumerable)obj).GetEnumerator(); }
        public static void Update(IEnumerator e, object newValue) { } // only Boo's list enumerators take the new value
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static object Coerce(object value, Type toType)
        {
            if (toType.IsInstanceOfType(value)) return value;
            return Convert.ChangeType(value, toType);
        }
        public static bool EqualityOperator(object lhs, object rhs) { return Equals(lhs, rhs); }
        public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
    }
}
