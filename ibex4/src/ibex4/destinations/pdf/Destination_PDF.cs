/*
 * Ties PDF output into rendering: it builds one Catalog, registers it on the rendering context,
 * and hands each logical page to it.
 */
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.destinations.pdf
{
	internal class Destination_PDF : Destination
	{
		private Catalog _catalog;

		public Destination_PDF(RenderingContext rc) : base(rc)
		{
			_catalog = new Catalog(rc);
			rc.setCatalog(_catalog);
		}

		public override void addLogicalPageImpl(LogicalPage logicalPage)
		{
			_catalog.addPage(getRC(), logicalPage);
		}
	}
}
