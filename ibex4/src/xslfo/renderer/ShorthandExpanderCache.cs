/*
 * Maps property ids to shared shorthand expander instances. The constructor fills a fixed 305-slot
 * array indexed by the int value of ePropertyEnum, creating one instance per shorthand property,
 * and get looks ids up in that array. Properties without an expander keep a null slot, so callers
 * get null both for them and for out-of-range ids. Because each expander is created once per
 * cache, every lookup for the same id returns the same object.
 */
using xslfo.constants;
using xslfo.properties.shorthand;

namespace xslfo.renderer
{

	class ShorthandExpanderCache
	{
		/// <summary>
		/// Indexed by (int)ePropertyEnum; every slot for a property that is not a shorthand stays
		/// null.
		/// </summary>
		ShortHandPropertyExpander[] _expanders;
		/// <summary>
		/// Each listed enum value must be below 305, or its assignment throws
		/// IndexOutOfRangeException.
		/// </summary>
		public ShorthandExpanderCache()
		{

			// only shorthands, or properties that expand onto others
			_expanders = new ShortHandPropertyExpander[305];

			// cache the shorthand expanders

			_expanders[(int)ePropertyEnum.backgroundPROPERTY] = new BackgroundProperty();
			_expanders[(int)ePropertyEnum.background_positionPROPERTY] = new BackgroundPositionProperty();
			_expanders[(int)ePropertyEnum.borderPROPERTY] = new BorderProperty();
			_expanders[(int)ePropertyEnum.border_bottomPROPERTY] = new BorderBottomProperty();
			_expanders[(int)ePropertyEnum.border_leftPROPERTY] = new BorderLeftProperty();
			_expanders[(int)ePropertyEnum.border_rightPROPERTY] = new BorderRightProperty();
			_expanders[(int)ePropertyEnum.border_stylePROPERTY] = new BorderStyleProperty();
			_expanders[(int)ePropertyEnum.border_colorPROPERTY] = new BorderColorProperty();
			_expanders[(int)ePropertyEnum.border_spacingPROPERTY] = new BorderSpacingProperty();
			_expanders[(int)ePropertyEnum.border_topPROPERTY] = new BorderTopProperty();
			_expanders[(int)ePropertyEnum.border_widthPROPERTY] = new BorderWidthProperty();
			_expanders[(int)ePropertyEnum.fontPROPERTY] = new FontProperty();
			_expanders[(int)ePropertyEnum.marginPROPERTY] = new MarginProperty();
			_expanders[(int)ePropertyEnum.paddingPROPERTY] = new PaddingProperty();
			_expanders[(int) ePropertyEnum.page_break_afterPROPERTY] = new PageBreakAfterProperty();
			_expanders[(int)ePropertyEnum.page_break_beforePROPERTY] = new PageBreakBeforeProperty();
			_expanders[(int) ePropertyEnum.positionPROPERTY] = new PositionProperty();
			_expanders[(int) ePropertyEnum.sizePROPERTY] = new SizeProperty();
			_expanders[(int) ePropertyEnum.vertical_alignPROPERTY] = new VerticalAlignProperty();
			_expanders[(int) ePropertyEnum.white_spacePROPERTY] = new WhiteSpaceProperty();
			_expanders[(int)ePropertyEnum.text_decorationPROPERTY] = new TextDecorationProperty();
			_expanders[(int) ePropertyEnum.bleed_widthPROPERTY] = new BleedWidthProperty();
			_expanders[(int) ePropertyEnum.trim_widthPROPERTY] = new TrimWidthProperty();

		}

		/// <summary>
		/// For example, get(-1) and get(305) return null, and the int value of marginPROPERTY
		/// returns the cached MarginProperty.
		/// </summary>
		public ShortHandPropertyExpander get(int id)
		{
			if(id<0 || id >=_expanders.Length)
			{
				return null;
			}

			return _expanders[id];
		}

	}

}
