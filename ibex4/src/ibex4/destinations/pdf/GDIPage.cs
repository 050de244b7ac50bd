/*
 * Wraps the single LogicalPage given to the constructor. The page is stored only there, and
 * nothing else is kept.
 */
using ibex4.utils;
using ibex4.constants;
using ibex4.logical;
using ibex4.renderer;
using ibex4.interfaces;
using ibex4.fonts;
using ibex4.exceptions;
namespace ibex4.destinations.pdf
{
	//--------------------------------------------------------------------
	// Class GDIPage
	//--------------------------------------------------------------------
	class GDIPage
	{
		private LogicalPage _logicalPage;

		//--------------------------------------------------------------------

		public GDIPage(LogicalPage page)
		{
			this._logicalPage = page;
		}
	}
}
