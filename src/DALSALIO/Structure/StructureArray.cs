using System;
using System.Collections;
using System.Collections.Generic;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Objects of one kind in a model, stored at their id (ids start at 1). Reading an id that
    /// holds nothing gives null; enumerating gives the stored objects in id order.
    /// </summary>
    public class StructureArray<T> : IEnumerable<T> where T : StructObj
    {
        readonly List<T> mItems = new List<T> { null };
        readonly StructureModel mModel;

        internal StructureArray(StructureModel model)
        {
            mModel = model;
        }

        /// <summary>
        /// Setting an object stores it under that id, and it then belongs to this model; setting
        /// null empties the id.
        /// </summary>
        public T this[int id]
        {
            get { return id > 0 && id < mItems.Count ? mItems[id] : null; }
            set
            {
                if (id <= 0)
                    return;
                while (mItems.Count <= id)
                    mItems.Add(null);
                mItems[id] = value;
                if (value != null)
                {
                    value.ID = id;
                    if (mModel != null)
                        value.ProjectContext = mModel;
                }
            }
        }

        /// <summary>
        /// The highest id in use, 0 when empty.
        /// </summary>
        public int Last
        {
            get
            {
                int i = mItems.Count - 1;
                while (i > 0 && mItems[i] == null)
                    i--;
                return i;
            }
        }

        public int Count
        {
            get
            {
                int n = 0;
                foreach (T t in this)
                    n++;
                return n;
            }
        }

        /// <summary>
        /// Stores the object at its id, or at the next free id when it has none (0 or less).
        /// </summary>
        public void Add(T obj)
        {
            this[obj.ID > 0 ? obj.ID : maxIndex(1)] = obj;
        }

        public T getByID(int id)
        {
            return this[id];
        }

        /// <summary>
        /// The first object of that name, ignoring case; null when none.
        /// </summary>
        public T getByName(string name)
        {
            foreach (T t in this)
                if (string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase))
                    return t;
            return null;
        }

        /// <summary>
        /// The object stored at id; when there is none, obj is stored there and returned.
        /// </summary>
        public T establishByID(int id, T obj)
        {
            T t = this[id];
            if (t != null)
                return t;
            this[id] = obj;
            return obj;
        }

        /// <summary>
        /// The object of that name; when there is none, a new one of that name is stored at the
        /// first free id and returned.
        /// </summary>
        public T establishByName(string name)
        {
            T t = getByName(name);
            if (t != null)
                return t;
            t = (T)Activator.CreateInstance(typeof(T), true);
            t.Name = name;
            Add(t);
            return t;
        }

        /// <summary>
        /// The first free id from lowest on.
        /// </summary>
        public int maxIndex(int lowest)
        {
            int id = Math.Max(1, lowest);
            while (this[id] != null)
                id++;
            return id;
        }

        /// <summary>
        /// Takes the object out and deletes its drawing (with what is built on it when
        /// removeHigher); false when the id held nothing.
        /// </summary>
        public bool Remove(int id, bool removeHigher)
        {
            T obj = this[id];
            if (obj == null)
                return false;
            obj.deleteObj(removeHigher);
            mItems[id] = null;
            return true;
        }

        /// <summary>
        /// Removes every object (Remove), leaving no ids.
        /// </summary>
        public void Clear(bool removeHigher)
        {
            foreach (T t in new List<T>(this))
                Remove(t.ID, removeHigher);
            mItems.RemoveRange(1, mItems.Count - 1);
        }

        /// <summary>
        /// Drops the empty ids above Last.
        /// </summary>
        public void checkMinimised()
        {
            mItems.RemoveRange(Last + 1, mItems.Count - Last - 1);
        }

        public IEnumerator<T> GetEnumerator()
        {
            foreach (T t in mItems)
                if (t != null)
                    yield return t;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
