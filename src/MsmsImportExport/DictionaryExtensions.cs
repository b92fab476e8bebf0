/*
 * Typed lookups and bulk insertion for string-keyed object dictionaries such as export records.
 * Both Get overloads cast the stored value to T, so a value of another type raises
 * InvalidCastException; the overloads differ only on a missing key.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace MsmsImportExport
{
    internal static class DictionaryExtensions
    {
        public static T Get<T>(this IDictionary<string, object> hit, string name)
        {
            object item;
            // A missing key throws instead of yielding default(T).
            if(!hit.TryGetValue(name, out item))
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Element: {0} not found", name));
            }
            return (T)item;
        }

        public static T Get<T>(this IDictionary<string, object> hit, string name, T defaultValue)
        {
            object result;
            if (!hit.TryGetValue(name, out result))
            {
                return defaultValue;
            }

            return (T)result;
        }
        /// <summary>
        /// Add throws on a duplicate key, so a key already present or repeated in the input stops
        /// the copy partway, leaving earlier items added.
        /// </summary>
        internal static void AddRange(this IDictionary<string, object> hit, IEnumerable<KeyValuePair<string, object>> items)
        {
            foreach (var keyAndValue in items)
            {
                hit.Add(keyAndValue);
            }
        }
    }
}
