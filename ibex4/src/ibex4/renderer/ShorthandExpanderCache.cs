/*
 * Maps a property id to the object that expands that shorthand property, using an array indexed
 * directly by id. The constructor fills 25 slots once, and every other slot stays null. As a
 * result, get returns null both for ids with no expander and for ids outside the array, so callers
 * must check for null before expanding.
 */
using ibex4.constants;
using ibex4.properties.shorthand;

namespace ibex4.renderer
{
	internal class ShorthandExpanderCache
	{
		private ShortHandPropertyExpander[] _expanders;
		public ShorthandExpanderCache()
		{
			// The array length must exceed every id assigned below, or the constructor throws an
			// IndexOutOfRangeException.
			_expanders = new ShortHandPropertyExpander[341];
			_expanders[Ids.BACKGROUND] = new BackgroundProperty();
			_expanders[Ids.BACKGROUND_POSITION] = new BackgroundPositionProperty();	
			_expanders[Ids.BORDER] = new BorderProperty();
			_expanders[Ids.BORDER_BOTTOM] = new BorderBottomProperty();
			_expanders[Ids.BORDER_LEFT] = new BorderLeftProperty();
			_expanders[Ids.BORDER_RIGHT] = new BorderRightProperty();
			_expanders[Ids.BORDER_STYLE] = new BorderStyleProperty();
			_expanders[Ids.BORDER_COLOR] = new BorderColorProperty();
			_expanders[Ids.BORDER_SPACING] = new BorderSpacingProperty();
			_expanders[Ids.BORDER_TOP] = new BorderTopProperty();				
			_expanders[Ids.BORDER_WIDTH] = new BorderWidthProperty();
			_expanders[Ids.BORDER_BREAK] = new BorderBreakProperty();
			_expanders[Ids.FONT] = new FontProperty();
			_expanders[Ids.MARGIN] = new MarginProperty();
			_expanders[Ids.PADDING] = new PaddingProperty();
			_expanders[Ids.PAGE_BREAK_AFTER] = new PageBreakAfterProperty();				
			_expanders[Ids.PAGE_BREAK_BEFORE] = new PageBreakBeforeProperty();
			_expanders[Ids.PAGE_BREAK_INSIDE] = new PageBreakInsideProperty();				
			_expanders[Ids.POSITION] = new PositionProperty();
			_expanders[Ids.SIZE] = new SizeProperty();
			_expanders[Ids.VERTICAL_ALIGN] = new VerticalAlignProperty();
			_expanders[Ids.WHITE_SPACE] = new WhiteSpaceShorthandExpander();
			_expanders[Ids.TEXT_DECORATION] = new TextDecorationProperty();
			_expanders[Ids.IBEX_BLEED_WIDTH] = new BleedWidthProperty();
			_expanders[Ids.IBEX_TRIM_WIDTH] = new TrimWidthProperty();				
		}
		public ShortHandPropertyExpander get(int id)
		{
			// This range check keeps calls such as get(-1) or get(341) from throwing; both return
			// null.
			if (id < 0 || id >= _expanders.Length)
			{
				return null;
			}
			return _expanders[id];
		}
	}
}
