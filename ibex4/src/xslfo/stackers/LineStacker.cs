namespace xslfo.stackers{
	using System;
	using logical=xslfo.logical;
	using formattingobjects=xslfo.formattingobjects;
	using renderer=xslfo.renderer;
	using constants=xslfo.constants;
	using collections=xslfo.collections;
	using xslfo.utils;
	using torbera.interfaces;
	using properties=xslfo.properties;
	
	
	/// <summary>
	/// Computes line heights and places lines and words. stack overwrites the cached block metrics
	/// in the fields, so one instance serves one block at a time.
	/// </summary>
	internal abstract class LineStacker {
		#region instance variables
		
		/// <summary>
		/// value caching
		/// </summary>
		protected int _lineHeight;
		
		protected int _halfLeading;
		
		protected int _blockFontSize;
		
		///<summary>block font = font associated with a line</summary>
		protected ILogicalFont _blockFont;
		
		///<summary>block ascender = block font ascendor  * block font size</summary>
		protected int _blockAscender;
		
		///<summary>block descender = block font descender * block font size</summary>
		protected int _blockDescender;
		
		protected renderer.RenderingContext _rc;
		
		protected constants.eReferenceOrientation _orientation;
		#endregion
		
		private static readonly int[] verticalAlignmentProperties = new int[] { 91, 92, 93, 95 };
		
		
		protected LineStacker(renderer.RenderingContext rc, constants.eReferenceOrientation orientation) {
			_rc = rc;
			_orientation = orientation;
		}
		
		public abstract void stackImpl(formattingobjects.FOBlock block, collections.GenericList lines);

		
		/// <remarks>
		/// Order of computations:
		/// <ul>
		/// <li>block</li>
		/// <li>inline</li>
		///<li>line</li>
		///<li>paragraph</li>
		///<li>area</li>
		///</ul>
		///BlockProgressionDimension is stored:
		///<ul>
		/// <li>for regions in .blockprogressiondimension</li>
		/// <li>for blocks in .commonBorderPaddingBackground._paddedHeight</li>
		/// <li>for lines in ???._paddedHeight</li>
		/// <li>for images in .scaled_height</li>
		/// </ul>
		/// caution: I use a variable named font to get the first font on the line at
		/// "<code> FOWord firstWord = (FOWord) lines.first();
		/// ILogicalFont font = fontFactory.getFont(firstWord);
		/// </code>"
		/// I should be testing to see if the font is -actually- set
		/// <li>lineHeight-shift-adjustment <ul>
		/// <li>Specifies the amount by which adjacent line areas overlap when the inheriting box-decoration-break="clone". This amount is computed once, when the first line area in the inline progression dimension is positioned, using the line-height-shift-adjustment value on its containing block area. </li>
		/// </li>
		/// <li>margin-top <ul>
		/// <li>This is the space on the top of a box
		/// <code>lineAreaHeight = halfleading + max(majorAscender,descender) + max(ascender,minDesc) + halfleading</code>
		/// </li>
		/// </ul>
		/// <li>line-half-leading = </li>
		///<li>half-leading = half-leading-adjustment + half-leading-if-it's-annotation-align</li>
		///<li> max_majorAscender whatever that is</li>
		///<li>4.6.3 Display-align: "auto" -- not implemented;</li>
		///<li>4.6.4 Display-align: "before" -- Note that the ordering of FOWords in the collections is significant
		/// for calculation of the height of the line since "before" is to be set to the max
		/// over the entire line. This means that nested inline-blocks, which would influence
		/// the value of max, have to be evaluated before the current FOWord is evaluated. Since
		/// the XML is processed from top to bottom (down) this means deeply nested things
		/// would have to be handled first, before moving upwards toward outer
		/// elements</li>
		/// <li>4.6.9 text-height = "inline-line-height"; -- Note that
		/// text-height = "inline-line-height" has to be the termination of the recursive computation. I.e.,
		/// "min([ascender of I],[max of preceding minima defined for *-edge])"
		/// <ul>
		/// <li>line-height</li>
		/// <li>max-of-preceeding-key-values</li>
		/// <li>max-of-following-key-values</li>
		/// 
		/// depth is actually ( [the line-height] - [the baseline]) -- not sure yet
		/// drop = ascent + strut
		/// </ul>
		/// </li>
		///</ul>
		///</remarks>
		public void stack(renderer.RenderingContext rc, formattingobjects.FOBlock block, collections.GenericList lines) {
			_blockFont = _rc.getFontFactory().getFont(block);
			float fontsize = block.get(constants.Constants.font_size).getPts(block); // an even storier (size of sizes) may be appropriate here
			// Stored in thousandths of a point, so 12pt becomes 12000. Ascender and descender are
			// font metrics scaled by the size in points.
			_blockFontSize = (int) (fontsize * 1000);
			_blockAscender = (int) ((_blockFont.getAscender()) * fontsize);
			_blockDescender = (int) (-(_blockFont.getDescender()) * fontsize);
			int blockFontHeight = _blockAscender + _blockDescender;
			properties.generated.LineHeightProperty lineheight = (properties.generated.LineHeightProperty)block.get(constants.Constants.line_height);
			properties.generated.SpaceOptimumProperty spaceOptimum = (properties.generated.SpaceOptimumProperty)lineheight.get(constants.Constants.space_optimum);
			_lineHeight = spaceOptimum.getMps(block);
			// Leading is line-height minus the block font height. Negative leading is clamped to 0
			// unless the user agent allows it. With line height 14400 and font height 12000, half
			// leading is 1200. Integer division drops the odd unit of an odd difference.
			int diff = _lineHeight - blockFontHeight;
			if (diff < 0 && rc.getUserAgent().AllowNegativeLeading == false) {
				diff = 0;
			}
			_halfLeading = diff / 2;
			stackImpl(block, lines);
			// A line taller than the region content is clamped to that height, so any single line
			// can still be placed.
			logical.ObjectWithAttributes container = block.getContaining(typeof(xslfo.regions.FORegion));
			if (container != null) { // should always be true unless we're stacking tables
				foreach(formattingobjects.FOLine foline in lines) {
					if (foline.area_blockProgressionDimension > container.area_content_blockProgressionDimension){
						foline.area_blockProgressionDimension = container.area_content_blockProgressionDimension;
					}
				}
			}
		}
		
		///<remarks>Returns the height of the Max box. The Max box is described by Bos in ViSlib 2, pg 92. Roughly, it is an assembly that maximizes the block height of the composite text line. In this method it works by examining each word to see if its bounding box is the tallest, or the lowest, of any words we have examined so far. Then, it returns the height between the two combined, ie the height of this set of words bounding boxes. </remarks>
		protected int getMaxBox(formattingobjects.FOLine line) {
			collections.GenericList words = line.getWords();
			int maxAscender = 0;
			int maxDescender = 0;
			bool setHeightOfSiblingsAfterLoop = false;
			bool hasNonWhiteSpaceWords = false;
			
			// Looks for any non-whitespace word on the dominant baseline. If there is none, the
			// line's bottom falls back to the block font lines further down.
			foreach (formattingobjects.FOWord word in words) {
				if (word.isWhiteSpace()) continue;
				constants.eBaseline vab = word.calculateAlignmentBaseline();
				if (vab == constants.eBaseline.dominant) {
					hasNonWhiteSpaceWords = true;
				}
			}
			
			constants.eHeightSource hs;
			foreach (formattingobjects.FOWord word in words) { 
				int thisHeight = 0;
				float fontSize = word.getCachedFontSize();
				ILogicalFont font = word.getFont();
				if (font == null) { // maybe try to patch things to make thsis equivalewnt to block font height
					font = _rc.getFontFactory().getFont(word);
				}
				int wordHeight = 0;
				string baselineShiftString = word.get(constants.Constants.line_height_shift_adjustment).getString(word);
				bool assignPitchAlways = true;
				// With disregard-shifts, baseline shifts are still stored on each word but are
				// left out of the maximum extents.
				if ("disregard-shifts".Equals(baselineShiftString)) {
					assignPitchAlways = false;
				}
				
				word.textarea_baselineShift = calculateBaselineShift(word, _blockFont, fontSize);
				constants.eBaseline alignmentBaseline = word.getAlignmentBaseline();
				// Only dominant and middle words grow the maximum box. Words on other baselines
				// are positioned against the box once it is known.
				bool assignPitch = (constants.eBaseline.dominant == alignmentBaseline)
					|| (constants.eBaseline.middle == alignmentBaseline);
				hs = word.getHeightSource();
				switch (hs) {
					case constants.eHeightSource.font_size:
						word.textarea_ascender = (int) (font.getAscender() * fontSize);
						if (assignPitch) {
							if (assignPitchAlways) {
								// A shift raises the ascender and lowers the descender. For
								// example, ascender 9000 with a shift of 3000 gives 12000.
								maxAscender = Math.Max(word.textarea_ascender 
								       	+ word.textarea_baselineShift, maxAscender);
							} else {
								maxAscender = Math.Max(word.textarea_ascender, maxAscender);
							}
						}
						word.textarea_descender = -(int) (font.getDescender() * fontSize);
						if (assignPitch) { 
							if (assignPitchAlways) {
								maxDescender = Math.Max(word.textarea_descender 
								       	- word.textarea_baselineShift, maxDescender);
							} else {
								maxDescender = Math.Max(word.textarea_descender, maxDescender);
							}
						}
						wordHeight = word.textarea_ascender + word.textarea_descender; // Do i need 	to consult baseline info 
						thisHeight = wordHeight;
						break;
					case constants.eHeightSource.calculate:	// may need w/h -- calculated in recalculateBlockProgressionDimension for dynamic images
						thisHeight = 0;
						if (word is formattingobjects.FOWordGraphic ) {
							formattingobjects.FOWordGraphic graphic = (formattingobjects.FOWordGraphic) word;
							thisHeight = graphic.recalculateBlockProgressionDimension2();
						} else {
							thisHeight = word.recalculateBlockProgressionDimension();
						}
						// A middle-aligned graphic is split evenly above and below its baseline.
						if (alignmentBaseline == constants.eBaseline.middle) {
							word.textarea_ascender = (int) thisHeight / 2;
							if (assignPitch) {
								if (assignPitchAlways) {
									maxAscender = Math.Max(word.textarea_ascender 
									       + word.textarea_baselineShift, maxAscender);
								} else {
									maxAscender = Math.Max(word.textarea_ascender, maxAscender);
								}
							}
							word.textarea_descender = word.textarea_ascender;
							if (assignPitch) {
								if (assignPitchAlways) {
									maxDescender = Math.Max(word.textarea_descender 
									      - word.textarea_baselineShift, maxDescender);
								} else {
									maxDescender = Math.Max(word.textarea_descender, maxDescender);
								}
							}
						} else {
							//// baseline.alignment= something other than 'middle'
							word.textarea_ascender = thisHeight;
							if (assignPitch) {
								if (assignPitchAlways) {
									maxAscender = Math.Max(word.textarea_ascender
										       + word.textarea_baselineShift, maxAscender);
								}
								else {
									maxAscender = Math.Max(word.textarea_ascender, maxAscender);
								}
							}
							// Any other graphic sits wholly above the baseline.
							word.textarea_descender = 0;
							if (assignPitch) {
								if (assignPitchAlways) {
									maxDescender = Math.Max(word.textarea_descender 
									       - word.textarea_baselineShift, maxDescender);
								} else {
									maxDescender = Math.Max(word.textarea_descender, maxDescender);
								}
							}
						}
						break;
					case constants.eHeightSource.sibling:
						// OK, an amalgam is being returned that might drop descenders, but until there is a measurement thing...
						setHeightOfSiblingsAfterLoop = true;
						break;
				}
			}
			//// median position... now it is time to set MAX on a word by word basis
			int totalHeight = maxAscender + maxDescender;
			// Sibling-sourced words take the final box height, which is only known after every
			// word has been measured.
			if (setHeightOfSiblingsAfterLoop) {
				for (int j = 0; j < words.Count; j++) {
					formattingobjects.FOWord word = (formattingobjects.FOWord) words[j];
					if (word.getHeightSource() == constants.eHeightSource.sibling) {
						word.area_blockProgressionDimension = totalHeight;
					}
				}
			}
			int bottomHalfleading, typesetLineHeight;
			int baselineOnLinearLeadingBox, baseline, mathematicalLine, hangingLine;
			int afterEdge;
			{
				// Offsets are measured down from the line top: half leading, then the maximum
				// ascender, reaches the baseline. With halfLeading 1200 and maxAscender 9000, the
				// baseline is at 10200 and afterEdge is at 10200 plus maxDescender.
				typesetLineHeight = _halfLeading + maxAscender;
				bottomHalfleading = _halfLeading;
				baselineOnLinearLeadingBox = typesetLineHeight - _blockAscender; // should this be maximium fonts in all words on line? I doubt it.
				baseline = typesetLineHeight;
				mathematicalLine = typesetLineHeight - (_blockAscender + _blockDescender) / 2;
				hangingLine = typesetLineHeight - _blockDescender;
				afterEdge = typesetLineHeight + maxDescender;
			}
			// With no dominant word on the line, the bottom and after edge come from the block
			// font lines instead.
			if (!hasNonWhiteSpaceWords) {
				bottomHalfleading = baselineOnLinearLeadingBox;
				afterEdge = hangingLine;
			}
			
			// now that the line height is known everything can be postionned relative to the top-left of line box (ie also known to FOWord as the local coordinate frame)
			foreach (formattingobjects.FOWord word in words) {
				constants.eBaseline vab = word.getAlignmentBaseline();
				switch (vab) {
					case constants.eBaseline.dominant:
					{
						word.textarea_halfleading = _halfLeading; 
						word.textarea_offsetOfBottomDownFromLineAreaY = baseline;
						break;
					}
					case constants.eBaseline.before_edge:
					{
						word.textarea_halfleading = _halfLeading;
						word.textarea_offsetOfBottomDownFromLineAreaY = bottomHalfleading + word.textarea_ascender;
						break;
					}
					case constants.eBaseline.text_before_edge:
					{
						word.textarea_halfleading = _halfLeading; 
						word.textarea_offsetOfBottomDownFromLineAreaY = baselineOnLinearLeadingBox + word.textarea_ascender;
						break;
					}
					case constants.eBaseline.middle:
					{
						// Middle-aligned words are centred on the mathematical line of the block
						// font.
						word.textarea_offsetOfBottomDownFromLineAreaY = mathematicalLine + (word.textarea_ascender - word.textarea_descender) / 2;
						break;
					}
					case constants.eBaseline.after_edge: // or ideographic
					{
						word.textarea_halfleading = _halfLeading; 
						word.textarea_offsetOfBottomDownFromLineAreaY = afterEdge;
						break;
					}
					case constants.eBaseline.text_after_edge: // or ideographic
					{
						word.textarea_halfleading = 0; // this is a hack. If a sequence of words all have text_after_edge as a base line the first computation of typesetLineHeight will not include half leading which causes a re computation
						word.textarea_ascender = totalHeight;
						word.textarea_offsetOfBottomDownFromLineAreaY = hangingLine;
						break;
					}
					default: // says don't worry about baselines...
					{
						break;
					}
				}
			}
			// The returned height is maxAscender plus maxDescender, without leading.
			return totalHeight;
		}
		
		// now that the line height is known everything can be postionned relative to the top-left of line box (ie also known to FOWord as the local coordinate frame)
		protected void positionLine000(formattingobjects.LineSet lineSet, formattingobjects.FOLine line, 
		                               int startX, int startY, int cummulativeBlockProgressionDirectionDepth) {
			// At 0°, lines go downward: each line's y is startY minus the depth already stacked.
			line.area_content_y = line.area_y = startY - cummulativeBlockProgressionDirectionDepth;
			line.area_content_x = line.area_x = lineSet.area_content_x;
		}
		
		protected void positionLine090(formattingobjects.LineSet lineSet, formattingobjects.FOLine line, 
		                               int startX, int startY, int cummulativeBlockProgressionDirectionDepth) {
			line.area_content_x = line.area_x = startX + cummulativeBlockProgressionDirectionDepth;
			line.area_content_y = line.area_y = startY;
		}
		
		protected void positionLine180(formattingobjects.LineSet lineSet, formattingobjects.FOLine line, 
		                               int startX, int startY, int cummulativeBlockProgressionDirectionDepth) {
			// At 180°, lines are placed from the far end of the set back toward startY.
			line.area_content_y = line.area_y = startY - lineSet.area_blockProgressionDimension + cummulativeBlockProgressionDirectionDepth + line.area_blockProgressionDimension;
			line.area_content_x = line.area_x = lineSet.area_content_x;
		}
		
		protected void positionLine270(formattingobjects.LineSet lineSet, formattingobjects.FOLine line, 
		                               int startX, int startY, int cummulativeBlockProgressionDirectionDepth) {
			line.area_x = line.area_content_x = startX + lineSet.area_blockProgressionDimension - line.area_blockProgressionDimension - cummulativeBlockProgressionDirectionDepth;
			line.area_content_y = line.area_y = startY;
		}
		
		
		public abstract void positionLine(formattingobjects.LineSet lineSet, formattingobjects.FOLine line, 
		                                  int startX, int startY, int cummulativeBlockProgressionDirectionDepth);
		
		protected abstract int positionWord(logical.ObjectWithAttributes lineArea, formattingobjects.FOWord word, int cumulativeInlineDimension);
		
		protected int positionWord000(logical.ObjectWithAttributes lineArea, formattingobjects.FOWord word, int cumulativeInlineDimension) {
			// The baseline lies offset below the line's y, and area_y is the baseline plus the
			// ascender.
			word.area_baseline = lineArea.area_y - word.textarea_offsetOfBottomDownFromLineAreaY;
			word.textarea_controllingBaselineIsX = false;
			word.area_y = word.area_baseline + word.textarea_ascender;
			word.area_content_y = word.area_y;
			word.area_content_x = lineArea.area_content_x + cumulativeInlineDimension + word.textarea_resolvedSpaceStart;
			word.area_x = word.area_content_x;
			cumulativeInlineDimension += word.getWidthIncludingLeftMargin();
			return cumulativeInlineDimension;
		}
		
		protected int positionWord090(logical.ObjectWithAttributes lineArea, formattingobjects.FOWord word, int cumulativeInlineDimension) {
			word.area_x = lineArea.area_x; // not lineArea.area_x + word.textarea_offsetOFBottomDownLineAreaY as described by the FOR because Qualifying Rule QR721
			word.area_baseline = word.area_x + word.textarea_offsetOfBottomDownFromLineAreaY;
			word.textarea_controllingBaselineIsX = true;
			word.area_content_x = word.area_x;
			word.area_y = word.area_content_y = lineArea.area_y - lineArea.area_inlineProgressionDimension + cumulativeInlineDimension;
			cumulativeInlineDimension += word.getWidthIncludingLeftMargin();
			return cumulativeInlineDimension;
		}
		
		protected int positionWord180(logical.ObjectWithAttributes lineArea, formattingobjects.FOWord word, int cumulativeInlineDimension) {
			word.area_baseline = lineArea.area_y - lineArea.area_blockProgressionDimension + word.textarea_offsetOfBottomDownFromLineAreaY; // line area height  = depth of line. Baseline midpoint = baseline of line 
			word.area_y = word.area_baseline - word.textarea_ascender;
			word.textarea_controllingBaselineIsX = false;
			word.area_content_y = word.area_y;
			// At 180°, words run backward from the far inline edge of the line.
			word.area_content_x = lineArea.area_content_x + lineArea.area_content_inlineProgressionDimension + word.textarea_resolvedSpaceStart - cumulativeInlineDimension;
			word.area_x = word.area_content_x;
			cumulativeInlineDimension += word.getWidthIncludingLeftMargin();
			return cumulativeInlineDimension;
		}
		
		protected int positionWord270(logical.ObjectWithAttributes lineArea, formattingobjects.FOWord word, int cumulativeInlineDimension) {
			word.area_x = lineArea.area_x;
			word.textarea_controllingBaselineIsX = true;
			word.area_baseline = word.area_x + lineArea.area_blockProgressionDimension - word.textarea_offsetOfBottomDownFromLineAreaY;
			word.area_content_x = word.area_x;
			word.area_y = word.area_content_y = lineArea.area_y - cumulativeInlineDimension;
			cumulativeInlineDimension += word.getWidthIncludingLeftMargin();
			return cumulativeInlineDimension;
		}
		
		public void positionWords(formattingobjects.FOLine line) {
			// Words start after the text indent. Each word advances the position by its width
			// including its left margin.
			int cumulativeInlineDimension = line.getTextIndent();
			foreach (formattingobjects.FOWord word in line.getWords()) {
				word.setOrientation(_orientation);
				cumulativeInlineDimension = positionWord(line, word, cumulativeInlineDimension);
			}
		}
		
		/// <summary>called after the entire page has laid out. At this point if alignment is to be adjusted of if white space
		/// is to be added align their. First align the words, then align the lines.</summary>
		public void spaceOut(formattingobjects.LineSet lineSet, int startX, int startY) {
			// Lines are placed in list order. Each line's BPD must already be final, because it
			// sets the offset of the next line.
			collections.GenericList lines = lineSet.getFormattedLines();
			if (lines == null || lines.Count == 0) return;
			int cummulativeBlockProgressionDirectionDepth = 0;
			foreach(formattingobjects.FOLine line in lines) {
				{
					positionLine(lineSet, line, startX, startY, 
					          cummulativeBlockProgressionDirectionDepth);
					line.area_inlineProgressionDimension = line.area_content_inlineProgressionDimension 
					    	= lineSet.area_inlineProgressionDimension;
					positionWords(line);			
					cummulativeBlockProgressionDirectionDepth += line.area_blockProgressionDimension;
				}
			}
		}
		
		
		
		/// <summary>
		/// Font sub/superscript offsets are scaled by the font size. Explicit lengths are used as
		/// they are. The subscript offset is negated so that it lowers the text.
		/// </summary>
		public static int calculateBaselineShift(logical.ObjectWithAttributes word, ILogicalFontRO font, float fontSize) {
			properties.generated.BaselineShiftProperty baselineShiftProperty 
			    = (properties.generated.BaselineShiftProperty) word.get(constants.Constants.baseline_shift);
			constants.eBaselineShift value = baselineShiftProperty.getShift();
			int baselineShift = 0;
			bool adjustForFontSize=false;
			switch (value) {
				case constants.eBaselineShift.baseline: // baselineShift.length(baseline)
					baselineShift = word.get(constants.Constants.baseline_shift).getMps(word);
					break;
				case constants.eBaselineShift.subscript:
					if (font.implementsSubscriptAndSuperscript()) {
						baselineShift = -font.getSubscriptOffset();
						adjustForFontSize = true;
					} else {
						baselineShift = word.get(constants.Constants.baseline_shift).getMps(word);
					}
					break;
				case constants.eBaselineShift.superscript:
					if (font.implementsSubscriptAndSuperscript()) {
						baselineShift = font.getSuperscriptOffset();
						adjustForFontSize = true;
					} else {
						baselineShift = word.get(constants.Constants.baseline_shift).getMps(word);
					}
					break;
				case constants.eBaselineShift.length:
				default:
					baselineShift = word.get(constants.Constants.baseline_shift).getMps(word);
					break;
			}
			if (adjustForFontSize) {
				baselineShift = (int)(baselineShift*fontSize);
			}
			return baselineShift;
		}
		
	}
}
