// A plain stand-in for the UnityScript runtime that the scripts call: Boo's conversions and
// the growable UnityScript Array.
using System;
using System.Collections.Generic;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static float UnboxSingle(object value) { return Convert.ToSingle(value); }
        public static bool ToBool(object value) { return value is bool ? (bool)value : value != null; }
    }
}

namespace UnityScript.Lang
{
    public class Array
    {
        readonly List<object> items = new List<object>();

        public int length { get { return items.Count; } }

        // Setting past the end grows the array with nulls.
        public object this[int index]
        {
            get { return items[index]; }
            set
            {
                while (items.Count <= index) items.Add(null);
                items[index] = value;
            }
        }
    }
}
