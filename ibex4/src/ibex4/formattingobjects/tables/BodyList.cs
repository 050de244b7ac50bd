/*
 * Declares BodyList, an empty subclass of GenericList with no members.
 */
namespace ibex4.formattingobjects.tables
{
	internal class BodyList : ibex4.collections.GenericList
	{
	}
}
