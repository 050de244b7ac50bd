/*
 * Declares a GenericMap subclass in the tables namespace with no members.
 */
namespace ibex4.formattingobjects.tables
{
    internal class CharToCellListMap : ibex4.collections.GenericMap
    {
    }
}
