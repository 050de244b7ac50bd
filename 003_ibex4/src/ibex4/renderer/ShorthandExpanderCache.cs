using ibex4.properties.shorthand;

namespace ibex4.renderer
{
	/// <summary>
	/// Maps a property id to the expander that splits that shorthand into its component properties.
	/// </summary>
	internal class ShorthandExpanderCache
	{
		private ShortHandPropertyExpander[] _expanders;
		public ShorthandExpanderCache()
		{
			// The array is indexed by property id, so its size must exceed every id stored in it
			// or the constructor throws.
			_expanders = new ShortHandPropertyExpander[341];
			_expanders[Property.BACKGROUND_ALIAS] = new BackgroundProperty();
			_expanders[Property.BACKGROUND_POSITION_ALIAS] = new BackgroundPositionProperty();	
			_expanders[Property.BORDER_ALIAS] = new BorderProperty();
			_expanders[Property.BORDER_BOTTOM_ALIAS] = new BorderBottomProperty();
			_expanders[Property.BORDER_LEFT_ALIAS] = new BorderLeftProperty();
			_expanders[Property.BORDER_RIGHT_ALIAS] = new BorderRightProperty();
			_expanders[Property.BORDER_STYLE_ALIAS] = new BorderStyleProperty();
			_expanders[Property.BORDER_COLOR_ALIAS] = new BorderColorProperty();
			_expanders[Property.BORDER_SPACING_ALIAS] = new BorderSpacingProperty();
			_expanders[Property.BORDER_TOP_ALIAS] = new BorderTopProperty();				
			_expanders[Property.BORDER_WIDTH_ALIAS] = new BorderWidthProperty();
			_expanders[Property.BORDER_BREAK_ALIAS] = new BorderBreakProperty();
			_expanders[Property.FONT_ALIAS] = new FontProperty();
			_expanders[Property.MARGIN_ALIAS] = new MarginProperty();
			_expanders[Property.PADDING_ALIAS] = new PaddingProperty();
			_expanders[Property.PAGE_BREAK_AFTER_ALIAS] = new PageBreakAfterProperty();				
			_expanders[Property.PAGE_BREAK_BEFORE_ALIAS] = new PageBreakBeforeProperty();
			_expanders[Property.PAGE_BREAK_INSIDE_ALIAS] = new PageBreakInsideProperty();				
			_expanders[Property.POSITION_ALIAS] = new PositionProperty();
			_expanders[Property.SIZE_ALIAS] = new SizeProperty();
			_expanders[Property.VERTICAL_ALIGN_ALIAS] = new VerticalAlignProperty();
			_expanders[Property.WHITE_SPACE_ALIAS] = new WhiteSpaceShorthandExpander();
			_expanders[Property.TEXT_DECORATION_ALIAS] = new TextDecorationProperty();
			_expanders[Property.BLEED_WIDTH_ALIAS] = new BleedWidthProperty();
			_expanders[Property.TRIM_WIDTH_ALIAS] = new TrimWidthProperty();				
		}
		public ShortHandPropertyExpander get(int id)
		{
			// Ids out of range, like ids with no expander, return null.
			if (id < 0 || id >= _expanders.Length)
			{
				return null;
			}
			return _expanders[id];
		}
	}
}
