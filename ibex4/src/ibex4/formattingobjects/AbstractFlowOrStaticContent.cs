/*
 * Base for flow and static-content objects; each subclass must say through empty() whether it
 * holds content.
 */
using ibex4.interfaces;
using ibex4.renderer;


namespace ibex4.formattingobjects
{
	using ibex4.logical;

	
	abstract class AbstractFlowOrStaticContent : ObjectWithAttributes
	{

		public AbstractFlowOrStaticContent (RenderingContext rc)
		: base (rc)
		{
		}

		// of relevance to outputting flows
		public abstract bool empty();
	}

}
