using System.Collections;
using System.Collections.Generic;

namespace ZENMETRA.Common.Types.Collections
{
    /// <summary>
    /// Dictionary whose keys are fixed at construction: values of existing keys can be replaced
    /// through the indexer, and a key it does not hold throws KeyNotFoundException.
    /// </summary>
    public class NReadOnlyKeyDictionary<TKey, TValue> : IReadOnlyDictionary<TKey, TValue>
    {
        private readonly Dictionary<TKey, TValue> fDictionary;

        public NReadOnlyKeyDictionary(IDictionary<TKey, TValue> source)
        {
            fDictionary = new Dictionary<TKey, TValue>(source);
        }

        public virtual TValue this[TKey key]
        {
            get { return fDictionary[key]; }
            set
            {
                if (!fDictionary.ContainsKey(key))
                    throw new KeyNotFoundException();
                fDictionary[key] = value;
            }
        }

        public IEnumerable<TKey> Keys => fDictionary.Keys;
        public IEnumerable<TValue> Values => fDictionary.Values;
        public int Count => fDictionary.Count;
        public bool ContainsKey(TKey key) => fDictionary.ContainsKey(key);
        public bool TryGetValue(TKey key, out TValue value) => fDictionary.TryGetValue(key, out value);
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => fDictionary.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => fDictionary.GetEnumerator();
    }
}
