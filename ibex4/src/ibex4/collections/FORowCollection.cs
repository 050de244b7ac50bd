/*
 * A doubly linked list of table rows, tracked through head and tail nodes, a node count and a
 * version counter. Rows are added at either end with push_back or push_front and removed by
 * position, from either end, or by reference. Positional lookups and removals walk node links from
 * the head, so their cost grows with the index. Clone copies each row through its own Clone and
 * appends it to a new list in the same order. getPreceedingRows finds a row by reference and walks
 * backwards to collect the rows before it.
 */
using System;
using System.Collections;

using ibex4.interfaces;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;

namespace ibex4.collections
{
	internal class FORowCollection : ICloneable, IVisitable
	{
		/// <summary>
		/// Kept equal to the number of linked nodes; methods use it to choose between the
		/// single-node path and the general unlinking path.
		/// </summary>
		private int _count;
		/// <summary>
		/// Incremented by push_back, push_front, RemoveFirst, RemoveLast and RemoveAt.
		/// </summary>
		private int _version;
		private FORowCollectionNode _start;
		private FORowCollectionNode _end;
		
		public object Clone()
		{
			FORowCollection clone = new FORowCollection();
			if ( _count > 0 )
			{
				// walk the linked list
				for( FORowCollectionNode ptr = _start; ptr != null; ptr = ptr.next )
				{
					FOTableRow cloneRow =(FOTableRow)ptr.ptr.Clone();
					clone.push_back( cloneRow );
				}
			}
			
			return clone;
		}

		public FOTableRow get( int index )
		{
			// Only the upper bound is checked; the node is then reached by following index next
			// links from the head.
			if ( _count <= index )
				throw new ibex4.exceptions.IbexException( "rowcollection index out of range, requested index " + index + " size is " + _count );

			FORowCollectionNode ptr = _start;
			for ( int i = 0; i < index; i++ )
				ptr = ptr.next;
												
			return ptr.ptr;
		}

		public FOTableRow last()
		{
			// An empty list gives null here, whereas RemoveFirst and RemoveLast throw.
			if ( _count == 0 )
				return null;

			return _end.ptr;
		}
		
		public FORowCollectionNode start(){ return _start; }
		public FORowCollectionNode end(){ return _end; }

		public FOTableRow first()
		{
			if ( _count == 0 )
				return null;

			return _start.ptr;
		}

		public bool isEmpty(){ return _count == 0; }
		public int size(){ return _count; }

		public FOTableRow RemoveFirst()
		{			
			if ( _start == null )
				throw new Exception( "RemoveFirst called on empty list" );
			
			FOTableRow ptr = null;
			// With one node both ends must be cleared together, because the general branch would
			// advance _start to null and then dereference it.
			if ( _count == 1 )
			{
				ptr = _start.ptr;
				_start = _end = null;
				_count = 0;
			}
			else
			{
				ptr = _start.ptr;
				_start = _start.next;
				// Clearing the back link leaves the new head with no predecessor.
				_start.prev = null;
				_count --;
			}

			++_version;
			
			return ptr;
		}

		public FOTableRow RemoveLast()
		{			
			if ( _start == null )
				throw new Exception( "RemoveLast called on empty list" );
			
			FOTableRow ptr = null;
			if ( _count == 1 )
			{
				ptr = _start.ptr;
				_start = _end = null;
				_count = 0;
			}
			else
			{
				ptr = _end.ptr;
				_end = _end.prev;
				_end.next = null;
				_count --;
			}

			++_version;

			return ptr;
		}

		public void RemoveAt( int index )
		{
			if ( _start == null ) 
				return;

			// The first and last positions go through RemoveFirst and RemoveLast so that _start
			// and _end stay correct. With 3 rows, index 2 goes to RemoveLast and index 1 is
			// unlinked in the middle.
			if ( index == 0 )
			{
				RemoveFirst();
			}
			else if( index + 1 == _count )
			{
				RemoveLast();
			}
			else
			{
				FORowCollectionNode ptr = _start;
				if ( ptr != null )
				{
					bool found = true;
					// The walk stops with found set to false if the list ends before reaching
					// index.
					for ( int i = 0; i < index; i++ )
					{
						ptr = ptr.next;
						if ( ptr == null )
						{
							found = false;
							break;
						}
					}
					if ( found && ptr != null )
					{
						if ( ptr.next == null )
						{
							// (removing last node...)
							FORowCollectionNode newEnd = ptr.prev;
							newEnd.next = null;
							_end = newEnd;
						}
						else
						{
							// (removing a middle node)
							FORowCollectionNode newPrev= ptr.prev;
							newPrev.next = ptr.next;
							ptr.next.prev = newPrev;
						}
						_count --;
					}
				}
			}

			++_version;
		}

		public void remove( FOTableRow row )
		{
			if ( row == null )
				return;

			if ( _count == 0 )
				return;

			// A single-element list goes through RemoveFirst only when it holds the given
			// row.
			if ( _count == 1 )
			{
				// Rows are matched by reference, here and in the loop below.
				if ( _start.ptr == row )
					RemoveFirst();
				return;
			}
			for ( FORowCollectionNode ptr = _start; ptr != null; ptr = ptr.next )
			{				
				if ( ptr.ptr == row )
				{
					// Only the first matching node is unlinked. Each of the four checks patches
					// one side, so head, tail and middle nodes share this code.
					if ( ptr.prev != null )
						ptr.prev.next = ptr.next;
					if ( _end == ptr )
						_end = ptr.prev;
					if ( ptr.next != null )
						ptr.next.prev = ptr.prev;
					if ( _start == ptr )
						_start = ptr.next;
					
					_count --;
					return;
				}
			}
		}
		
		public int push_back( FOTableRow value )
		{
			FORowCollectionNode node = new FORowCollectionNode();
			node.ptr = value;
			// On an empty list the new node becomes both head and tail.
			if ( _start == null )
			{
				_start = _end = node;
				_count = 1;
			}
			else
			{
				_end.next = node;
				node.prev = _end;
				_end = node;
				_count ++;
			}

			++_version;
			return _count;
		}
		
		public int push_front( FOTableRow value )
		{
			FORowCollectionNode node = new FORowCollectionNode();
			node.ptr = value;
			if ( _start == null )
			{
				_start = _end = node;
				_count = 1;
			}
			else
			{
				_start.prev = node;
				node.next = _start;
				_start = node;
				_count ++;
			}
			++_version;
			return _count;
		}

		public IList getArrayList()
		{
			// Builds a new list from the current rows in order, so later changes to the collection
			// don't change it.
			ArrayList newList = new ArrayList( size() );
			for ( FORowCollectionNode ptr = _start; ptr != null; ptr = ptr.next )
			{
				newList.Add( ptr.ptr );
			}
			return newList;
		}
		public GenericList getGenericList()
		{
			GenericList newList = new GenericList( size() );
			for ( FORowCollectionNode ptr = _start; ptr != null; ptr = ptr.next )
			{
				newList.Add( ptr.ptr );
			}
			return newList;
		}
		
		#region -- IAcceptVisitors

		public void accept( IVisitor visitor )
		{
			for ( FORowCollectionNode ptr = _start; ptr != null; ptr = ptr.next )
			{
				// Null rows are skipped rather than visited.
				if ( ptr.ptr != null )
					ptr.ptr.accept( visitor );
			}
		}

		#endregion

		/// <summary>
		/// Returns up to numToFetch rows just before target, in list order. For A,B,C,D with target
		/// D and numToFetch 2, the result is [B,C]. An unknown target gives an empty array.
		/// </summary>
		public FOTableRow[] getPreceedingRows( FOTableRow target, int numToFetch )
		{
			// find our place in the collection.
			FORowCollectionNode tmpPtr = _start;
			FORowCollectionNode targetPtr = null;
			int index = 0;
			while ( tmpPtr != null )
			{
			if ( tmpPtr.ptr != null
			&& Object.ReferenceEquals( tmpPtr.ptr, target ) )
			{
			targetPtr = tmpPtr;
			break;
			}
			tmpPtr = tmpPtr.next;
			++index;
			}
			if ( targetPtr == null )
			return new FOTableRow[]{};

			// index is the number of rows before target, so the result never asks for more rows
			// than exist.
			int numToReturn = System.Math.Min( index, numToFetch );
			FOTableRow[] rows = new FOTableRow[ numToReturn ];
	
			for ( int i = 0; i < numToReturn; i++ )
			{
			if ( tmpPtr == null )
			break;

			tmpPtr = tmpPtr.prev;

			if ( tmpPtr == null )
			break;

			// Filling from the back puts the earliest row at position 0.
			rows[numToReturn - 1 - i] = tmpPtr.ptr;
			}
			return rows;
		}
	}
}
