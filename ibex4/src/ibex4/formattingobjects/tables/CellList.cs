/*
 * Declares CellList, an empty subclass of GenericList with no members.
 */
namespace ibex4.formattingobjects.tables
{
	internal class CellList : ibex4.collections.GenericList
	{
	}
}
