/*
 * A list type for FOTableCell objects that declares no members of its own.
 */
namespace ibex4.destinations.pdf.writers
{
	using ibex4.formattingobjects;
	using ibex4.formattingobjects.tables;
	
	class UpperCellList:GListBase<FOTableCell>
	{
	}
}
