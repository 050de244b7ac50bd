/*
 * Represents one table-of-contents node identified by a dotted number such as "1.2.3", together
 * with its level, text, page number and open flag. addChild files a child under the integer that
 * follows this node's number and the dot, and the SortedList then yields children in numeric
 * order, so "1.10" comes after "1.9". GetEnumerator and contents both copy the children into a new
 * list, so adding children during an enumeration does not disturb it.
 */
using System;
using System.Collections;
using System.Text;
using ibex4.collections;
using Math = System.Math;

namespace ibex4.logical
{
    using ListHelper = ibex4.utils.helpers.ListHelper;

    internal class TOCEntry : IEnumerable
    {
        /// <summary>
        /// Keys are ints, so the order is numeric rather than textual, and each key can hold only
        /// one child.
        /// </summary>
        private SortedList _children = new SortedList();
        private string _uid;
        private int _level;
        private string _number;
        private string _text;
        private int _logicalPageNumber;
        private bool _open;

        /// <summary>
        /// For number "1.2" and text Intro this yields Section 1.2, "Intro" with the quotes
        /// included.
        /// </summary>
        public string getContent()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Section ").Append(_number).Append(", \"").Append(_text).Append("\"");
            return sb.ToString();
        }

        public void setUID(string s)
        {
            _uid = s;
        }

        public string getUID()
        {
            return _uid;
        }

        public void setLogicalPageNumber(int n)
        {
            _logicalPageNumber = n;
        }

        public int getLevel()
        {
            return _level;
        }

        public string getText()
        {
            return _text;
        }

        public void setLevelAndText(int level, string number, string text)
        {
            _level = level;
            _number = number;
            _text = text;
        }

        public void setOpen(bool v)
        {
            _open = v;
        }

        public string getNumber()
        {
            return _number;
        }

        /// <summary>
        /// Cuts the number at its last dot: "1.2.3" gives "1.2". A number with no dot, such as "3",
        /// or whose only dot is at the front, comes back unchanged. The number must be set, since
        /// LastIndexOf is called on it.
        /// </summary>
        public string getNumberOfParent()
        {
            StringBuilder sb = new StringBuilder(_number);
            int lastdot = _number.LastIndexOf(".");
            if (lastdot > 0) // only certain to be true if integrity is checked
            {
                int newlength = Math.Max(0, lastdot); // if lastdot == -1, length = 0
                sb.Length = newlength;
            }
            return sb.ToString();
        }

        /// <summary>
        /// parentNumber starts as the child's own number. Example: this node is "1.2" (length 3)
        /// and the child is "1.2.10"; skipping 3 characters plus the dot leaves "10", stored under
        /// key 10. With no number on this node, the child's whole number, e.g. "3", is parsed.
        /// </summary>
        public void addChild(TOCEntry e)
        {
            string parentNumber = e.getNumber();
            int parentLen = 0;
            if (_number != null)
            {
                parentLen = _number.Length;
            }
            if (parentNumber != null && parentNumber.Length > parentLen)
            {
                // pad by 1 for the '.'
                if (parentLen > 0) parentNumber = parentNumber.Substring(parentLen + 1);
                // A remainder that is not a plain integer, such as "3.4" from a grandchild, or a
                // key that is already present, throws inside this block and the child is silently
                // dropped. A child whose number is not longer than this node's is dropped before
                // reaching here.
                try
                {
                    int num = Convert.ToInt32(parentNumber, 10);
                    _children.Add(num, e);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// The snapshot list lets the enumerator walk the children without touching the SortedList.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            GenericList values = new GenericList();
            foreach (DictionaryEntry entry in this._children)
            {
                values.Add(entry.Value);
            }
            return new TOCEntryEnumerator(values);
        }

        public GenericList contents()
        {
            GenericList values = new GenericList();
            foreach (DictionaryEntry entry in this._children)
            {
                values.Add(entry.Value);
            }
            return values;
        }

        public int page()
        {
            return _logicalPageNumber;
        }
    }
}
