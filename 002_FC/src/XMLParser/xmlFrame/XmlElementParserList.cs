/*
 * Gives an element parser a list of parsed items. It is an XmlElementParser for one named element
 * and also an IList whose members all pass straight to an inner List, so indexing, counting,
 * enumeration and removal behave exactly like List<T>.
 */
using System;
using System.Collections.Generic;

namespace XMLParser.xmlFrame
{
    /// <summary>
    /// This class permit to abstract the list of element to parse for the elements handled.
    /// </summary>
    /// <typeparam name="T">Define the object type of the list.</typeparam>
    public abstract class XmlElementParserList<T> : XmlElementParser, IList<T>
    {
        /// <summary>
        /// Owned by this object and never handed out; callers reach it only through the list
        /// members.
        /// </summary>
        private List<T> theList= new List<T>();

        public XmlElementParserList(String ElementName)
            : base(ElementName)
        {
        }

        #region IList<T> members

        public int IndexOf(T item)
        {
            return theList.IndexOf(item);
        }

        public void Insert(int index, T item)
        {
            theList.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            theList.RemoveAt(index);
        }

        /// <summary>
        /// Out-of-range indexes throw ArgumentOutOfRangeException from the inner list, on both get
        /// and set.
        /// </summary>
        public T this[int index]
        {
            get
            {
                return theList[index];
            }
            set
            {
                theList[index]=value;
            }
        }

        public void Add(T item)
        {
            theList.Add(item);
        }

        public void Clear()
        {
            theList.Clear();
        }

        public bool Contains(T item)
        {
            return theList.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            theList.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Return the size of our list.
        /// </summary>
        public int Count
        {
            get { return theList.Count; }
        }

        public bool IsReadOnly
        {
            // Always false, since every mutating member is passed through to the inner list.
            get { return false; }
        }

        public bool Remove(T item)
        {
            return theList.Remove(item);
        }

        /// <summary>
        /// Modifying the list while enumerating makes the enumerator throw, as with List&lt;T&gt;.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            return theList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return theList.GetEnumerator();
        }
        #endregion
    }
}
