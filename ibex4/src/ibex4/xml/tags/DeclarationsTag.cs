/*
 * Tag handler for declarations whose start and end callbacks do nothing.
 */
using ibex4.renderer;
using ibex4.collections;

namespace ibex4.xml.tags {
	internal  class DeclarationsTag : Tag
	{
		public override void start(RenderingContext rc, XMLContext context, GenericMap attrs)
		{

		}
		public override void end(RenderingContext rc, XMLContext context)
		{

		}
	}

}
