/*
 * A generic list built on List<T> that adds lowercase helpers for size checks, insertion at either
 * end, truncation, reversal, removal and copying, plus static size and empty checks that treat a
 * null list as empty. find and insert_after match items by reference, not by Equals. accept passes
 * a visitor to visitable items until the visitor reports it is finished. subset copies the items a
 * ListSelector picks and stops when the selector says it is done. Each instance takes a number
 * from a shared counter when it is created.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using ibex4.collections;
using ibex4.interfaces;

namespace ibex4.formattingobjects
{
    internal class GListBase<T> : List<T>, IReadOnlyList, ICloneable
    {

        public static int size(GListBase<T> list)
        {
            if (list is null)
            {
                return 0;
            }
            return list.size();
        }

        public static bool empty(GListBase<T> list)
        {
            if (list is null)
            {
                return true;
            }
            return list.empty();
        }

        public int size()
        {
            return Count;
        }

        public void clear()
        {
            this.Clear();
        }

        public void push_back(T item)
        {
            base.Add(item);
        }

        public void push_front(T item)
        {
            base.Insert(0, item);
        }

        public bool empty()
        {
            return Count == 0;
        }

        public bool contains(T element)
        {
            return base.Contains(element);
        }

        public void accept(IVisitor visitor)
        {
            // Items that are not IVisitable are skipped, but the finished check still runs after
            // each item, so a visitor can end the walk early.
            if (Count < 1)
            {
                return;
            }
            foreach (var item in this)
            {
                if (item is IVisitable vis)
                {
                    vis.accept(visitor);
                }
                if (visitor.getFinished())
                {
                    return;
                }
            }
        }

        /// <summary>
        /// A len of Count or more leaves the list unchanged; for example, Count 5 and len 2 removes
        /// the three items at indices 2 to 4.
        /// </summary>
        public void truncate(int len)
        {
            if (len < Count)
            {
                base.RemoveRange(len, Count - len);
            }
        }

        /// <summary>
        /// Builds a new list and leaves this one in its original order.
        /// </summary>
        public GListBase<T> reversed()
        {
            var result = new GListBase<T>();
            var arr = this.ToArray();
            for (int i = arr.Length - 1; i >= 0; --i)
            {
                result.push_back(arr[i]);
            }
            return result;
        }

        /// <summary>
        /// An index at or past Count is ignored instead of throwing.
        /// </summary>
        public void remove_at(int index)
        {
            if (index < Count)
            {
                base.RemoveAt(index);
            }
        }

        /// <summary>
        /// Like first, this throws on an empty list because the List&lt;T&gt; indexer rejects the
        /// index.
        /// </summary>
        public T last()
        {
            return this[this.Count - 1];
        }

        public object last_untyped()
        {
            return this.last();
        }

        public T first()
        {
            return this[0];
        }

        public object getAtUntyped(int index)
        {
            return this[index];
        }

        public void setAt(int index, T ob)
        {
            this[index] = ob;
        }

        public T getAt(int index)
        {
            return this[index];
        }

        public T remove_first()
        {
            var result = this[0];
            this.RemoveAt(0);
            return result;
        }

        /// <summary>
        /// Removes one item per step from the front, so n must not exceed Count.
        /// </summary>
        public void remove_first_n(int n)
        {
            for (; n > 0; --n)
            {
                this.RemoveAt(0);
            }
        }
        public void remove_last()
        {
            if (Count > 0)
            {
                this.RemoveAt(this.Count - 1);
            }
        }

        /// <summary>
        /// Only items that implement ICloneable are copied into the new list; other items are left
        /// out. The result is a plain GListBase, so subclasses override this method to return their
        /// own type.
        /// </summary>
        public virtual object Clone()
        {
            var result = new GListBase<T>();
            foreach (var item in this)
            {
                if (item is ICloneable cl)
                {
                    result.Add((T)cl.Clone());
                }
            }
            return result;
        }

        /// <summary>
        /// Each new instance takes the current value of the shared seed and advances it by one.
        /// </summary>
        public int sequence = GListSequence.__seed++;

        public void add_range(GListBase<T> other)
        {
            this.AddRange(other);
        }
        public void add_range_front(GListBase<T> other)
        {
            this.InsertRange(0, other); 
        } 

        /// <summary>
        /// A null sequence adds nothing, and each element is cast to T as it is added.
        /// </summary>
        public void add_range(System.Collections.IEnumerable other)
        {
            if (other != null)
            {
                foreach (T item in other)
                {
                    push_back(item);
                }
            }
        }
        
        /// <summary>
        /// A new item is inserted after every position whose item is the same object as existing.
        /// </summary>
        public void insert_after (T existing, T inserted)
        {
            for (int i = 0; i < this.Count; ++i)
            {
                if (Object.ReferenceEquals(this[i], existing))
                {
                    this.Insert(i + 1, inserted);
                }
            }
        }

        /// <summary>
        /// Returns the first index holding the same object as existing, or -1 if there is none.
        /// </summary>
        public int find (T existing)
        {
            for (int i = 0; i < this.Count; ++i)
            {
                if (Object.ReferenceEquals(this[i], existing))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// The selector sees items in order, and finished is checked after each include decision,
        /// so the item that ends the selection can still be included.
        /// </summary>
        public IReadOnlyList subset(ListSelector selector)
        {
            var result = new GListBase<T>();
            if (!this.empty())
            {
                for (int i = 0; i < this.size(); ++i)
                {
                    var p = this[i];
                    if (selector.include_in_subset(p))
                    {
                        result.Add(p);
                    }
                    if (selector.finished())
                    {
                        break;
                    }
                } 
            }
            return result;
        }

        /// <summary>
        /// Copies the items from index n to the end; for example, Count 4 and n 1 gives three
        /// items, and an n of Count or more gives an empty list.
        /// </summary>
        public GListBase<T> tail(int n)
        {
            var result = new GListBase<T>();
            for(int i = n; i < Count; ++i)
            {
                result.push_back(this[i]);
            }
            return result;
        }
    }
}
