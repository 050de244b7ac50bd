/*
 * Another GenericMap subclass in the tables namespace, adding nothing of its own.
 */
namespace ibex4.formattingobjects.tables
{
    internal class IntToCellListMap : ibex4.collections.GenericMap
    {
    }
}
