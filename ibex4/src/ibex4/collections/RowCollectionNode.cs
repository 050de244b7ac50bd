namespace ibex4.collections
{
    /// <summary>
    /// Node of a doubly linked list of table rows; next and prev link the nodes in both directions.
    /// </summary>
    internal class RowCollectionNode
    {

	public RowCollectionNode()
	{
	}

	/** reference to the actual object */
	public ibex4.formattingobjects.tables.FOTableRow row_ptr;

	/** reference to the next node object */
	public RowCollectionNode next;

	/** reference to the prev node object */
	public RowCollectionNode prev;
    }
}
