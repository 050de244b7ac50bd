/*
 * Expands the background shorthand piece by piece. The value is split on spaces, and each piece is
 * classified as a colour, repeat mode, image url or attachment, in that order. Anything
 * unrecognised is passed on as a position. Each recognised piece is written to its own background
 * attribute at the BACKGROUND precision level.
 */
using System;
using xslfo;
using xslfo.logical;
using xslfo.regex;
using xslfo.utils;
using xslfo.renderer;
using xslfo.constants;
using torbera.logging;
namespace xslfo.properties.shorthand
{
	/// <summary>This is the StringToAttributesMapper for the property
	/// 'background'.
	/// </summary>
	internal class BackgroundProperty : ShortHandPropertyExpander
	{
		public override System.String getName()
		{
			return getPropertyName();
		}
		public static System.String getPropertyName()
		{
			return "background";
		}
		public override void  createRealProperties(RenderingContext rc, ObjectWithAttributes container, System.String s)
		{
			// Pieces are handled independently, so "red no-repeat" and "no-repeat red" set the
			// same attributes; a two-word position such as "left top" is written as two separate
			// position pieces.
			System.String[] pieces = RegexWrapper.Split(s, " ");
			for (int i = 0; i < pieces.Length; i++)
			{
				System.String inspecting = pieces[i];
				System.String expandedRGB, expandedCMYK, repeat, url, attachment;
				
				// The first matching test wins. The stored value is the one execute returns at
				// value(0, 0), and a null there writes nothing for this piece.
				if (regexColorRGB.IsMatch(inspecting))
				{
					expandedRGB = regexColorRGB.execute(inspecting).value(0, 0);
					if (expandedRGB != null)
					{
						setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_COLOR, expandedRGB, PrecisionLevels.BACKGROUND);
					}
				}
				else if (regexColorCMYK.IsMatch(inspecting))
				{
					expandedCMYK = regexColorCMYK.execute(inspecting).value(0, 0);
					if (expandedCMYK != null)
					{
						setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_COLOR, expandedCMYK, PrecisionLevels.BACKGROUND);
					}
				}
				else if (regexRepeat.IsMatch(inspecting))
				{
					repeat = regexRepeat.execute(inspecting).value(0, 0);
					if (repeat != null)
					{
						setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_REPEAT, repeat, PrecisionLevels.BACKGROUND);
					}
				}
				else if (regexURL.IsMatch(inspecting))
				{
					url = regexURL.execute(inspecting).value(0, 0);
					if (url != null)
					{
						setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_IMAGE, url, PrecisionLevels.BACKGROUND);
					}
				}
				else if (regexAttachment.IsMatch(inspecting))
				{
					attachment = regexAttachment.execute(inspecting).value(0, 0);
					if (attachment != null)
					{
						setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_ATTACHMENT, attachment, PrecisionLevels.BACKGROUND);
					}
				}
				else
				{
					// assume it is a position
					setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION, inspecting, PrecisionLevels.BACKGROUND);
				}
			}
		}
		
		// compiled regular expressions used for property parsing
		private static RegexWrapper regexColorRGB = RegexFactory.make("transparent|aqua|orange|black|blue|fuchsia|gray|green|lime|maroon|navy|olive|purple|red|silver|teal|white|yellow|#[0-9a-fA-F]+|rgb\\(.*\\)");
		/// <summary>
		/// Static, so the compiled patterns are shared by every instance.
		/// </summary>
		private static RegexWrapper regexColorCMYK = RegexFactory.make("rgb-icc\\(.*\\)");
		private static RegexWrapper regexRepeat = RegexFactory.make("repeat-x|repeat-y|no-repeat|repeat");
		/// <summary>
		/// The optional quote captured in group 1 must appear again before the closing parenthesis,
		/// so both url(a.png) and url('a.png') match.
		/// </summary>
		private static RegexWrapper regexURL = RegexFactory.make("^url\\(\\s*(['|\"]?)(.*)\\1\\s*\\)$");
		private static RegexWrapper regexAttachment = RegexFactory.make("scroll|fixed");
	}
}
