/*
 * Routes logical pages into a PDF catalog. The constructor creates one catalog and registers it on
 * the rendering context, and each added page is passed to that catalog.
 */
using xslfo.logical;
using xslfo.renderer.states.logical;
using torbera.destinations;
using xslfo.renderer;
using torbera.exceptions;

namespace torbera.destinations.pdf
{
	/// <summary>
	/// Summary description for PDFDestination.
	/// </summary>
    internal class PDFDestination : Destination
	{
		private Catalog _catalog;

		public PDFDestination(RenderingContext rc): base(rc)
		{
			_catalog = new Catalog(rc);
			rc.setCatalog(_catalog);
		}

		public override void addLogicalPageImpl(LogicalPage logicalPage)
		{
			_catalog.addPage (getRC(), logicalPage);
		}
	}
}
