using xslfo.collections;
using xslfo.interfaces;
using System.Collections;
using System;

namespace xslfo.collections
{
  /**
	* convenient GenericList
	*/
  internal class GenericList : System.Collections.ArrayList, System.ICloneable, IVisitable
  {
    public GenericList()
      : base()
    {
    }
    public GenericList(GenericList other)
      : base((ICollection)other)
    {
    }

    public GenericList(int size)
      : base(size)
    {
    }

    override public object Clone()
    {
      GenericList list = new GenericList();
      // An ICloneable element is cloned, unlike in the base class's shallow Clone; any other
      // element, null included, is added to the copy as it is.
      foreach (object i in this)
      {
        list.Add(i is ICloneable ? ((ICloneable)i).Clone() : i);
      }
      return list;
    }

    public object getAt(int key)
    {
      return (object)this[key];
    }

    /** Is GenericList empty? */
    public bool empty()
    {
      return isEmpty();
    }

    public void setAt(int key, object value)
    {
      this[key] = value;
    }
    /** return the first element. Null if list empty */
    public object first()
    {
      // A stored null at the front also returns null, so null does not prove the list is empty.
      if (this.Count == 0)
      {
        return null;
      }
      return this[0];
    }

    /** return the last element. Null if list empty */
    public object last()
    {
      if (Count == 0)
      {
        return null;
      }
      return this[Count - 1];
    }

    /** Removes and returns the first element of list. Null if list empty */
    public object RemoveFirst()
    {
      if (Count == 0)
      {
        return null;
      }
      object result = this[0];
      RemoveAt(0);
      return result;
    }
    /** Removes and returns the last element of list. Null if list empty */
    public object RemoveLast()
    {
      if (Count == 0)
      {
        return null;
      }
      object result = this[Count - 1];
      RemoveAt(Count - 1);
      return result;
    }
    /** Is GenericList empty? */
    public bool isEmpty()
    {
      return Count == 0;
    }
    /** return size */
    public int size()
    {
      return Count;
    }
    /** Adds an element at the back of list */
    public void push_back(Object obj)
    {
      this.Add(obj);
    }

    /** Adds all the other just to back of list */
    public void add_range(GenericList other)
    {
      if (other == null || other.size() == 0)
      {
        return;
      }
      this.AddRange((ICollection)other);
    }

    /// <summary>
    /// Contains uses Equals on the boxed value, so a stored int 5 does not match 5L.
    /// </summary>
    public bool containsLong(long value)
    {
      return this.Contains(value);
    }


    /** Adds an element at the front of list */
    public void push_front(Object obj)
    {
      this.Insert(0, obj);
    }
    /** truncate lists length to maxlen */
    public void truncate(int maxlen)
    {
      // A negative maxlen makes RemoveRange throw, and 0 empties the list.
      if (this.size() > maxlen)
      {
        this.RemoveRange(maxlen, this.size() - maxlen);
      }
    }
    public void accept(IVisitor visitor)
    {
      if (size() < 1)
      {
        return;
      }
      IVisitable element;
      // Visitors must not add or remove elements here, or the enumerator throws; nulls and
      // non-visitable elements are skipped.
      foreach (Object obj in this)
      {
        if (obj is IVisitable)
        {
          element = (IVisitable)(Object)obj;
          element.accept(visitor);
        }
      }
    }
    /** returns a copy in reversed order */
    public GenericList reversed()
    {
      // Elements are shared with this list, not cloned.
      GenericList copy = new GenericList();
      Object[] tempList = this.ToArray();
      for (int i = tempList.Length - 1; i >= 0; i--)
      {
        copy.push_back(tempList[i]);
      }
      return copy;
    }
  }
}
