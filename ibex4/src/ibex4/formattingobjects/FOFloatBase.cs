/*
 * Base for floats, holding two views of the side: the float_style enum used for placement, and the
 * specified style string as written. The string tests report the start, end, inside and outside
 * keywords, while the enum tests drive the effective side. Inside and outside resolve to left or
 * right from whether the logical page number is odd, so getEffectiveSide needs the
 * RenderingContext of the page being laid out. The anchor links the float to the element that
 * marks where it appears in the flow.
 */
using System;
using ibex4.renderer;
using ibex4.layout;
using ibex4.interfaces;
using ibex4.regions;
using ibex4.constants;
using ibex4.logical;
using ibex4.collections;

namespace ibex4.formattingobjects 
{
	/// <summary>
	/// Summary description for FOFloatBase.
	/// </summary>
	abstract class FOFloatBase : BlockWithBlockLevelChildren, IOutOfLineElement
	{
		/// <summary>
		/// Can be changed later by setFloatStyle, so it may differ from _specified_style.
		/// </summary>
		private float_style _style;
		private string _specified_style;
		private IFloatAnchor _anchor;

		public FOFloatBase(RenderingContext rc, float_style astyle, string specified_style)
			: base(rc)
		{
			this._style = astyle;
			this._specified_style = specified_style;
		}

		public bool getIsStartFloat()
		{
			// Reads the specified string, not the enum: "left" and "start" both count as start.
			return ("left".Equals(_specified_style) || "start".Equals(_specified_style));
		}

		public bool getIsEndFloat()
		{
			return ("right".Equals(_specified_style) || "end".Equals(_specified_style));
		}
		
		public bool getIsInsideFloat()
		{
			return "inside".Equals(_specified_style);
		}

		public bool getIsOutsideFloat()
		{
			return "outside".Equals(_specified_style);
		}

		public bool getIsSideFloat()
		{
			return (getIsStartFloat() || getIsEndFloat());
		}

		public float_style getFloatStyle()
		{
			return this._style;
		}

		private bool getIsLeft()
		{
			return (this._style == float_style.left);
		}

		private bool getIsRight()
		{
			return (this._style == float_style.right);
		}

		public bool getIsInside()
		{
			return (this._style == float_style.inside);
		}

		public bool getIsOutside()
		{
			return (this._style == float_style.outside);
		}

		public void setFloatStyle(float_style style)
		{
			this._style = style;
		}

		public IFloatAnchor getAnchor()
		{
			return this._anchor;
		}

		public void setAnchor(IFloatAnchor anchor)
		{
			this._anchor = anchor;
		}

		/// <summary>
		/// Odd pages treat inside as left; even pages treat outside as left. Example: inside on
		/// page 3 gives true, on page 4 gives false.
		/// </summary>
		public bool getIsEffectivelyLeft(RenderingContext rc)
		{
			bool retval = false;
			if(getIsLeft())
				retval = true;
			else if(rc.getLogicalPageNumberIsOdd())
			{
				if(getIsInside())
					retval = true;
			}
			else // page is even
			{
				if(getIsOutside())
					retval = true;
			}
			return retval;
		}

		/// <summary>
		/// Mirror of getIsEffectivelyLeft: odd pages put outside on the right, even pages put
		/// inside on the right.
		/// </summary>
		public bool getIsEffectivelyRight(RenderingContext rc)
		{
			bool retval = false;
			if(getIsRight())
				retval = true;
			else if(rc.getLogicalPageNumberIsOdd())
			{
				if(getIsOutside())
					retval = true;
			}
			else // page is even
			{
				if(getIsInside())
					retval = true;
			}
			return retval;
		}

		/// <summary>
		/// Right is tested before left; a style that is neither, such as before, comes back
		/// unchanged.
		/// </summary>
		public float_style getEffectiveSide(RenderingContext rc)
		{
			if(getIsEffectivelyRight(rc))
				return float_style.right;
			if(getIsEffectivelyLeft(rc))
				return float_style.left;
			return this._style;
		}

	}
}
