
/*
 * Factory pair for PDF output. createAppropriateRenderingContext builds a RenderingContext from a
 * fresh PDF object numberer, a new Assembler and the document's font factory. getDestination wraps
 * a given context in a Destination_PDF. getDestination needs a context, such as the one the first
 * method returns.
 */
using ibex4.renderer;
using ibex4.collections;

using ibex4.logical;
using ibex4.formattingobjects;

using ibex4.logging;

using ibex4.exceptions;

using ibex4.constants;

using ibex4.utils.helpers;

using ibex4.destinations.pdf;
using ibex4.destinations.pdf.primitives;
namespace ibex4.destinations {
	internal abstract class DestinationManager
	{
		public    abstract RenderingContext createAppropriateRenderingContext(DocumentBase document);
		public    abstract Destination      getDestination                    (RenderingContext rc);
	}

	internal  class DestinationManager_PDF : DestinationManager
	{
		public override RenderingContext createAppropriateRenderingContext(DocumentBase document)
		{							
			// Each call builds a new ObjectNumberer and a new Assembler, so contexts created here
			// share neither. The document must be non-null, because its font factory is read.
			return new RenderingContext                 (new destinations.pdf.ObjectNumberer(), document, null, null, new ibex4.renderer.Assembler(), document.getFontFactory());
		}												
														
		public override Destination      getDestination(RenderingContext rc)
		{
			return new destinations.pdf.Destination_PDF(rc);
		}
	}
}
