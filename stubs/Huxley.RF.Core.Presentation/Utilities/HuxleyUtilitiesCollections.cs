// Stand-in for the host's collection utilities (VALNEVIK.Huxley.Utilities.Collections).
using System.Collections.Generic;

namespace VALNEVIK.Huxley.Utilities.Collections
{
    /// <summary>A string-keyed bag of values with a typed lookup.</summary>
    public class DictionaryEx : Dictionary<string, object>
    {
        /// <summary>True when the key is present and its value is a T; value then holds it.</summary>
        public bool GetValue<T>(string key, out T value)
        {
            object stored;
            if (key != null && TryGetValue(key, out stored) && stored is T)
            {
                value = (T)stored;
                return true;
            }

            value = default(T);
            return false;
        }
    }
}
