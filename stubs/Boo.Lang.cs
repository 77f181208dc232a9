/*
 * Stand-in for the Boo language runtime (Boo.Lang), which no registry serves: the Hash and List
 * collections and the RuntimeServices helpers that Boo-compiled scripts call.
 */
using System;
using System.Collections;

namespace Boo.Lang {
    [Serializable]
    public class Hash : Hashtable {
        public Hash() { }
    }

    [Serializable]
    public class List : ArrayList {
        public List() { }
        public List(ICollection items) : base(items) { }
    }
}

namespace Boo.Lang.Runtime {
    public static class RuntimeServices {
        /// <summary>The % operator on a string: string.Format with the array's items.</summary>
        public static string op_Modulus(string format, Array args) {
            object[] items = new object[args.Length];
            args.CopyTo(items, 0);
            return string.Format(format, items);
        }

        public static bool EqualityOperator(object a, object b) {
            if (a == null || b == null) return a == b;
            if (a is IConvertible && b is IConvertible && !(a is string) && !(b is string)) return Convert.ToDouble(a) == Convert.ToDouble(b);
            return a.Equals(b);
        }

        public static int UnboxInt32(object o) { return Convert.ToInt32(o); }

        public static bool ToBool(object o) { return o != null && (!(o is bool) || (bool)o); }
    }
}
