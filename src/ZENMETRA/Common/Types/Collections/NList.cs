/*
 * Keeps items of T in an inner List and reports changes through the CollectionModified event. Add,
 * Insert, RemoveAt, Remove and Clear raise it after the inner list has changed, passing the item
 * and the kind of change. Lookups, IndexOf, Contains and CopyTo go straight to the inner list. The
 * non-generic IList members cast their object argument to T before doing the same. Setting an
 * element through either indexer changes the list without raising the event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace ZENMETRA.Common.Types.Collections
{
    [Obsolete("Use 'System.Collections.ObjectModel.ObservableCollection<>' instead.")]
    public class NList<T>:
     IList<T>,
     IList        
        where T : new()
    {
        #region Constructors

        public NList()
            : base()
        {

        }

        #endregion 

        #region Event declarations
        /// <summary>
        /// Receives the affected item and the kind of change; for Cleared the item is default(T).
        /// </summary>
        [Serializable]
        public delegate void CollectionModifiedHandler(T item, ModificationType mType);
        public event CollectionModifiedHandler CollectionModified;

        #endregion
           
        #region Attributes
        #region protected field declarations
        /// <summary>
        /// Backing store for every member; subclasses can reach it directly, and changes made
        /// through it raise no event.
        /// </summary>
        protected List<T> fList = new List<T>();
        #endregion
        #endregion

        #region public method implementations



        public virtual int IndexOf(T item)
        {
            return fList.IndexOf(item);
        }

        public virtual void Insert(int index, T item)
        {
            // The event fires only after the insert succeeded, so handlers already see the item at
            // its index; an out-of-range index throws before any notice.
            fList.Insert(index, item);
            if (CollectionModified != null)
                CollectionModified(item, ModificationType.Inserted);
        }

        public virtual void RemoveAt(int index)
        {
            // Reads the item before removing it so the Removed notice can carry it.
            var item = fList[index];
            fList.RemoveAt(index);
            if (CollectionModified != null)
                CollectionModified(item, ModificationType.Removed);
        }

        public virtual T this[int index]
        {
            get { return fList[index]; }
            set { fList[index] = value; }
        }

        public virtual void Add(T item)
        {
            fList.Add(item);
            if (CollectionModified != null)
                CollectionModified(item, ModificationType.Added);
        }

        public virtual void Clear()
        {
            fList.Clear();
            // Passes default(T) because no single item applies; handlers are not told which items
            // were dropped.
            if (CollectionModified != null)
                CollectionModified(default(T), ModificationType.Cleared);
        }

        public virtual bool Contains(T item)
        {
            return fList.Contains(item);
        }

        public virtual void CopyTo(T[] array, int arrayIndex)
        {
            fList.CopyTo(array, arrayIndex);
        }

        [BrowsableAttribute(false)]
        public virtual int Count
        {
            get { return fList.Count; }
        }

        [BrowsableAttribute(false)]
        public virtual bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Returns false and raises nothing when the item was absent.
        /// </summary>
        public virtual bool Remove(T item)
        {
            if (!fList.Remove(item))
                return false;
            if (CollectionModified != null)
                CollectionModified(item, ModificationType.Removed);
            return true;
        }

        public virtual IEnumerator<T> GetEnumerator()
        {
            return fList.GetEnumerator();
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return fList.GetEnumerator();
        }

        public virtual int Add(object value)
        {
            // The cast throws InvalidCastException for a value that is not a T, before anything is
            // added. The returned index is the new last position, e.g. 2 after adding to a list of
            // two.
            fList.Add((T)value);
            if (CollectionModified != null)
                CollectionModified((T)value, ModificationType.Added);
                   
            return (fList.Count - 1);
        }

        public virtual bool Contains(object value)
        {
            return fList.Contains((T)value);
        }

        public virtual int IndexOf(object value)
        {
            return fList.IndexOf((T)value);
        }

        public virtual void Insert(int index, object value)
        {
            fList.Insert(index,(T)value);
            if (CollectionModified != null)
                CollectionModified((T)value, ModificationType.Inserted);
        }

        [BrowsableAttribute(false)]
        public virtual bool IsFixedSize
        {
            get { return false; }
        }

        public virtual void Remove(object value)
        {
            // Routes through the generic Remove, so the Removed event is raised the same way and
            // only when an item was removed.
            this.Remove((T)value);
        }

        object IList.this[int index]
        {
            get
            {
                // Goes through the inner list's IList view, which checks the value's type on set;
                // no CollectionModified event is raised.
                return ((IList)fList)[index];
            }
            set
            {
                ((IList)fList)[index] = value;
            }
        }

        public virtual void CopyTo(Array array, int index)
        {
            ((ICollection)fList).CopyTo(array, index);
        }

        [BrowsableAttribute(false)]
        public virtual bool IsSynchronized
        {
            get { return ((ICollection)fList).IsSynchronized; }
        }

        [BrowsableAttribute(false)]
        public virtual Object SyncRoot
        {
            get { return ((ICollection)fList).SyncRoot; }
        }

        #endregion



        /// <summary>
        /// Kinds of change carried by CollectionModified.
        /// </summary>
        public enum ModificationType
        {
            Added,
            Inserted,
            Removed,
            Cleared
        }
    }
}
