using System;
using System.Collections.Generic;
using System.Reflection;

namespace ZENMETRA.Common.Utils.Extensions
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Null is not assigned; a string is assigned when it is not empty, a bool when it is true
        /// and a Nullable when it has a value.
        /// </summary>
        public static bool Assigned<T>(this T value)
        {
            if (value == null) return false;
            if (value is string str) return str.Length > 0;
            if (value is bool flag) return flag;
            return true;
        }

        public static bool NotAssigned<T>(this T value) => !value.Assigned();

        public static bool IsNullOrEmpty<T>(this T[] array) => array == null || array.Length == 0;

        /// <summary>
        /// The attribute on the enum value's field, or null when it has none.
        /// </summary>
        public static T GetCustomAttribute<T>(this Enum value, bool inherit) where T : Attribute
        {
            var field = value.GetType().GetField(value.ToString());
            return field.Assigned() ? field.GetCustomAttribute<T>(inherit) : null;
        }

        public static List<T> ToList<T>(this Array array)
        {
            var list = new List<T>(array.Length);
            foreach (T item in array) list.Add(item);
            return list;
        }

        public static void AddOrUpdate<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            dictionary[key] = value;
        }

        public static string AddPfxIfSrcExists(this string source, string prefix) => source.Assigned() ? prefix + source : source;

        public static string AddSfxIfSrcExists(this string source, string suffix) => source.Assigned() ? source + suffix : source;

        /// <summary>
        /// Pads on the left to the given width, e.g. "42" with '0' and 4 gives "0042".
        /// </summary>
        public static string FillWPrefix(this string source, char fill, int width) => source.PadLeft(width, fill);
    }
}
