using System;
using torbera.logging;
using xslfo;
using xslfo.logical;
using xslfo.renderer;
using xslfo.regex;
using xslfo.utils;


namespace xslfo.properties.shorthand
{
	
	/// <summary> Called by border-top, border-left, border-right, border-bottom and
	/// border.
	/// 
	/// This uses essentially the same form for its RealProperties.
	/// i.e.
	/// border-top-width, border-top-color, border-top-style for border-top and so on
	/// </summary>
	internal abstract class AnyBorderShorthandPropertyExpander : ShortHandPropertyExpander
	{
		/// <summary>
		/// The three IDs say which width, style and colour properties a subclass fills in. The
		/// precision level goes with every value set here.
		/// </summary>
		public AnyBorderShorthandPropertyExpander(short idOfWidthProperty, short idOfStyleProperty, short idOfColorProperty, short precisionLevel)
		{
			_precisionLevel = precisionLevel;
			_idOfWidthProperty = idOfWidthProperty;
			_idOfStyleProperty = idOfStyleProperty;
			_idOfColorProperty = idOfColorProperty;
		}
		
		
		/// <summary> Note invalid colours or border styles are ignored.
		/// </summary>
		/// <param name="rc">RenderingContext with info about layout
		/// </param>
		/// <param name="container">Container onto which the real properties will be directly
		/// set
		/// </param>
		/// <param name="specified">Explicit actual value provided on XSL-FO
		/// </param>
		public override void  createRealProperties(RenderingContext rc, ObjectWithAttributes container, System.String specified)
		{
			System.String[] args = RegexWrapper.Split(specified, " ");
			
			System.String widthString = null;
			System.String styleString = null;
			System.String colorString = null;
			for (int e = 0; e < args.Length; e++)
			{
				System.String inspecting = args[e];
				if (widthString == null && regexWidth.IsMatch(inspecting))
				{
					widthString = inspecting;
				}
				else if (styleString == null && regexStyle.IsMatch(inspecting))
				{
					styleString = inspecting;
				}
				else if (colorString == null && regexColorRGB.IsMatch(inspecting))
				{
					colorString = inspecting;
				}
				else if (colorString == null && regexColorCMYK.IsMatch(inspecting))
				{
					colorString = inspecting;
				}
			}
			
			// A style of "none" forces the width to 0, even when the author gave an explicit width
			// in the shorthand.
			if ("none".Equals(styleString))
			{
				widthString = "0";
			}
			
			
			if ("transparent".Equals(colorString))
			{
				// NONSTANDARD: XSL doesn't define "transparent"
				widthString = "0";
			}
			
			// A piece that was not found is passed on as null.
			setAttributeIfNotAlreadySet(rc, container, _idOfWidthProperty, widthString, _precisionLevel);
			setAttributeIfNotAlreadySet(rc, container, _idOfStyleProperty, styleString, _precisionLevel);
			setAttributeIfNotAlreadySet(rc, container, _idOfColorProperty, colorString, _precisionLevel);
		}
		private short _idOfWidthProperty;
		private short _idOfStyleProperty;
		private short _idOfColorProperty;
		
		private short _precisionLevel;

		private RegexWrapper regexWidth = RegexFactory.make("^thin$|^medium$|^thick$|^-?\\d+(\\.\\d*)?|\\.\\d+$|^-?\\d+(\\.\\d*)?|\\.\\d+pt$|^-?\\d+(\\.\\d*)?|\\.\\d+mm$|^-?\\d+(\\.\\d*)?|\\.\\d+cm$|^-?\\d+(\\.\\d*)?|\\.\\d+px$|^-?\\d+(\\.\\d*)?|\\.\\d+pc$");

		private RegexWrapper regexStyle = RegexFactory.make("none|hidden|dotted|dashed|solid|double|groove|ridge|inset|outset");
		private RegexWrapper regexColorRGB = RegexFactory.make("transparent|aqua|orange|black|blue|fuchsia|gray|green|lime|maroon|navy|olive|purple|red|silver|teal|white|yellow|#[0-9a-fA-F]+|rgb\\(.*\\)");
		private RegexWrapper regexColorCMYK = RegexFactory.make("rgb-icc\\(.*\\)");
	}
}
