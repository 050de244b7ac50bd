/*
 * Records one side of a border: its style, uncollapsed width, colour and the collapse source it
 * came from. The constructors copy these values for top, bottom, left or right from a source
 * object's Borders. The column-offset overload first walks the Borders chain to the entry for one
 * column, but only for top and bottom. The style starts as none, so a source with no borders gives
 * a side that getIsNone reports as absent.
 */
namespace ibex4.utils.borderresolvers
{
	internal class Side
	{

		public int width_uncollapsed;

		public ibex4.color.FOColour color;

		public constants.border_collapsed_from from;

		public constants.border_style style;

		/// <summary>
		/// Width stays 0, colour stays null and from takes the enum's default value.
		/// </summary>
		public Side()
		{
			this.style = constants.border_style.none;
		}

		/// <summary>
		/// If the source has no Borders, the side keeps style none, width 0 and a null colour, with
		/// only from set.
		/// </summary>
		public Side(logical.ObjectWithAttributes source, constants.border_side side, constants.border_collapsed_from isfrom)
		{
			this.style = constants.border_style.none;
			this.width_uncollapsed = 0;
			this.color = null;
			this.from = isfrom;
			Borders borders = source.getBorders();
			if (borders == null)
			{
				return;
			}
			constants.border_side _border_side = side;
			switch (_border_side)
			{
				case constants.border_side.top:
				{
					this.style = borders.style_top;
					this.width_uncollapsed = borders.width_top_uncollapsed;
					this.color = borders.color_top;
					break;
				}
				case constants.border_side.bottom:
				{
					this.style = borders.style_bottom;
					this.width_uncollapsed = borders.width_bottom_uncollapsed;
					this.color = borders.color_bottom;
					break;
				}
				case constants.border_side.left:
				{
					this.style = borders.style_left;
					this.width_uncollapsed = borders.width_left_uncollapsed;
					this.color = borders.color_left;
					break;
				}
				case constants.border_side.right:
				{
					this.style = borders.style_right;
					this.width_uncollapsed = borders.width_right_uncollapsed;
					this.color = borders.color_right;
					break;
				}
			}
		}

		/// <summary>
		/// For top and bottom, follows next until an entry's column_offset matches, so a chain with
		/// offsets 0, 2, 4 and column_offset 2 picks the second entry; left and right use the first
		/// entry.
		/// </summary>
		public Side(logical.ObjectWithAttributes source, constants.border_side side, constants.border_collapsed_from isfrom, int column_offset)
		{
			this.style = constants.border_style.none;
			this.width_uncollapsed = 0;
			this.color = null;
			this.from = isfrom;
			Borders borders = source.getBorders();
			if (borders == null)
			{
				return;
			}
			if ((side == constants.border_side.top || side == constants.border_side.bottom))
			{
				while (borders != null && borders.column_offset != column_offset)
				{
					borders = borders.next;
				}
			}
			// No entry matched the column, so the side stays none.
			if (borders == null)
			{
				return;
			}
			constants.border_side _border_side = side;
			switch (_border_side)
			{
				case constants.border_side.top:
				{
					this.style = borders.style_top;
					this.width_uncollapsed = borders.width_top_uncollapsed;
					this.color = borders.color_top;
					break;
				}
				case constants.border_side.bottom:
				{
					this.style = borders.style_bottom;
					this.width_uncollapsed = borders.width_bottom_uncollapsed;
					this.color = borders.color_bottom;
					break;
				}
				case constants.border_side.left:
				{
					this.style = borders.style_left;
					this.width_uncollapsed = borders.width_left_uncollapsed;
					this.color = borders.color_left;
					break;
				}
				case constants.border_side.right:
				{
					this.style = borders.style_right;
					this.width_uncollapsed = borders.width_right_uncollapsed;
					this.color = borders.color_right;
					break;
				}
			}
		}

		public bool getIsNone()
		{
			return this.style == constants.border_style.none;
		}

		/// <summary>
		/// Hidden is a style distinct from none, so getIsNone returns false for a hidden side.
		/// </summary>
		public bool getIsHidden()
		{
			return this.style == constants.border_style.hidden;
		}
	}
}
