/*
 * Declares a table type with no members or behaviour.
 */
namespace ibex4.fonts.truetype.tables
{
	internal class Table
	{
	}
}
