/*
 * A form XObject that carries a deferred line together with its logical page number and the inline
 * width allocated to the line's parent at construction time. It reports that it uses fonts, but
 * its font enumeration adds nothing.
 */
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.renderer;
using ibex4.collections;

namespace ibex4.destinations.pdf
{
	internal class PDFDeferredLineXObject : FormXObject, IEnumerateUsedFonts
	{
		/// <summary>
		/// Fixed at 0 for every instance.
		/// </summary>
		private const int _physical_page_number = 0;
		private int  _logical_page_number;

		private FOLine _deferred_line;
		private int _saved_width_mps;	

		public PDFDeferredLineXObject(int logical, int objnumber, FOLine line):base(objnumber)
		{
			_logical_page_number = logical;
			_deferred_line = line;
			// If the line has no parent, the saved width keeps its default value of 0.
			if (line.getParent() != null)
			{
				_saved_width_mps = line.getParent().allocation_inline_progression_dimension;
			}
		}

		protected override bool getUsesFonts()
		{
			return true;
		}

		/// <summary>
		/// Leaves putHere unchanged.
		/// </summary>
		public void getFonts(RenderingContext rc, GenericMap putHere)
		{
		}

		public FOLine getDeferredLine()
		{
			return _deferred_line;
		}

		public int getLogicalPageNumber()
		{
			return _logical_page_number;
		}

		public int getPhysicalPageNumber()
		{
			return _physical_page_number;
		}

		public int getSavedWidthMps()
		{
			return _saved_width_mps;
		}
	}
}
