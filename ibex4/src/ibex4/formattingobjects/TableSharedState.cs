/*
 * Holds one shared list, markersOnPriorPages, which the constructor leaves null.
 */
using ibex4.collections;

namespace ibex4.formattingobjects
{
	internal class TableSharedState
	{
		public GenericList markersOnPriorPages;

		public TableSharedState()
		{
		}
	}
}
