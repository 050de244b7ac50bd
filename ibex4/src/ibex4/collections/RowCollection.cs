namespace ibex4.collections
{
  using System;
  using System.Collections;
  using ibex4.formattingobjects;
  using ibex4.exceptions;
  /// <summary> This is an ibex optimized linked-list of table elements (TableRows). This
  /// is used internally to keep track of the document tree (body, header, footer) as
  /// we decide how to split up the table
  /// </summary>
  internal class RowCollection : System.ICloneable, ibex4.interfaces.IVisitable
  {
	  /// <summary>
	  /// _count always equals the number of nodes from _start to _end. _start and _end are both
	  /// null exactly when the list is empty.
	  /// </summary>
	  private int _count;
	  private int _version;
	  private RowCollectionNode _start;
	  private RowCollectionNode _end;

	  #region method Clone

	  /// <summary> Copies the RowCollection</summary>
	  /// <returns> a copied RowCollection</returns>
	  /// <seealso cref="Clone" />
	  public System.Object Clone()
	  {
		  // create the new RowCollection
		  RowCollection newcollection = new RowCollection();

		  // only Clone the rows if there are any
		  if (_count > 0)
		  {
			  // iterate through all the FOTableRows and Clone each one
			  // starting at the beginning, i.e. _start
			  RowCollectionNode runner = _start;
			  // Each row is cloned, so the copy shares no rows or nodes with this list. push_back
			  // keeps the original order.
			  while (runner != null)
			  {
				  // cast the Clone to a FOTableRow
				  formattingobjects.tables.FOTableRow row_clone = (formattingobjects.tables.FOTableRow)runner.row_ptr.Clone();
				  newcollection.push_back(row_clone);
				  runner = runner.next;
			  }
		  }
		  return newcollection;
	  }
	  #endregion


	  /// <summary> Returns the row at the given position</summary>
	  /// <param name="index">which row you want
	  /// </param>
	  public formattingobjects.tables.FOTableRow get(int index)
	  {
		  if (_count <= index)
		  {
			  throw new IbexException("rowcollection index out of range, requested index " + index + " size is " + _count);
		  }

		  // Every call walks from the head, so reading all rows through get costs time quadratic
		  // in the row count. Walking start() and next visits each node once.
		  RowCollectionNode runner = _start;
		  for (int i = 0; i < index; i++)
		  {
			  runner = runner.next;
		  }
		  return runner.row_ptr;
	  }

	  /// <summary>
	  /// Returns null when empty, where remove_last throws.
	  /// </summary>
	  public formattingobjects.tables.FOTableRow last()
	  {
		  if (_count == 0)
		  {
			  return null;
		  }
		  return _end.row_ptr;
	  }

	  public RowCollectionNode last_node()
	  {
		  if (_count == 0)
		  {
			  return null;
		  }
		  return _end;
	  }

	  /// <summary>
	  /// Null when empty; follow node.next until it is null.
	  /// </summary>
	  public RowCollectionNode start()
	  {
		  return _start;
	  }

	  public RowCollectionNode end()
	  {
		  return _end;
	  }

	  public formattingobjects.tables.FOTableRow first()
	  {
		  if (_count == 0)
		  {
			  return null;
		  }
		  return _start.row_ptr;
	  }

	  public bool empty()
	  {
		  return _count == 0;
	  }

	  public int size()
	  {
		  return _count;
	  }

	  /// <summary> remove_first - remove the first row from the collection
	  /// 
	  /// </summary>
	  /// <returns> the removed row
	  /// </returns>
	  public formattingobjects.tables.FOTableRow remove_first()
	  {
		  if (_start == null)
		  {
			  throw new System.Exception("remove_first called on empty list");
		  }

		  formattingobjects.tables.FOTableRow row_ptr = null;
		  if (_count == 1)
		  {
			  row_ptr = _start.row_ptr;
			  _start = _end = null;
			  _count = 0;
		  }
		  else
		  {
			  row_ptr = _start.row_ptr;
			  _start = _start.next;
			  // The new head must drop its back link, otherwise walks through prev, as in
			  // getPreceedingRows, would reach the removed node.
			  _start.prev = null;
			  _count--;
		  }
		  _version++;
		  return row_ptr;
	  }

	  /// <summary> remove_last - remove the last row from the collection
	  /// 
	  /// </summary>
	  /// <returns> the removed row
	  /// </returns>
	  public formattingobjects.tables.FOTableRow remove_last()
	  {
		  if (_start == null)
		  {
			  throw new System.Exception("remove_last called on empty list");
		  }

		  formattingobjects.tables.FOTableRow row_ptr = null;
		  if (_count == 1)
		  {
			  // With one node, _start and _end are the same node, so either holds the row.
			  row_ptr = _start.row_ptr;
			  _start = _end = null;
			  _count = 0;
		  }
		  else
		  {
			  row_ptr = _end.row_ptr;
			  // The new tail's forward link is cut so forward walks stop here.
			  _end = _end.prev;
			  _end.next = null;
			  _count--;
		  }
		  _version++;
		  return row_ptr;
	  }

	  /// <summary>
	  /// Index 0 and the last index go through remove_first and remove_last; other indexes are
	  /// unlinked here. An index at or past the count walks off the end and leaves the list
	  /// unchanged, though _version is still bumped. An empty list returns before the bump.
	  /// </summary>
	  public void  RemoveAt(int index)
	  {
		  if (_start == null)
		  {
			  return ;
		  }

		  if (index == 0)
		  {
			  remove_first();
		  }
		  else if (index + 1 == _count)
		  {
			  remove_last();
		  }
		  else
		  {
			  // start at the beginning
			  RowCollectionNode node, prev;
			  node = _start;

			  // keep track of the success of the index search
			  bool found_index = true;

			  // keep incrementing to iterate
			  // through the linked list
			  for (int i = 0; i < index; i++)
			  {
				  // Move to the next and check to make sure
				  // that it is not null, since this means
				  // that we are at the end and there isn't
				  // a node here
				  node = node.next;
				  if (node == null)
				  {
					  // since we didn't find it, set our found variable
					  // to false. Then, break out of the for loop
					  found_index = false;
					  break;
				  }
			  }

			  if (found_index)
			  {
				  if (node == null)
				  {
					  // this is outside of the range of the collection
					  // so do nothing
				  }
				  // but, in the case of the last node, we have to 
				  // make sure that we take care of setting the 
				  // reference of the end of the collection
				  else if (node.next == null)
				  {
					  // grab the node previous
					  prev = node.prev;
					  // set the node we are going to remove's previous
					  // value of next to null
					  prev.next = null;
					  // set the end of our collection to the previous
					  // node that we grabbed
					  _end = prev;
				  }
				  else
				  {
					  // grab the node previous
					  prev = node.prev;
					  // change that node previous's next pointer
					  // to the next of our node, even if the
					  // pointer it's next is null
					  prev.next = node.next;
					  // link the next node back to the previous node
					  node.next.prev = prev;
				  }

				  // decrement the size;
				  _count--;
			  }
		  }

		  _version++;
	  }

	  public void  remove(formattingobjects.tables.FOTableRow row)
	  {
		  if (row == null)
		  {
			  return ;
		  }

		  if (_count == 0)
		  {
			  return ;
		  }

		  if (_count == 1)
		  {
			  if (_start.row_ptr == row)
			  {
				  remove_first();
			  }
			  return ;
		  }

		  // if we are here, we know that we have more than one
		  // node
		  for (RowCollectionNode node = _start; node != null; node = node.next)
		  {
			  // Rows match by reference, not by Equals, and only the first occurrence is unlinked.
			  if ((System.Object) node.row_ptr == (System.Object) row)
			  {
				  // reset the previous node's next pointer
				  if (node.prev != null)
				  {
					  // move the prev node's next pointer to the
					  // node after this node
					  node.prev.next = node.next;
				  }

				  // check the end of our row collection
				  if ((System.Object) _end == (System.Object) node)
				  {
					  // For the tail, node.prev becomes the new end; that is null when node was
					  // also the head.
					  _end = node.prev;
				  }

				  // check the next node
				  if (node.next != null)
				  {
					  // set the previous pointer for the next node to
					  // this node's previous pointer, even if it's null
					  node.next.prev = node.prev;
				  }

				  // check the start of our row collection
				  if ((System.Object) _start == (System.Object) node)
				  {
					  _start = node.next;
				  }

				  // decrement the size
				  _count--;

				  // since we found our match
				  return ;
			  }
		  }
	  }

	  /// <summary> push_back - add element to tail of collection
	  /// 
	  /// </summary>
	  /// <param name="value">the row to add
	  /// </param>
	  public int push_back(formattingobjects.tables.FOTableRow value)
	  {
		  RowCollectionNode newnode = new RowCollectionNode();
		  newnode.row_ptr = value;

		  // A null _start marks an empty list, and the new node becomes both head and tail.
		  if (_start == null)
		  {
			  _start = _end = newnode;
			  _count = 1;
		  }
		  else
		  {
			  _end.next = newnode;
			  newnode.prev = _end;
			  _end = newnode;
			  _count++;
		  }
		  _version++;
		  // Returns the count after the append.
		  return (_count);
	  }

	  /// <summary> push_front - add element to head of collection
	  /// 
	  /// </summary>
	  /// <param name="value">the row to add
	  /// </param>
	  public int push_front(formattingobjects.tables.FOTableRow value)
	  {
		  RowCollectionNode newnode = new RowCollectionNode();
		  newnode.row_ptr = value;

		  if (_start == null)
		  {
			  _start = _end = newnode;
			  _count = 1;
		  }
		  else
		  {
			  _start.prev = newnode;
			  newnode.next = _start;
			  _start = newnode;
			  _count++;
		  }
		  _version++;
		  return (_count);
	  }

	  /// <summary> return the ArrayList</summary>
	  /// <returns> The arrayList value</returns>
	  public IList getArrayList()
	  {
		  // A snapshot: later changes to this list do not show in the returned list.
		  ArrayList AList = new ArrayList(size());

		  for (RowCollectionNode runner = _start; runner != null; runner = runner.next)
		  {
			  AList.Add(runner.row_ptr);
		  }
		  return AList;
	  }

	  public ibex4.collections.GenericList getGenericList()
	  {
		  ibex4.collections.GenericList l = new ibex4.collections.GenericList(this.size());

		  for (ibex4.collections.RowCollectionNode x = this._start; x != null; x = x.next)
		  {
			  l.push_back(x.row_ptr);
		  }
		  return l;
	  }

	  #region IVisitable Members

	  public void accept(ibex4.interfaces.IVisitor visitor)
	  {
		  for(RowCollectionNode  node = _start; node != null; node = node.next)
		  {
			  // Null rows are skipped. The walk stops right after the row during which the visitor
			  // reports that it has finished.
			  if(node.row_ptr!=null)
			  {
				  ((ibex4.interfaces.IVisitable)node.row_ptr).accept(visitor);
				  if ( visitor.getFinished() )
				  {
					  return ;
				  }
			  }
		  }
	  }
	  #endregion

	  #region tagging support
	  /// <summary>
	  /// Returns up to numToFetch rows immediately before target, in list order, without target
	  /// itself. Example: rows A, B, C, D with target D and numToFetch 2: D is at position 3, size
	  /// is min(3, 2) = 2, and the result is [B, C]. A target that is absent or first gives an
	  /// empty array.
	  /// </summary>
	  public formattingobjects.tables.FOTableRow[] getPreceedingRows(
		  formattingobjects.tables.FOTableRow target,
		  int numToFetch)
	  {
		  RowCollectionNode node = _start;
		  RowCollectionNode targetNode = null;
		  int requiredPosInFrames = 0;

		  while(node != null)
		  {
			  if(node.row_ptr != null && object.ReferenceEquals(node.row_ptr, target))
			  {
				  targetNode = node;
				  break;
			  }
			  node = node.next;
			  ++requiredPosInFrames;
		  }
		  if(targetNode == null)
		  {
			  return new formattingobjects.tables.FOTableRow[0];
		  }

		  int size = System.Math.Min(requiredPosInFrames, numToFetch);
		  formattingobjects.tables.FOTableRow[] thelist = new
			  formattingobjects.tables.FOTableRow[size];

		  for(int i = 0; i < size; ++i)
		  {
			  if(node == null)
			  {
				  break;
			  }
			  // The walk steps back before storing, so target is never included. Slots are filled
			  // from the end so the result stays in list order.
			  node = node.prev;
			  if(node == null)
			  {
				  break;
			  }
			  thelist[size - 1 - i] = node.row_ptr;
		  }
		  return thelist;
	  }

	  /// <summary> Gets the rowsToEndOfTable attribute of the RowCollection object</summary>
	  /// <param name="rowCellStartsIn">a row element
	  /// </param>
	  /// <returns> how many rows to the end of the body
	  /// </returns>
	  public int getRowsToEndOfTable(formattingobjects.tables.FOTableRow rowCellStartsIn)
	  {
		  int rowsToEnd = 0;
		  bool foundRow = false;

		  // don't iterated if there are no rows
		  if (_count == 0)
		  {
			  return 0;
		  }

		  // iterate through and look for the row
		  for (RowCollectionNode node = _start; node != null; node = node.next)
		  {
			  // Counts the matching row, by reference, and every row after it. Example: five rows
			  // with the match at position 1 give 4. A row not in the list gives 0.
			  if (object.ReferenceEquals((System.Object) node.row_ptr, (System.Object) rowCellStartsIn))
			  {
				  foundRow = true;
			  }

			  // start incrementing if we found the row
			  if (foundRow)
			  {
				  rowsToEnd++;
			  }
		  }

		  return rowsToEnd;
	  }
	  #endregion
  }
}
