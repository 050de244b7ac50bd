/*
 * Chooses the line stacker that LineSet.positionChildObjects uses to stack and space out its
 * formatted lines. The line-stacking-strategy string is compared against the font-height,
 * line-height and max-height names in that order. Within the matching branch, the reference
 * orientation selects one of four stackers supplied by the rendering context. Zero and any
 * orientation not listed take the 000 stacker. A string that matches none of the three names logs
 * a warning and yields the max-height stacker.
 */
namespace xslfo.stackers{
	using formattingobjects;
	using xslfo.renderer;
	using constants;
	
	using torbera.logging;
	
	///<summary>Picks the line stacker for the line stacking strategy of a line set
	///and the reference orientation it is laid out in.</summary>
	internal class LineStackerFactory {
		/// <summary>
		/// Private, so the class is used only through the static make method.
		/// </summary>
		private LineStackerFactory() {}
		public static LineStacker make(RenderingContext rc, LineSet lineSet, eReferenceOrientation orientation) {
			
			string lineStackingStrategy = lineSet.get(Constants.line_stacking_strategy).getString(lineSet);
			if (LineStackingStrategies.FONT_HEIGHT.Equals(lineStackingStrategy)) {
				switch (orientation) {
					case eReferenceOrientation.ninety:
						return rc.getLineStackerFontHeight090();
					case eReferenceOrientation.one_eighty:
						return rc.getLineStackerFontHeight180();
					case eReferenceOrientation.two_seventy:
						return rc.getLineStackerFontHeight270();
					case eReferenceOrientation.zero:
					// The default label makes any orientation value other than the three rotated
					// ones behave like zero.
					default:
						return rc.getLineStackerFontHeight000();
				}
			} 
			if (LineStackingStrategies.LINE_HEIGHT.Equals(lineStackingStrategy)) {
				switch (orientation) {
					case eReferenceOrientation.ninety:
						return rc.getLineStackerLineHeight090();
					case eReferenceOrientation.one_eighty:
						return rc.getLineStackerLineHeight180();
					case eReferenceOrientation.two_seventy:
						return rc.getLineStackerLineHeight270();
					case eReferenceOrientation.zero:
					default:
						return rc.getLineStackerLineHeight000();
				}
			}
			if (LineStackingStrategies.MAX_HEIGHT.Equals(lineStackingStrategy)) {
				switch (orientation) {
					case eReferenceOrientation.ninety:
						return rc.getLineStackerMaxHeight090();
					case eReferenceOrientation.one_eighty:
						return rc.getLineStackerMaxHeight180();
					case eReferenceOrientation.two_seventy:
						return rc.getLineStackerMaxHeight270();
					case eReferenceOrientation.zero:
					default:
						return rc.getLineStackerMaxHeight000();
				}
			}
			Logger.getLogger().warning("element has invalid value for "
			                           + Ids.names[Constants.line_stacking_strategy]
			                           + " '" + lineStackingStrategy + "' "
			                           + "should be one of ("
			                           + LineStackingStrategies.FONT_HEIGHT + ","
			                           + LineStackingStrategies.LINE_HEIGHT + ","
			                           + LineStackingStrategies.MAX_HEIGHT 
			                           + "), using " + LineStackingStrategies.MAX_HEIGHT );
			// The fallback is the 000 stacker whatever the orientation argument, so an
			// unrecognized strategy at ninety degrees is still stacked with the zero-orientation
			// variant.
			return rc.getLineStackerMaxHeight000();
		}
	}
}
