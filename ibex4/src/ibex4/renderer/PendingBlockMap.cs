/*
 * A GenericMap under its own type name, adding no members.
 */
using ibex4.collections;

namespace ibex4.renderer
{
	internal class PendingBlockMap : GenericMap
	{
	}
}
