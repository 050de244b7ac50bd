/*
 * Holds one word of laid-out text with its font, size, colour, decorations and offsets, and writes
 * it as a bracketed PDF text array. setFields (or updateFromSource and setOffsets) fills the state
 * from the source word. setUnicodeFont, if used, must come before writing, because it changes both
 * escaping and delimiters. writeAsPDF positions the text and calls escapeText, which splits the
 * letters into delimited string pieces wherever a letter carries a nonzero adjustment.
 * writeUnderlinesAndStrikeThrough draws decorations from the same geometry, and the comparison
 * method tells whether two words share the same text settings.
 */
using System;
using System.Text;
using ibex4.constants;

using ibex4.destinations.pdf.writers;
using ibex4.fonts;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;
using ibex4.color;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.utils;


namespace ibex4.destinations.pdf
{
	/// <summary>
	/// This really should pull from the value wrapper... bah....
	/// </summary>
	internal class TextObject : IEnumerateUsedFonts, IHasSubPriority
	{
        /// <summary>
        /// Returns the creation number taken from the shared static counter in the constructor, so
        /// objects with equal priority keep creation order; getSubSubPriority then breaks ties on
        /// the start-edge offset.
        /// </summary>
        public int getSubPriority(){
            return _sequence;
        }
        public int getSubSubPriority(){
			return allocation_offset_start_edge;
		}

		/// <summary>
		/// Names for the two slots of a before/after pair; escapeText indexes its own pair with the
		/// literals 0 and 1.
		/// </summary>
		public const int BEFORE = 0;
		public const int AFTER = 1;

		/// <summary>
		/// Property keys passed to ObjectWithAttributes.get in updateFromSource to read font size,
		/// colour, the three decoration values and the internal id.
		/// </summary>
		private const short FONT_SIZE_INT = 66;
		private const short COLOR_INT = 125;
		private const short UNDERLINE_INT = 118;
		private const short OVERLINE_INT = 119;
		private const short LINETHROUGH_INT = 120;
		private const short INTERNAL_UID_INT = 215;

		/// <summary>
		/// Used by the comparison method and applied with pts.translate around decoration drawing;
		/// it is null until setTransform is called.
		/// </summary>
		private Transform _transform = null;
		public Transform getTransform(){
			return _transform;
		}

		public void setTransform (Transform transform)
		{
			_transform = transform;
		}

		public void setAllocationStartEdge(int offset_start_edge)
		{
			allocation_offset_start_edge = offset_start_edge;
		}

		/// <summary>
		/// Each new object takes the current value of the shared static counter and advances it.
		/// Once the counter reaches Int32.MaxValue it restarts at 0, so it never overflows, but
		/// sequence numbers can repeat after that many objects.
		/// </summary>
		public TextObject(float fs, short font_handle){
			_font_size = fs;
			_font_handle = font_handle;
            _unicodeFont = null;
			_isUnicodeFont = false;
			_textInPDFFormat = null;
			_sequence = _sSequence ++;
			if (_sSequence >= Int32.MaxValue){
				_sSequence = 0;
			}
		}

        private static int _sSequence = 0;
        private int _sequence;

        public int getLocalOffsetToBottomOfText()
        {
			return offset_to_bottom_of_text;
		}

        /// <summary>
        /// A null source leaves every field unchanged. When is_dummy_block_for_id is true, only the
        /// uid and the root flag are read, so baseline shift, colour and decorations keep their
        /// earlier values (null or 0 on a fresh object).
        /// </summary>
        public void updateFromSource(RenderingContext rc, ObjectWithAttributes source, bool is_dummy_block_for_id)
        {
            if (source == null){
				return;
			}
			if (! is_dummy_block_for_id)
            {
				// A PCDATA run already carries its baseline shift; any other source has it
				// computed from its logical font and font size.
				if (source is PCDATA){
					PCDATA pcdata = (PCDATA) source;
					_baseline_shift = pcdata.baseline_shift;
				}
				else{
					ILogicalFontRO logical_font = rc.getFontFactory().getFont(source);
					float fontsize = source.get(FONT_SIZE_INT).getPts(source);

					_baseline_shift = ibex4.stackers.LineStacker.calculateBaselineShift(source, logical_font, fontsize);
				}

				_color = source.get(COLOR_INT).getColor(source);

				_decoration_underline   = source.get(UNDERLINE_INT).getString(source);
				_decoration_overline    = source.get(OVERLINE_INT).getString(source);
				_decoration_linethrough = source.get(LINETHROUGH_INT).getString(source);
			}
			// Read even for dummy id blocks, so an id anchor still gets its uid.
			_uid = source.get(INTERNAL_UID_INT).getString(source);
            _source_was_root = source is InternalFODocument;
		}

        public int getSourceAreaWidthMps(){
			return allocation_inline_progression_dimension;
		}

        public int getSourceAreaHeightMps()
        {
			return allocation_block_progression_dimension;
		}

        public float getCachedFontSize(){
			return _font_size;
		}
        		
		/// <summary>
		/// After this call, escaping goes through escapeTextInPlaceUnicode and the delimiters
		/// become angle brackets instead of parentheses.
		/// </summary>
		public void setUnicodeFont(IUnicodeFont fnt){
			_isUnicodeFont = true;
            _unicodeFont = fnt;
		}

        /// <summary>
        /// This really needs to come from the lines, required local space boundaries...
        /// </summary>
		public void setOffsets(int word_allocation_offset_start_edge, int word_offset_to_bottom_of_text, int word_ascender)
        {
			// Overwrites the start edge and bottom offset that setFields copied from the word. It
			// is also the only place that sets ascender.
			allocation_offset_start_edge = word_allocation_offset_start_edge;
			offset_to_bottom_of_text     = word_offset_to_bottom_of_text;
			ascender = word_ascender;
		}


		/// <summary>
		/// Wraps each char in a new Letter with the given font handle, then escapes it the same way
		/// as a letter list. A new builder is returned and text is left untouched; a null text
		/// gives an empty builder.
		/// </summary>
		public System.Text.StringBuilder escapeTextInPlace(System.Text.StringBuilder text, short font_handle)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

			if (text == null) {
				return sb;
			}

            Letter[] array = new Letter[text.Length];
			
			for(int count = 0; count < text.Length; count++)
            {
				Letter letter = new Letter();
                letter.code_point  = text[count];
				letter.font_handle = font_handle;

				array[count] = letter;
			}

			if (_isUnicodeFont) {
				return escapeTextInPlaceUnicode (array);
            }
			else {
                return escapeTextInPlaceNonUnicode(array);
            }
		}

		/// <summary>
		/// Every element of the list must be a Letter, or the array conversion fails.
		/// </summary>
		public System.Text.StringBuilder escapeTextInPlace (GenericList sourceTextArray)
        {
			Letter[] arr = (Letter[]) sourceTextArray.ToArray(typeof(Letter));

            if (_isUnicodeFont)
            {
				return escapeTextInPlaceUnicode (arr);
			}
			else
			{
				return escapeTextInPlaceNonUnicode (arr);
			}
		}

        /// <summary>
        /// Each letter is mapped through the Unicode font to a code that CharUtils.expandcharCode
        /// turns into text. With no Unicode font set, the result is empty even if letters were
        /// given.
        /// </summary>
        public System.Text.StringBuilder escapeTextInPlaceUnicode(Letter[] sourceText)
        {
			System.Text.StringBuilder sb = new StringBuilder();

			if (_unicodeFont != null)
            {
				for (int count = 0; count < sourceText.Length; count++)
                {
					int    codepoint = _unicodeFont.translate(sourceText[count]);
					sb.Append( CharUtils.expandcharCode(codepoint) );
				}
			}
			return sb;
		}

        /// <summary>
        /// Escapes a literal string: chars above 127 become a backslash and octal code (for example
        /// 233 becomes \351), chars above 255 two such codes, high byte then low, and parentheses
        /// and backslash get a backslash so they cannot end the string early.
        /// </summary>
        public System.Text.StringBuilder escapeTextInPlaceNonUnicode(Letter[] sourceText)
        {
			System.Text.StringBuilder sb = new StringBuilder();

            for (int innerCount = 0; innerCount < sourceText.Length; innerCount++)
            {
				char schar = sourceText[innerCount].code_point;

                // Example: U+263A has high byte 38, octal 046, and low byte 58, octal 072, which
                // gives \046\072.
                if((int)schar > 255)
                {
					sb.Append('\\').Append(Convert.ToString((int)schar >> 8, 8).PadLeft(3, '0'));
					sb.Append('\\').Append(Convert.ToString((int)schar & 0xFF, 8).PadLeft(3, '0'));
				}else if((int)schar > 127)
                {
					// Convert to an octal code (ya but only 127 chars are in the PDF file so....)
					String value = Convert.ToString((int)schar, 8);

					// Values from 128 to 255 are always three octal digits (200 to 377), so no
					// padding is needed here.
					sb.Append('\\').Append(value);
	        	}else if (schar == '(' ||
						  schar == ')' ||
						  schar == '\\'){

					sb.Append ('\\').Append (schar);
				}
				else {
					sb.Append (schar);
				}
			}

			return sb;
		}

        /// <summary>
        /// Rebuilds _textInPDFFormat from _letters. isFirst opens the array with "[" and isLast
        /// closes it with "]", so words written between the first and last share one array.
        /// </summary>
        private void escapeText(bool isFirst, bool isLast)
        {
			/** Ok this needs to handle Kerning.
			 * Kerning is actually calculated a lot later on when lines are de-justified etc...
			 * we assume right now (an assumption that in incorrect), that all the kern is zero, An incorrect assumption.
			 * what this means that is that there is a pdf method to add kerning back into text
			 * It would be more logical to add kerning before linestacking. But requires a way to translate ems into
			 * mps
			 * */
			_textInPDFFormat = new StringBuilder();

			if(isFirst){
				_textInPDFFormat.Append("[");
			}

            if (!GenericList.empty(_letters))
            {
				GenericList  sb =  new GenericList();

				int[]    beforeAfterKerns = new int[2];  // We read the values into this array, You need to do this because the code that
				                                         // settles the page can alter the kerning, so you cant read the field directly

				int               beforediff = 0;
				int runningTotalBetweenWords = 0;
				int       totalBetweenWords  = 0;

                // A letter's adjustment is written before that letter. Any letters gathered so far
                // are first flushed as one delimited piece, so "AB" with an adjustment on B
                // becomes (A) -n (B).
                foreach(Letter a in _letters)
                {
					getAdjustmentThousandsthsOfEM(a, beforeAfterKerns);

					// Slot 1 of the pair is carried over as the "after" part of the previous
					// letter and added to the next letter's "before" part.
					totalBetweenWords    = beforeAfterKerns[0] + beforediff;  
					beforediff           = beforeAfterKerns[1];
					
					if( totalBetweenWords !=  0)
                    {
						if(!sb.empty())
                        {
							StringBuilder escaped = escapeTextInPlace(sb);
							_textInPDFFormat.Append(getStartDelimiter());
						    _textInPDFFormat.Append(escaped);
							_textInPDFFormat.Append(getEndDelimiter());

							sb.clear();
						}
						// Amounts above 32000 are written in " -32000" steps. Example: 70000 gives
						// " -32000 -32000 -6000". Negative amounts are written in one number.
						int mySpace = (int) totalBetweenWords;
						while(mySpace > 32000)
                        {
							_textInPDFFormat.Append(" -32000");
							mySpace -= 32000;
						}
						// The sign is flipped because in a PDF text array a positive number pulls
						// the next glyph back, so added space must be written as a negative value.
						_textInPDFFormat.Append(" ");
						_textInPDFFormat.Append(-1 * (mySpace));

						runningTotalBetweenWords ++;
					}
					sb.push_back(a);
				}

				// Writes the letters left after the last adjustment. A first letter with an
				// adjustment puts a number before any string, because the pending list is still
				// empty then.
				if(!sb.empty())
                {
					StringBuilder lastBit = escapeTextInPlace(sb);

					_textInPDFFormat.Append(getStartDelimiter());
					_textInPDFFormat.Append(lastBit);
					_textInPDFFormat.Append(getEndDelimiter());
				}
			}

			if(isLast)
            {
				_textInPDFFormat.Append("]");
			}
        }

		/// <summary>
		/// The pair must match _isUnicodeFont, just as the escaping path does.
		/// </summary>
		public String getStartDelimiter(){
			if (_isUnicodeFont){
				return "<";
			}
			else{
				return "(";
			}				
		}
		public String getEndDelimiter(){
			if (_isUnicodeFont){
				return ">";
			}
			else{
				return ")";
			}				
		}

        public bool isEmpty()
        {
            return ((_letters == null) || (_letters.size() == 0));
        }

        /// <summary>
        /// The font is stored as both key and value, so many words with the same font add one
        /// entry. A handle with no font adds nothing.
        /// </summary>
        public void getFonts(RenderingContext rc, GenericMap putHere)
        {
			ILogicalFontRO ilfro = rc.getFont(_font_handle);

			if (ilfro != null)
            {
				putHere[ilfro] = ilfro;
			}
		}

        /// <summary>
        /// word must not be null: updateFromSource returns quietly on null, but the lines after it
        /// read the word's fields. Geometry is copied after the style fields, so it holds the
        /// word's values at this point.
        /// </summary>
        public void setFields(RenderingContext rc, bool justified, GenericList letters, ObjectWithAttributes word, bool is_dummy_block_for_id)
        {
            _letters = letters;
            _justified = justified;

			updateFromSource(rc, word, is_dummy_block_for_id);

			offset_to_bottom_of_text = word.offset_to_bottom_of_text;
			allocation_offset_start_edge = word.allocation_offset_start_edge;
			allocation_block_progression_dimension = word.allocation_block_progression_dimension;
			allocation_inline_progression_dimension = word.allocation_inline_progression_dimension;
		}

        /// <summary>
        /// Divides the letter's total adjustment by the font size and truncates. Example: 1200 at
        /// size 12 gives 100. Only slot 0 is written. On a null letter or a zero font size the
        /// method returns early, so the array keeps whatever it held before.
        /// </summary>
        public void getAdjustmentThousandsthsOfEM(Letter letter, int[] beforeAfter)
        {
            if (letter == null || _font_size == 0f)
            {
				return;
			}
			int a = letter.getTotalAdjustment();
			beforeAfter[0] = (int)(a/_font_size);
		}

        /// <summary>
        /// return true if bold has to be synthesized.
        /// </summary>
        public bool establishFont(RenderingContext rc, TextState pts)
        {
            ILogicalFont logical_font = rc.getFont(_font_handle);

			PDFRenderingContext pdf = (PDFRenderingContext) rc;

			IFont phy = pdf.getPhysicalFontFromLogicalFont(rc, logical_font);

			bool synthesizeBold = false;
            if(logical_font != null && logical_font is BoldFontShim)
            {
				synthesizeBold = true;	
			}
			pts.setFont(rc, phy, _font_size, synthesizeBold);

			return synthesizeBold;
		}

		public static FOColour BLACK = new FOColour("black");

        /// <summary>
        /// A null or transparent colour leaves the current fill colour as it is and returns false.
        /// </summary>
        public bool establishColor(RenderingContext rc, TextState pts)
        {
            bool setacolor = false;
			if(_color != null && ! _color.getIsTransparent()){
				pts.setNonStrokingColor(rc, _color);
				setacolor = true;

			}
			return setacolor;
		}

		/**
		 * returns true iff it resent the line start in pdf (done because of a font change for example); 
		 * Align was forwarded from the Line parent.
		 * */
        public bool writeAsPDF(RenderingContext rc, TextState pts, bool is_first, bool isLast, TextObject prevWord)
        {
			// A word that is both first and last with no letters writes nothing and returns false.
			bool newLineStart = false;

			if (is_first){
				if (isLast){
					if (_letters == null || _letters.size() < 1){
						return newLineStart;
					}
				}
			}

			if (_letters != null && _letters.size() >= 1){
                //This should not go below zero, because it can mess up the scheduling later on.
                //On Center justifies, negative adjustments are possible.
				Letter first = (Letter) _letters.first();
				int kern_off = Math.Max(0, first.getTotalAdjustment());

                // The first word moves to its start edge plus the first letter's clamped
                // adjustment, scaled by 0.001, with y negated. Example: edge 36000, adjustment
                // 500, bottom 12000 gives moveTo(36.5, -12).
                if (is_first)
                {
                   pts.textMoveTo(rc, (allocation_offset_start_edge + kern_off) * 0.001f,(-1 * offset_to_bottom_of_text ) * 0.001f);
                   newLineStart = true;
                }
                else if (prevWord != null)
                {
                    // The gap runs from the end of the previous word's area to this word's start
                    // edge. Example: previous start 10000 and width 20000 end at 30000; a start of
                    // 33600 at size 12 gives 3600 / 12 = 300.
                    float areadim = (prevWord.allocation_offset_start_edge + prevWord.allocation_inline_progression_dimension);

                    float gap= allocation_offset_start_edge - areadim;
                    
                    // At font size 0 the raw difference is used undivided.
                    if(_font_size != 0 && gap != 0){
                        gap /= _font_size;
                    }
                    
                    if (gap > 0)
                    {
                        // A large gap is passed in ±32000 steps. Example: 70000 becomes two calls
                        // with 32000 and then one with 6000.
                        while(gap > 32000)
                        {
                            pts.offsetBetweenWords(rc, 32000);
                            gap -= 32000;
                        }
                    }
                    else if (gap < 0)
                    {
                        while(gap < -32000)
                        {
                            pts.offsetBetweenWords(rc, -32000);
                            gap += 32000;
                        }
                    }
                    pts.offsetBetweenWords(rc, gap);
                    newLineStart = true;
                }

                escapeText(is_first, isLast);
				
				// The array is closed, and outputKerned called, only for the last word of the run.
				rc.write(_textInPDFFormat);
				if(isLast){
					pts.outputKerned(rc);
				}
			}
			return newLineStart;
		}

        /// <summary>
        /// Returns false for null, or for a different bottom offset, size, font handle, baseline
        /// shift or colour. It also returns false whenever this object is justified, whatever the
        /// other is.
        /// </summary>
        public bool getHasSameFontandFontSizeandYAndHasZeroRotation(TextObject other)
        {
            if (other == null)
            {
                return false;
            }
			if(other.offset_to_bottom_of_text != offset_to_bottom_of_text){
				return false;
			}

            if (other._font_size != _font_size)
            {
                return false;
            }

            if (_font_handle != other._font_handle)
            {
                return false;
            }

            if (other._baseline_shift != _baseline_shift)
            {
                return false;
            }
            // Two null colours count as equal; one null and one set do not.
            if(_color != null || other._color != null){
                if (_color == null)
                {
                    return false;
                }

                if (other._color == null)
                {
                    return false;
                }

                if (! _color.Equals(other._color))
                {
                    return false;
				}
			}
			if (_justified)
            {
                return false;
            }

            // Transforms are compared only when both are set. If either is null, this check
            // passes.
            if (_transform != null && other._transform != null){
                if (_transform.seq != other._transform.seq)
                {
                    return false;
                }
				if (_transform.matrix.m11 != other._transform.matrix.m11){
					return false;
				}
				if (_transform.matrix.m12 != other._transform.matrix.m12){
					return false;
				}
				if (_transform.matrix.m21 != other._transform.matrix.m21){
					return false;
				}
				if (_transform.matrix.m22 != other._transform.matrix.m22){
					return false;
				}
				if (_transform.matrix.dx  != other._transform.matrix.dx){
					return false;
				}
				if (_transform.matrix.dy  != other._transform.matrix.dy){
					return false;
				}
			}

            return true;
		}

        /// <summary>
        /// Decorations are on only for the exact strings "underline", "overline" and
        /// "line-through". Metrics from the font are scaled by the font size. Example: a thickness
        /// of 50 at size 12 gives 600.
        /// </summary>
        public void writeUnderlinesAndStrikeThrough(RenderingContext rc, TextState pts)
        {
            bool wantUnderline = false,wantLineThrgh = false, wantOverline = false;

            if ("underline".Equals(_decoration_underline))
            {
				wantUnderline = true;
			}

            if ("overline".Equals(_decoration_overline))
            {
				wantOverline = true;
			}

            if ("line-through".Equals(_decoration_linethrough))
            {
                wantLineThrgh = true;
			}

			if (! wantUnderline && ! wantOverline && ! wantLineThrgh){
				return;
			}

			int underlineThickness=0,underlineOffset = 0;
			int overlineThickness =0,overlineOffset  = 0;
			int strikeThickness=0,strikeOffset=0;

            ILogicalFont lf = rc.getFont(_font_handle);

            if (wantUnderline)
            {
				underlineThickness = 200;
                if (lf != null)
                {
					float tmpThick = lf.getUnderlineThickness();
                    if (tmpThick > 0)
                    {
						underlineThickness = (int) (tmpThick * _font_size);
					}
				}
				// When a font is found, the default 1200 is always replaced by the negated font
				// offset times size, even if that is zero. Thickness, by contrast, is replaced
				// only when it is positive.
				underlineOffset = 1200;
                if (lf != null)
                {
                    float tmpOffset = -1 * lf.getUnderlineOffset();
                    underlineOffset = (int) (tmpOffset * _font_size);
                }
            }
            if (wantOverline)
            {
				overlineThickness = 200;
                if (lf != null)
                {
					// Overline reuses the font's underline thickness. Its offset is -1000 times
					// the size (-12000 at size 12), or 0 when no font is found.
					float tmpThick = lf.getUnderlineThickness();

                    if (tmpThick > 0)
                    {
						overlineThickness = (int) (tmpThick * _font_size);
					}
				}
				overlineOffset = 0;
                if (lf != null) {
					overlineOffset = (int) (_font_size * -1000);	
				}
			}
            if (wantLineThrgh)
            {
				wantLineThrgh    = true;
				strikeThickness  = 100;
                // Default: 0.35 of an em above the bottom; at size 12 that is 4200. The font's
                // strikeout offset replaces it only when the font's strikeout thickness is
                // positive.
                strikeOffset     = (int)(_font_size * 1000.0 * 0.35);

                if (lf != null)
                {
					float strikeThick = lf.getStrikeoutThickness();

                    if (strikeThick > 0)
                    {
						strikeThickness = (int) (strikeThick * _font_size);               
						int intoff = lf.getStrikeoutOffset();                                        
						strikeOffset = (int) (intoff * _font_size);
					}
				}
			}
            if (wantUnderline || wantLineThrgh || wantOverline)
            {
				// Decorations are drawn only for a word with letters. They are drawn inside a
				// saved graphics state with the transform applied, so neither the transform nor
				// the colour outlasts them.
				if (_letters != null && _letters.size() > 0){
					pts.pushGraphicsState(rc);
					pts.translate(rc, getTransform());
                    Letter first = (Letter) _letters.first();
					first.getTotalAdjustment();
                    if (wantLineThrgh)
                    {
                        FOColour color = _color;
						pts.handleStrikethrough(rc, offset_to_bottom_of_text, allocation_offset_start_edge, _font_size, strikeOffset,
						   allocation_inline_progression_dimension, strikeThickness, color);
					}
                    if (wantUnderline)
                    {
						FOColour color = _color;
						pts.handleUnderline(rc, offset_to_bottom_of_text, allocation_offset_start_edge, underlineOffset,
						   allocation_inline_progression_dimension, underlineThickness, color);
					}
                    if (wantOverline)
                    {
						FOColour color = _color;
						pts.handleOverline(rc, offset_to_bottom_of_text, allocation_offset_start_edge, overlineOffset, 
						   allocation_inline_progression_dimension, overlineThickness, color);
					}	
					pts.popGraphicsState(rc);
				}
			}
        }

		public GenericList getLetters(){
			return _letters;
		}

        public int getLocalSpaceStartOffset()
        {
			return allocation_offset_start_edge;
		}


		/// <summary>
		/// Bottom offset minus ascender. Example: 12000 - 9000 = 3000. The ascender stays 0 unless
		/// setOffsets was called, and then this returns the bottom offset itself.
		/// </summary>
		public int getLocalSpaceBeforeOffset(){
			return offset_to_bottom_of_text - ascender;
		}

		public String getUid()
        {
			return _uid;
		}

        public bool getSourceWasRoot(){
			return _source_was_root;
		}

		public float    _font_size;
		private bool 	_justified;
        /// <summary>
        /// Rebuilt on each escapeText call and written by writeAsPDF.
        /// </summary>
        public  StringBuilder _textInPDFFormat;
        private GenericList _letters;

        private short _font_handle;
        private bool _isUnicodeFont;
		private IUnicodeFont _unicodeFont;        
		/// <summary>
		/// Layout geometry copied from the word or from setOffsets; writeAsPDF scales these by
		/// 0.001 for text moves.
		/// </summary>
		private int      allocation_offset_start_edge;
		private int      offset_to_bottom_of_text;
		private int      ascender;

        private int      allocation_inline_progression_dimension;
		private int      allocation_block_progression_dimension;

        private String _decoration_underline;
        private String _decoration_overline;
        private String _decoration_linethrough;

		private String 	 _uid;
		private int _baseline_shift;
		private FOColour _color;
        private bool _source_was_root;
	}
}
