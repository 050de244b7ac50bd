/*
 * Holds up to four borders (start, end, before and after), each null when absent. setBorder with
 * NONE clears a side rather than storing it. Getters return 0, NONE or null for an absent side.
 * The column arguments are ignored here. BorderSetForCell overrides the before and after getters
 * to vary by column, and areVariable reports that through the flag.
 */
using System;
using torbera.logging;
using xslfo.logical;
using xslfo.collections;
using xslfo.color;
using torbera.constants;
using xslfo.utils.helpers;
using xslfo.utils;
using xslfo.constants;

namespace xslfo.utils
{
	/// <summary>
	/// Summary description for BorderSet.
	/// </summary>
	internal class BorderSet : ICloneable
	{
		/// <summary>
		/// Reported by areVariable. BorderSetForCell sets it to true in its constructor.
		/// </summary>
		private bool _bordersAreVariable = false;

		/// <summary>
		/// Protected so that BorderSetForCell can store start and end here and dump them.
		/// </summary>
		protected Border	_start;
		protected Border	_end;
		private Border	_before;
		private Border	_after;

		/// <summary>
		/// MemberwiseClone copies the flag and the border references. Each non-null border is then
		/// replaced by its own clone, so the copy does not share Border objects with the original.
		/// </summary>
		public virtual object Clone()
		{
			BorderSet bs = null;

			bs = (BorderSet)this.MemberwiseClone();

			if (_start != null)
			{
				bs._start = (Border)_start.Clone();
			}
			if (_end != null)
			{
				bs._end = (Border)_end.Clone();
			}
			if (_before != null)
			{
				bs._before = (Border)_before.Clone();
			}
			if (_after != null)
			{
				bs._after = (Border)_after.Clone();
			}

			return bs;
		}
			
		public bool areVariable()
		{
			return _bordersAreVariable;
		}
		public void setBordersAreVariable(bool variable)
		{
			_bordersAreVariable = variable;
		}

		public virtual void dump()
		{
		}
		/// <summary>
		/// colNum is ignored here. A NONE style stores null, so hasAny becomes false once every
		/// side is cleared. An eBorder value outside the four cases changes nothing.
		/// </summary>
		public virtual void setBorder(eBorder which, eBorderStyle style, int width, FOColour color, int colNum)
		{
			switch (which)
			{
				case eBorder.after:
				{
					if (style == eBorderStyle.NONE)
					{
						_after = null;
					}
					else
					{
						_after = new Border(style, width, color);
					}
					break;
				}
				case eBorder.before:
				{
					if (style == eBorderStyle.NONE)
					{
						_before = null;
					}
					else
					{
						_before = new Border(style, width, color);
					}
					break;
				}
				case eBorder.start:
				{
					if (style == eBorderStyle.NONE)
					{
						_start = null;
					}
					else
					{
						_start = new Border(style, width, color);
					}
					break;
				}
				case eBorder.end:
				{
					if (style == eBorderStyle.NONE)
					{
						_end = null;
					}
					else
					{
						_end = new Border(style, width, color);
					}
					break;
				}
			}
		}

		/// <summary>
		/// Always uses column 0.
		/// </summary>
		public virtual void setBorder(eBorder which, BorderTraits traits)
		{
			setBorder(which, traits.style, traits.width, traits.color, 0);
		}

		/// <summary>
		/// Returns the single before width, or 0 when the border is absent or styled NONE.
		/// </summary>
		public virtual int getMaxBorderWidthBefore()
		{
			if (_before == null)
			{
				return 0;
			}
			if (_before._style == eBorderStyle.NONE)
			{
				return 0;
			}
			return _before._width;
		}

		public virtual int getMaxBorderWidthAfter()
		{
			if (_after == null)
			{
				return 0;
			}
			if (_after._style == eBorderStyle.NONE)
			{
				return 0;
			}
			return _after._width;
		}

		/// <summary>
		/// True if any side is set; a side set to NONE is null and does not count.
		/// </summary>
		public virtual bool	hasAny()
		{
			return (_before != null || _end != null || _start != null || _after != null);
		}

		/// <summary>
		/// colnum is ignored; every column sees the same before border.
		/// </summary>
		public virtual int getWidthBefore(int colnum)
		{
			if (_before == null)
			{
				return 0;
			}
			return _before._width;
		}

		public virtual int getWidthAfter(int colnum)
		{
			if (_after == null)
			{
				return 0;
			}
			return _after._width;
		}

		public int		getWidthStart(int colnum)
		{
			if (_start == null)
			{
				return 0;
			}
			return _start._width;
		}

		public int		getWidthEnd(int colnum)
		{
			if (_end == null)
			{
				return 0;
			}
			return _end._width;
		}

		/// <summary>
		/// NONE is also the answer for a side that was never set.
		/// </summary>
		public virtual eBorderStyle getStyleBefore(int colnum)
		{
			if (_before == null)
			{
				return eBorderStyle.NONE;
			}
			return _before._style;
		}

		public virtual eBorderStyle getStyleAfter(int colnum)
		{
			if (_after == null)
			{
				return eBorderStyle.NONE;
			}
			return _after._style;
		}

		public eBorderStyle getStyleStart(int colnum)
		{
			if (_start == null)
			{
				return eBorderStyle.NONE;
			}
			return _start._style;
		}

		public eBorderStyle getStyleEnd(int colnum)
		{
			if (_end == null)
			{
				return eBorderStyle.NONE;
			}
			return _end._style;
		}

		/// <summary>
		/// Null means no colour because the side has no border.
		/// </summary>
		public virtual FOColour getColorBefore(int colnum)
		{
			if (_before == null)
			{
				return (null as FOColour);
			}
			return _before._color;
		}

		public virtual FOColour getColorAfter(int colnum)
		{
			if (_after == null)
			{
				return (null as FOColour);
			}
			return _after._color;
		}

		public FOColour		getColorStart(int colnum)
		{
			if (_start == null)
			{
				return (null as FOColour);
			}
			return _start._color;
		}

		public FOColour		getColorEnd(int colnum)
		{
			if (_end == null)
			{
				return (null as FOColour);
			}
			return _end._color;
		}
	}
}
