/*
 * Captures one side of an object's border (style, uncollapsed width, colour and the
 * border_collapsed_from value passed in) so the side can be queried on its own. Each constructor
 * first sets style none, width 0 and a null colour, then copies the requested side's fields from
 * the source's Borders. getIsNone and getIsHidden test only the copied style.
 */
using ibex4.logical;
using ibex4.color;
using ibex4.constants;

namespace ibex4.utils.borderresolvers{
	class SideRTL
	{
		public int width_uncollapsed;
		public FOColour color;
		public border_collapsed_from from;
		public border_style style;

		/// <summary>
		/// Leaves width at 0, colour null and from at its enum default.
		/// </summary>
		public SideRTL()
		{
			this.style = border_style.none;
		}

		public SideRTL( ObjectWithAttributes source, border_side side, border_collapsed_from isfrom )
		{
			this.style = border_style.none;
			this.width_uncollapsed = 0;
			this.color = null;
			this.from = isfrom;

			Borders borders = source.getBorders();
			// A source without borders keeps the none style, 0 width and null colour set above.
			if( borders == null ) return;
			switch( side )
			{
			case border_side.top:
				this.style = borders.style_top;
				this.width_uncollapsed = borders.width_top_uncollapsed;
				this.color = borders.color_top;
				break;
			case border_side.bottom:
				this.style = borders.style_bottom;
				this.width_uncollapsed = borders.width_bottom_uncollapsed;
				this.color = borders.color_bottom;
				break;
			case border_side.left:
				this.style = borders.style_left;
				this.width_uncollapsed = borders.width_left_uncollapsed;
				this.color = borders.color_left;
				break;
			case border_side.right:
				this.style = borders.style_right;
				this.width_uncollapsed = borders.width_right_uncollapsed;
				this.color = borders.color_right;
				break;
			}
		}

		/// <summary>
		/// Picks the Borders entry whose column_offset matches before reading the side.
		/// </summary>
		public SideRTL( ObjectWithAttributes source, border_side side, border_collapsed_from isfrom, int column_offset )
		{
			this.style = border_style.none;
			this.width_uncollapsed = 0;
			this.color = null;
			this.from = isfrom;

			Borders borders = source.getBorders();
			// Only top and bottom follow the next chain; left and right read the first entry.
			// Example: for offsets 0 then 2, top with offset 2 reads the second entry. If none
			// matches, borders ends null and the side stays none.
			while( borders != null
				&& borders.column_offset != column_offset
				&& (side == border_side.top || side == border_side.bottom)
				)
			{
				borders = borders.next;
			}
			if( borders == null ) return;

			switch( side )
			{
			case border_side.top:
				this.style = borders.style_top;
				this.width_uncollapsed = borders.width_top_uncollapsed;
				this.color = borders.color_top;
				break;
			case border_side.bottom:
				this.style = borders.style_bottom;
				this.width_uncollapsed = borders.width_bottom_uncollapsed;
				this.color = borders.color_bottom;
				break;
			case border_side.left:
				this.style = borders.style_left;
				this.width_uncollapsed = borders.width_left_uncollapsed;
				this.color = borders.color_left;
				break;
			case border_side.right:
				this.style = borders.style_right;
				this.width_uncollapsed = borders.width_right_uncollapsed;
				this.color = borders.color_right;
				break;
			}
		}

		public bool getIsNone()
		{
			return this.style == border_style.none;
		}

		/// <summary>
		/// Hidden is a separate style from none, so a hidden side makes getIsNone return false.
		/// </summary>
		public bool getIsHidden()
		{
			return this.style == border_style.hidden;
		}

	}
}
