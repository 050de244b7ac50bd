/*
 * Adds no members to GenericMap, only a distinct type.
 */
using ibex4.collections;

namespace ibex4.renderer
{
	internal class PendingFootnoteMap : GenericMap
	{
	}
}
