/*
 * A PDF document implementation that passes a new font factory and the PDF destination manager to
 * its base.
 */
using ibex4.fonts;
using ibex4.destinations;
using ibex4.destinations.pdf;
using ibex4.interfaces;

namespace ibex4.logical
{
	internal class FODocumentImpl_PDF : FODocument_Implementation, IFODocument
	{
		public FODocumentImpl_PDF():base(new FontFactory(), new DestinationManager_PDF())
		{
		}
	}
}
