using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.Common
{
    /// <summary>
    /// Lookups on the metadata caches.
    /// </summary>
    internal static class DictionaryExtensions
    {
        /// <summary>
        /// The value under the key; when there is none, the one create makes is stored and returned.
        /// </summary>
        public static TValue GetOrCreate<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TKey, TValue> create)
        {
            TValue value;
            if (!dictionary.TryGetValue(key, out value))
            {
                value = create(key);
                dictionary[key] = value;
            }
            return value;
        }

        /// <summary>
        /// The value under the key, or the type's default (null, 0) when there is none.
        /// </summary>
        public static TValue GetOrNull<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            TValue value;
            dictionary.TryGetValue(key, out value);
            return value;
        }
    }
}
