/*
 * Narrows a dictionary wrapper so that indexing reads through the base class, while any write
 * through the indexer throws NotSupportedException.
 */
using System;
using System.Collections.Generic;

namespace ZENMETRA.Common.Types.Collections
{
    [Obsolete("Use 'System.Collections.ObjectModel.ReadOnlyDictionary<>' instead.", false)]
    public class NReadOnlyDictionary<TKey, TValue> : NReadOnlyKeyDictionary<TKey, TValue>
    {
        public NReadOnlyDictionary(IDictionary<TKey, TValue> source)
            : base(source)
        {

        }

        /// <summary>
        /// Returns the element with the given key
        /// </summary>
        /// <example>dict["key"]</example>
        public override TValue this[TKey key]
        {
            get{return base[key];}
 
            // Every assignment through this indexer is rejected.
            set {throw new NotSupportedException();}
        }
    }
}
