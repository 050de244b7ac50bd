using System;
using System.Collections;
using ibex4.interfaces;

namespace ibex4.collections
{
	/// <summary>
	/// A wrapper for ArrayList.
	/// </summary>
	internal class GenericList : ArrayList, IVisitable, IReadOnlyList
	{
		/// <summary>
		/// One instance shared by every caller, so anything added to it is seen wherever EMPTY is
		/// used.
		/// </summary>
		public static GenericList EMPTY = new GenericList();
		
		/// <summary>
		/// When a list based search does not find a specified target, the find methods return NOT_FOUND.
		/// </summary>
		public static int NOT_FOUND = -1;
		
		public GenericList()
		{}
		
		/// <summary>
		/// Used for cloning of another GenericList.
		/// </summary>
		/// <param name="other"></param>
		public GenericList( GenericList other ) : base( other )
		{}
		
		public GenericList( IList other ) : base( other )
		{}

		public GenericList( ICollection other ) : base( other )
		{}		
		
		public GenericList( int size ) : base( size )
		{}

		public override Object Clone()
		{
			// The copy comes from ClassHelper.createObjectOfSameClass and is then filled one
			// element at a time. An ICloneable element is cloned; any other element, null
			// included, is added to the copy as it is.
			GenericList copy = ( GenericList ) utils.helpers.ClassHelper.createObjectOfSameClass( this );
			foreach ( Object obj in this )
				copy.push_back( obj is ICloneable ? ( ( ICloneable ) obj ).Clone() : obj );
			return copy;
		}
		
		public void remove_at( int index )
		{ 
			RemoveAt( index );
		}
		
		public Object getAt( int key )
		{
			return this[ key ];
		}		

		public Object getAtUntyped( int key )
		{
			return this[ key ];
		}		
		
		/// <summary>
		/// Checks if a GenericList instance is null, or empty, and returns true if so.
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public static bool empty( GenericList other )
		{
			return other == null || other.empty();
		}

		/// <summary>
		/// Checks if an IReadOnlyList instance is null, or empty, and returns true if so.
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public static bool empty( IReadOnlyList other )
		{
			return other == null || other.empty();
		}

		/// <summary>
		/// Returns the size of a list.  Safe for null arguments.
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public static int size( GenericList other )
		{
			if ( other == null )
				return 0;
			return other.size();
		}
		
		public static int size( IReadOnlyList other )
		{
			if ( other == null )
				return 0;
			return other.size();
		}
		
		/// <summary>
		/// Returns true if the list is empty, otherwise returns false.
		/// </summary>
		/// <returns></returns>
		public bool empty()
		{
			return Count == 0;
		}

		public void setAt( int key, Object value )
		{
			this[ key ] = value;
		}

		public Object first()
		{
			// Null is returned both for an empty list and for a stored null element.
			if ( Count == 0 )
				return null;
			return this[ 0 ];
		}

		/// <summary>
		/// Return the last element of the list.
		/// </summary>
		/// <returns></returns>
		public Object last()
		{
			if ( Count == 0 )
				return null;
			return this[ Count - 1 ];
		}

		/// <summary>
		/// Return the last element of the list.
		/// </summary>
		/// <returns></returns>
		public Object last_untyped()
		{
			return last();
		}
		/// <summary>
		/// Remove and returns the first element of the list.
		/// </summary>
		/// <returns></returns>
		public Object remove_first()
		{			
			if ( Count == 0 )
				return null;
			Object obj = this[ 0 ];
			RemoveAt( 0 );
			return obj;
		}

		/// <summary>
		/// Remove (and discard) n elments from the start of the list.
		/// </summary>
		public void remove_first_n( int n )
		{			
			// Once the list is empty, remove_first returns null and removes nothing, so an n
			// larger than Count is harmless.
			for ( int i = 0; i < n; i++ )
				remove_first();
		}
		
		/// <summary>
		/// Remove and returns the last element of the list.
		/// </summary>
		/// <returns></returns>
		public Object remove_last()
		{
			if ( Count == 0 )
				return null;
			Object obj = this[ Count - 1 ];
			RemoveAt( Count - 1 );
			return obj;
		}
		
		public int size()
		{
			return Count;
		}

		public GenericList push_back( Object obj )
		{
			Add( obj );
			return this;
		}

		/// <summary>
		/// Add all elements from another list to this instance.  Null arguments are acceptable; no update will be done.
		/// </summary>
		/// <param name="other"></param>
		public void add_range( GenericList other )
		{
			if ( other == null || other.empty() )
				return;		
			AddRange( other );
		}

		/// <summary>
		/// Add all elements from an enumerator to this list.  Null arguments are acceptable.
		/// </summary>
		/// <param name="other"></param>
		public void add_range( IEnumerable other )
		{
			if ( other == null )
				return;
			
			foreach ( Object child in other )
				Add( child );
		}		

		/// <summary>
		/// Insert all elements from another list to this instance, at the front.  Nulls arguments are acceptable; no update will be done.
		/// </summary>
		/// <param name="other"></param>
		public void add_range_front( GenericList other )
		{
			if ( other == null || other.empty() )
				return;		
			// Keeps the order of other in front of the current elements. For example, [c] with
			// other [a, b] becomes [a, b, c].
			InsertRange( 0, other );
		}
		
		/// <summary>
		/// Add the first items from a list.  Null/empty arguments are acceptable; no update will be done.
		/// </summary>
		/// <param name="other"></param>
		/// <param name="count"></param>
		public void add_range( GenericList other, int count )
		{
			if ( other == null || other.empty() )
				return;					
			// A count beyond other.size() is clipped to it. A count of zero or less adds nothing.
			for ( int i = 0; i < count && i < other.size(); i++ )
				Add( other[ i ] );
		}
		
		/// <summary>
		/// Returns true if the obj passed as an argument can be found in this list.  
		/// Comparison is done using current logic.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public bool contains( Object obj )
		{
			// Contains compares with Equals, unlike find, insert_after and insert_before, which
			// compare references.
			return Contains( obj );
		}

		public void remove( Object obj )
		{
			Remove( obj );
		}
		
		public void push_front( Object obj )
		{
			Insert( 0, obj );
		}		
		
		public void truncate( int maxlen )
		{
			// Example: with 5 elements and maxlen 3, indices 3 and 4 are removed. A negative
			// maxlen makes RemoveRange throw.
			if ( this.size() > maxlen )
				RemoveRange( maxlen, this.size() - maxlen );
		}
		
		/// <summary>
		/// Iterates through each object in the list, and if that object is Visitable, calls
		/// accept on it, with the value of visitor as an argument.
		/// </summary>
		/// <param name="visitor"></param>
		public void accept( IVisitor visitor )
		{
			if ( this.size() < 1 )
				return;
			foreach ( Object child in this )
			{
				if ( child is IVisitable )
				{
					IVisitable visitableChild = ( IVisitable ) child;
					visitableChild.accept( visitor );
				}
				// Finished is checked after each element, non-visitable ones included. A visitor
				// already finished before the call still visits the first visitable element.
				if ( visitor.getFinished() )
					return;
			}
		}

		public GenericList reversed()
		{
			GenericList newList = new GenericList( this.size() );
			Object[] arr = ToArray();

			for ( int i = arr.Length - 1; i >= 0; i-- )
				newList.push_back( arr[ i ] );
			
			return newList;
		}

		public void clear()
		{
			Clear();
		}

		public GenericList tail( int n )
		{
			GenericList tailList = new GenericList();
			// If n is at or past Count the result is empty. A negative n throws at this[n].
			for ( int i = n; i < Count; i++ )
				tailList.push_back( this[ i ] );
			return tailList;				
		}

		public void push_front_range( GenericList other )
		{
			if ( empty( other ) ) 
				return;
			InsertRange( 0, other );
		}
		
		/// <summary>
		/// Return the number of elements in this list that the counter includes in its total, stopping when the counter breaks out.
		/// This is a helper method for fetaures such as first-child, first-sibling, last-child, etc, where there is a match criteria
		/// which is evaluated per-element.
		/// </summary>
		/// <param name="counter"></param>
		/// <returns></returns>
		public int count( ListCounter counter )
		{
			int total = 0;

			if ( !empty() ) 
			{
				foreach ( Object obj in this )
				{
					// An element is counted before break_out is asked, so the element that ends
					// the loop is itself counted if it matches.
					if ( counter.include_in_total( obj ) ) 
						total++;

					if ( counter.break_out( obj ) ) 
						break;
				}
			}
			return total;
		}

		public IReadOnlyList subset( ListSelector selector )
		{
			GenericList sub = new GenericList( size() );
				
			if ( !empty() ) 
			{
				for ( int i = 0; i < size(); i++ )
				{
					Object obj = getAt( i );
					if ( selector.include_in_subset( obj ) ) 
						sub.push_back( obj );
					
					// finished() is asked after the current element is handled, so the element
					// that finishes the selector can still be in the result.
					if ( selector.finished() ) 
						break;
				}
			}
			return sub;
		}

		public void insert_after( Object after, Object insert_this )
		{
			for (int i = 0; i < Count; i++) 
			{
				// Only the first element with the same reference counts. If none matches, nothing
				// is inserted and no error is raised.
				if (ReferenceEquals(getAt(i), after)) 
				{
					Insert(i + 1, insert_this);
					return;
				}
			}
		}
		
		public void insert_before( Object before, Object insert_this )
		{
			for ( int i = 0; i < Count; i++ ) 
			{
				if ( ReferenceEquals( getAt( i ), before ) ) 
				{
					Insert( i, insert_this );
					return;
				}
			}
		}

		/// <summary>
		/// Return index of element target, otherwise return NOT_FOUND indicating x not in list.
		/// </summary>
		/// <returns></returns>
		public int find( Object target )
		{
			// Matches by reference identity, so an equal but distinct object, or a separately
			// boxed value, gives NOT_FOUND.
			for ( int i = 0; i < this.size(); i++ ) 
				if ( ReferenceEquals( target, getAt( i ) ) ) 
					return i;
			return NOT_FOUND;
		}
		
		public int getInt( int key )
		{
			// Unboxing needs the exact type, so a boxed long or double here throws
			// InvalidCastException.
			return ( int ) this[ key ];
		}

		public float getFloat( int key )
		{
			return ( float ) this[ key ];
		}		
		
		public static GenericList make2ObjectList( Object one, Object two )
		{
			GenericList list = new GenericList();
			// Null arguments are skipped, so the list has zero, one or two elements.
			if ( one != null )
				list.push_back( one );
			if ( two != null )
				list.push_back( two );
			return list;
		}

		public static GenericList make1ObjectList( Object one )
		{
			GenericList list = new GenericList();
			if ( one != null )
				list.push_back( one );
			return list;
		}		
	}
}
