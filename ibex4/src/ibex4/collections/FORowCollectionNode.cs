/*
 * Node of a doubly linked list of table rows: ptr holds the row, next and prev link to its
 * neighbours.
 */
namespace ibex4.collections
{
	using ibex4.formattingobjects;
	using ibex4.formattingobjects.tables;

	class FORowCollectionNode
	{
		public FOTableRow ptr;
		public FORowCollectionNode next;
		public FORowCollectionNode prev;
	}
}
