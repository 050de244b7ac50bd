/*
 * Borders for a table cell whose before and after edges can differ per column. Those edges are
 * kept in maps keyed by column number, while start and end stay in the base class's single fields.
 * Getters look up the requested column and fall back to 0, NONE or null when there is no border
 * for it. The maximum-width methods scan every column. Unlike the base class, a NONE style is
 * stored as a Border instead of clearing the entry.
 */
using System;
using System.Collections;

using torbera.logging;
using torbera.constants;
using xslfo.constants;
using xslfo.logical;
using xslfo.utils;
using xslfo.collections;
using xslfo.color;

using xslfo.utils.helpers;

namespace xslfo.utils
{
	/// <summary>
	/// Summary description for BorderSetForCell.
	/// </summary>
	internal class BorderSetForCell : BorderSet, ICloneable
	{
		/// <summary>
		/// Column number to Border. Each map is created on the first before or after border
		/// respectively.
		/// </summary>
		private	GenericMap	_befores;
		private GenericMap	_afters;

		public BorderSetForCell()
		{
			setBordersAreVariable(true);
		}

		/// <summary>
		/// base.Clone copies the start and end borders. Both maps are then replaced with their
		/// clones instead of being shared by reference through MemberwiseClone.
		/// </summary>
		public override object Clone()
		{
			BorderSetForCell bs = null;

			bs = (BorderSetForCell)base.Clone();

			if (_befores != null)
			{
				bs._befores = (GenericMap)_befores.Clone();
			}
			if (_afters != null)
			{
				bs._afters = (GenericMap)_afters.Clone();
			}

			return bs;
		}

		/// <summary>
		/// Start and end go to the base class. Before and after are stored under colNum, and
		/// setting the same column again replaces its border. Any other side is ignored.
		/// </summary>
		public override void setBorder(eBorder which, eBorderStyle style, int width, FOColour color, int colNum)
		{
			if (eBorder.start == which || eBorder.end == which)
			{
				base.setBorder(which, style, width, color, colNum);
			}

			switch (which)
			{
				case eBorder.after:
				{
					if (_afters == null)
					{
						_afters = new GenericMap();
					}
					_afters[colNum] = new Border(style, width, color);
					break;
				}
				case eBorder.before:
				{
					if (_befores == null)
					{
						_befores = new GenericMap();
					}
					_befores[colNum] = new Border(style, width, color);
					break;
				}
			}
		}

		/// <summary>
		/// Always uses column 0.
		/// </summary>
		public override void setBorder(eBorder which, BorderTraits traits)
		{
			setBorder(which, traits.style, traits.width, traits.color, 0);
		}

		/// <summary>
		/// Takes the widest before border over all columns; for example, column 0 at 2 and column 1
		/// at 5 gives 5. A stored NONE border's width also counts.
		/// </summary>
		public override int getMaxBorderWidthBefore()
		{
			if (_befores == null || _befores.Count == 0)
			{
				return 0;
			}
			int retval = 0;
			foreach(DictionaryEntry de in _befores)
			{
				Border b = (Border)de.Value;
				retval = Math.Max(retval, b._width);
			}
			return retval;
		}

		public override int getMaxBorderWidthAfter()
		{
			if (_afters == null || _afters.Count == 0)
			{
				return 0;
			}
			int retval = 0;
			foreach(DictionaryEntry de in _afters)
			{
				Border b = (Border)de.Value;
				retval = Math.Max(retval, b._width);
			}
			return retval;
		}

		/// <summary>
		/// True once any before or after border has been set, even one styled NONE.
		/// </summary>
		public override bool hasAny()
		{
			return (_befores != null || _afters != null || base.hasAny());
		}

		public override int getWidthBefore(int colNum)
		{
			if (_befores == null)
			{
				return 0;
			}
			// b is null when this column has no before border, which gives a width of 0.
			Border	b = (Border)_befores[colNum];
			if (b == null)
			{
				return 0;
			}
			return b._width;
		}

		public override int getWidthAfter(int colNum)
		{
			if (_afters == null)
			{
				return 0;
			}
			Border	b = (Border)_afters[colNum];
			if (b == null)
			{
				return 0;
			}
			return b._width;
		}

		/// <summary>
		/// NONE is returned both for a missing column and for a stored NONE border.
		/// </summary>
		public override eBorderStyle getStyleBefore(int colNum)
		{
			if (_befores == null)
			{
				return eBorderStyle.NONE;
			}
			Border	b = (Border)_befores[colNum];
			if (b == null)
			{
				return eBorderStyle.NONE;
			}
			return b._style;
		}

		public override eBorderStyle getStyleAfter(int colNum)
		{
			if (_afters == null)
			{
				return eBorderStyle.NONE;
			}
			Border	b = (Border)_afters[colNum];
			if (b == null)
			{
				return eBorderStyle.NONE;
			}
			return b._style;
		}

		/// <summary>
		/// Null when the column has no before border.
		/// </summary>
		public override FOColour getColorBefore(int colNum)
		{
			if (_befores == null)
			{
				return (null as FOColour);
			}
			Border	b = (Border)_befores[colNum];
			if (b == null)
			{
				return (null as FOColour);
			}
			return b._color;
		}

		public override FOColour getColorAfter(int colNum)
		{
			if (_afters == null)
			{
				return (null as FOColour);
			}
			Border	b = (Border)_afters[colNum];
			if (b == null)
			{
				return (null as FOColour);
			}
			return b._color;
		}

		/// <summary>
		/// Logs the before and after borders per column, then start and end under column 0,
		/// followed by a blank line.
		/// </summary>
		public override void dump()
		{
			Logger l = Logger.getLogger();
			l.debug("borders for " + this.GetType().Name);
			if (_befores != null)
			{
				l.debug("befores ");
				foreach (DictionaryEntry de in _befores)
				{
					int	colNum = IntHelper.intFromObject(de.Key);
					Border	b = (Border)de.Value;
					if (b != null)
					{
						b.dump(l, colNum);
					}
				}
			}
			if (_afters != null)
			{
				l.debug("afters ");
				foreach (DictionaryEntry de in _afters)
				{
					int	colNum = IntHelper.intFromObject(de.Key);
					Border	b = (Border)de.Value;
					if (b != null)
					{
						b.dump(l, colNum);
					}
				}
			}
			if (_start != null)
			{
				l.debug("start ");
				_start.dump(l, 0);
			}
			if (_end != null)
			{
				l.debug("end ");
				_end.dump(l, 0);
			}
			l.debug("");
		}
	}
}
