/*
 * Describes an fo:table-column. It holds a zero-based column number and a proportion value that
 * callers set and read back. Its border and background drawing goes through the rendering
 * context's border and background creators. Before drawing, a transparent COLOR is replaced by the
 * parent table's COLOR.
 */
using System;
using xslfo.constants;
using xslfo.utils.creators;
using xslfo.renderer;
using xslfo.collections;
using xslfo.layout;
using torbera.logging;
using xslfo.destinations.pdf.writers;
using xslfo.visitors;
using xslfo.access;
using xslfo.interfaces;
using xslfo.logical;
using xslfo.xml;
using xslfo.utils;
using xslfo.color;
namespace xslfo.formattingobjects
{
	/// <summary><c>fo:table-column</c> formatter</summary>
	internal class FOTableColumn : ObjectWithAttributes, ICloneable, AnObjectWithBorders
	{
		private const short COLOR = 27;

		private int _proportion;
		private int _correctColumnNumber;

		public FOTableColumn(RenderingContext rc) : base(rc)
		{
		}


		public override object Clone()
		{
			return base.Clone();
		}

		public int getCorrectColumnNumberZeroBased()
		{
			return _correctColumnNumber;
		}


		public void setCorrectColumnNumberZeroBased(int old)
		{
			_correctColumnNumber = old;
		}


		public override void recalcOwnBPDAfterLockCheck(RenderingContext rc)
		{
		}


		public override bool isReferenceArea()
		{
			return true;
		}

		
		public void getBorders(RenderingContext rc, SegmentListHolder append, GenericList putBackgroundImagesHere, bool backgroundOnly)
		{
			// If the column's COLOR is transparent and its parent is an FOTable whose COLOR is not
			// transparent, the table's color is written onto the column with setAttribute. That
			// change stays, so later calls find the copied color already set.
			FOColour existingcolor = get(COLOR).getColor(this);
			if (existingcolor.isTransparent()){
				ObjectWithAttributes parent=getParent();
				if (parent is FOTable){
					FOTable parenttable=(FOTable) parent;
					FOColour tableoc=parenttable.get(COLOR).getColor(parenttable);
					if (!tableoc.isTransparent()){
						setAttribute(COLOR, tableoc);
					}
				}
			}
			BorderCreator bc = rc.getBorderCreator(this, (AReferenceArea) this, traits, append);
			BackgroundCreator bkgr = rc.getBackgroundCreator(this, (AReferenceArea) this, traits, append, putBackgroundImagesHere);

			bc.createBorders(rc, this, true);
			bkgr.createBackground(rc, this, backgroundOnly);
		}

		public override void dumpPosition()
		{
			
		}

		/// <summary>
		/// The value is stored as given, with no range check.
		/// </summary>
		public void setProportion(int value)
		{
			_proportion = value;
		}

		public int getProportion()
		{
			return _proportion;
		}

	}

}
