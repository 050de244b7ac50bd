/*
 * Walks a fixed list of TOC entries by index, starting before the first element as IEnumerator
 * requires; MoveNext advances and reports whether the index is still inside the list, and Reset
 * returns to the start.
 */
using System;
using System.Collections;

namespace ibex4.logical
{
    using GenericList = ibex4.collections.GenericList;

    internal class TOCEntryEnumerator : IEnumerator
    {
        private GenericList _collection;
        private int _index;

        public TOCEntryEnumerator(GenericList list)
        {
            _collection = list;
            _index = -1;
        }

        /// <summary>
        /// Valid only after MoveNext has returned true; at -1 or past the end the index lies
        /// outside the list.
        /// </summary>
        public TOCEntry Current
        {
            get { return (TOCEntry) _collection[_index]; }
        }

        public bool MoveNext()
        {
            _index++;
            if (_index >= _collection.Count)
                return false;
            else
                return true;
        }

        public void Reset()
        {
            _index = -1;
        }

        // IEnumerator.Current
        object IEnumerator.Current
        {
            get { return this.Current; }
        }
    }
}
