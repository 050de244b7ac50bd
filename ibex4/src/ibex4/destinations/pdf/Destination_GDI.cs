/*
 * Collects one GDIPage for each logical page passed to addLogicalPageImpl and keeps them in the
 * order they arrive. Callers fetch a page back by its 1-based number or ask how many there are.
 */
using System;
using ibex4.logical;
using ibex4.renderer;
using ibex4.collections;
using ibex4.exceptions;
namespace ibex4.destinations.pdf
{
	//--------------------------------------------------------------------
	// Class Destination_GDI
	// 
	// responsible for collating pages for the output document
	//--------------------------------------------------------------------
	class Destination_GDI : Destination
	{
		/// <summary>
		/// Pages in the order they were added. Index 0 holds page 1.
		/// </summary>
		GenericList _pages = new GenericList();
		//--------------------------------------------------------------------

		public Destination_GDI(RenderingContext rc):base(rc)
		{
		}

		//--------------------------------------------------------------------

		public override void addLogicalPageImpl(LogicalPage logicalPage)
		{
			GDIPage gdiPage = new GDIPage(logicalPage);
			this._pages.push_back(gdiPage);
			
		}

		//--------------------------------------------------------------------

		public GDIPage getLogicalPage(int pageNumber)
		{
            // Page numbers start at 1. With 3 pages, number 3 maps to index 2, while 0 or 4 give
            // null instead of an exception.
            if (pageNumber < 1 || pageNumber > this._pages.Count)
            {
                return null;
            }
			return (GDIPage)this._pages[pageNumber-1];
		}

		//--------------------------------------------------------------------

		public int getPageCount()
		{
			return this._pages.Count;
		}

	}
}
