using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System;

namespace WcfRawDataReaderClient {
    static class DictionaryExtensions {
        /// <summary>
        /// Gets the value of the entry with specified <paramref name="name"/> as a <typeparamref name="T"/>
        /// or throws an <see cref="InvalidOperationException"/> if the key does not exist, or if the entry's value
        /// is not a <typeparamref name="T"/>.
        /// </summary>
        /// <typeparam name="T">A type of the entry's value.</typeparam>
        /// <param name="hit">The hit entry.</param>
        /// <param name="name">Name of the entry.</param>
        /// <returns>Value of the entry with specified <paramref name="name"/>.</returns>
        public static T Get<T>(this IDictionary<string, object> hit, string name) {
            object result;
            if (!hit.TryGetValue(name, out result)) {
                throw new InvalidOperationException(string.Format(
                    CultureInfo.CurrentCulture, "Element: {0} not found", name));
            }
            // The cast needs the stored value to be a T: a boxed int read as long throws, and a
            // stored null only works when T accepts null.
            return (T)result;
        }

        /// <summary>
        /// Gets the value of the entry with specified <paramref name="name"/> as a <typeparamref name="T"/>.
        /// </summary>
        /// <typeparam name="T">A type of the entry's value.</typeparam>
        /// <param name="hit">The hit entry.</param>
        /// <param name="name">Name of the entry.</param>
        /// <returns>Value of the entry with specified <paramref name="name"/>.</returns>
        public static T Get<T>(this IDictionary<string, object> hit, string name, T defaultValue) {
            object result;
            // A missing key yields defaultValue, but a key that is present is cast even when its
            // value is null, so defaultValue is not used then.
            return hit.TryGetValue(name, out result) ? (T)result : defaultValue;
        }

        /// <summary>
        /// Pairs are added in order. With a Dictionary, a key already present makes Add throw
        /// ArgumentException, and the pairs added before it stay.
        /// </summary>
        internal static void AddRange(this IDictionary<string, object> hit, IEnumerable<KeyValuePair<string, object>> items) {
            foreach (var item in items) {
                hit.Add(item);
            }
        }
    }
}
