/*
 * Turns one run of laid-out letters into a piece of a PDF text array of literal or hex strings
 * mixed with numeric kerning adjustments, and draws any underline, overline or strike-through for
 * that run. The constructor fixes font size, logical font and priority. setFields, setSource or
 * setAttributeSource attach the source formatting object, and updateFromSource derives baseline
 * shift and colour from it. setXY gives the position in thousandths of a point. writeAsPDF is
 * called over a sequence of these objects with isFirst and isLast flags. The first call sets font,
 * rise and colour and opens the array, later calls add word gaps measured from prevWord, and the
 * last call closes the array.
 */
using System;
using System.Text;

using xslfo.formattingobjects;
using xslfo.collections;
using xslfo.logical;
using xslfo.renderer;
using xslfo.color;
using xslfo.constants;
using xslfo.utils;
using torbera.constants;
using torbera.interfaces;


namespace torbera.destinations.pdf {
	/// <summary>
	/// This represents a PDF string of text, with potential Kerning offsets
	/// </summary>
	internal class TextObject : torbera.interfaces.IWriteableText,
	                            torbera.interfaces.IEnumerateUsedFonts,
	                            torbera.interfaces.IHasSource,
	                            torbera.interfaces.ITextObject,
	                            torbera.interfaces.IHasPriority,
	                            torbera.interfaces.IHasSubPriority {
		/// <summary>
		/// Counter shared by every instance; each constructor takes the next value from it.
		/// </summary>
		private static int _sSequence;
		/// <summary>
		/// Creation order of this instance, returned by getSubPriority so that objects with equal
		/// priority can keep the order in which they were built.
		/// </summary>
		private int _sequence;

        /// <summary>
        /// z-index, returned by getPriority.
        /// </summary>
        private int _priority;

        /// <summary>
        /// Translated to degrees by OrientationHelper. A nonzero value makes writeAsPDF rotate
        /// instead of offsetting from the previous word, and makes
        /// hasSameFontandFontSizeandYAndHasZeroRotation return false.
        /// </summary>
        private eReferenceOrientation _orientation;

        /// <summary>
        /// Fill colour written back after the last object of a run when this call changed the
        /// colour.
        /// </summary>
        private static FOColour BLACK = new FOColour("black");

        /// <summary>
        /// Read from property 131 of the source in updateFromSource; stays null until a source is
        /// set.
        /// </summary>
        private FOColour _color;

        /**
         * This is a place holder for unicode fonts, in which case even pre-set font names should be
         * considered unicode.
         */
        private bool _isUnicodeFont;
        
        /// <summary>
        /// Maps each character before hex expansion in escapeTextInPlaceUnicode; set only through
        /// setUnicodeFont.
        /// </summary>
        private torbera.interfaces.IUnicodeFont _unicodeFont;

        /// <summary>
        /// Indices into the two-element adjustment array filled by getAdjustmentThousandsthsOfEM.
        /// </summary>
        public const int BEFORE = 0;
        public const int AFTER = 1;

        #region "Public Data"
        /// <summary>
        /// Set by setSource, setAttributeSource or setFields; each of them then calls
        /// updateFromSource.
        /// </summary>
        public ObjectWithAttributes _source; // if not null, get placeX,placeY from here

        /// <summary>
        /// Divisor that turns thousandths of a point into thousandths of an em for kerning and word
        /// gaps; zero makes getAdjustmentThousandsthsOfEM write nothing and leaves word gaps
        /// undivided.
        /// </summary>
        public float _cachedFontSize;
        /// <summary>
        /// In points; writeAsPDF and writeUnderlinesAndStrikeThrough overwrite both from _x and _y
        /// divided by 1000.
        /// </summary>
        public float _placedX;
        public float _placedY;
        //
        // Points, for output in PDF .. NOT MPS UNITS
        //
        public int _widthOfTextMPS; // width of the unisolated string of text, units vary by which constructor is called, never pts, and possibly in/out of context of below
        /// <summary>
        /// A justified object makes hasSameFontandFontSizeandYAndHasZeroRotation return false.
        /// </summary>
        private bool _justified;

        /**
         * PDF-Formatted text, potentially kerned.
         */
        public StringBuilder _textInPDFFormat;
        /// <summary>
        /// Null or empty means isEmpty is true and writeAsPDF only records the last position.
        /// </summary>
        private GenericList _letters; // type Letter
        /// <summary>
        /// May be null at construction; writeAsPDF then asks the font factory for the source's
        /// font. Fonts are compared by reference, not by value.
        /// </summary>
        private ILogicalFontRO _logicalFont;
        #endregion "Public Data"

        /// <summary>
        /// Position in thousandths of a point; writeAsPDF divides by 1000 to get points. _x also
        /// serves as the sub-sub-priority.
        /// </summary>
        private int _x;
        private int _y;
        /// <summary>
        /// Divided by 1000 before being passed to handleRise.
        /// </summary>
        private float _baselineShift;

        #region "Public Members"
        /**
         * @param font should be null if the font is a unicode font.
         * @param priority corresponds to the z-index.  higher priority objects get placed on the
         * page later than lower-priority objects.
         */
        public TextObject(float fs, 
                          ILogicalFontRO font,
                          int priority) {
            _cachedFontSize = fs;
            _logicalFont = font;
            _unicodeFont = null;
            _isUnicodeFont = false;
            // Positions and width start at zero until setXY, setPlacedPts or setFields supply
            // them.
            _placedX = _placedY = _widthOfTextMPS = _x = _y = 0;
            _source = null;
            _textInPDFFormat = null;
            _priority = priority;

            // we need to keep track of what priority we should be 
            // in respect to earlier parallel writteableText instances
            _sequence = _sSequence++;
            // Once the counter reaches int.MaxValue it restarts at 0, so it never overflows, but
            // sequence numbers handed out after the wrap sort before older ones.
            if (_sSequence >= int.MaxValue) {
                _sSequence = 0;
            }
        }

        /// <summary>
        /// Replaces the width that setFields may have stored.
        /// </summary>
        public void setWidthOfText(int mps) {
            _widthOfTextMPS = mps;
        }

        /**
          * Given current source, extract area x from word. Go up in parents to text-area to add 
          * offset in when 'textarea_isdeferred'. 
          * Source can be null, in which case return placed.
          * No side effects here.
          */
        public float getSourceWordX() {
            // Source areas are in thousandths of a point, so multiplying by 0.001 gives points.
            // For example, area_x 36000 gives 36. A deferred word first adds its text-area
            // parent's x, so 10000 + 36000 gives 46.
            if (_source != null) {
                if (_source is FOWord) {
                    FOWord word = (FOWord)_source;
                    if (word.textarea_isdeferred) {
                        return (word.textarea_deferredParentX + word.area_x) * 0.001f;
                    } else {
                        return word.area_x * 0.001f;
                    }
                } else {
                    return _source.area_x * 0.001f;
                }
            }
            // Without a source, the last placed value in points is returned.
            return _placedX;
        }

        /**
         * Given current source, extract area y from word. Go up in parents to text-area to add 
         * offset in when 'textarea_isdeferred'. 
         * Source can be null, in which case return placed.
         * No side effects here.
         */
        public float getSourceWordY() {
            // Same rule as getSourceWordX, applied to the y values and the deferred parent's y.
            if (_source != null) {
                if (_source is FOWord) {
                    FOWord word = (FOWord)_source;
                    if (word.textarea_isdeferred) {
                        return (word.textarea_deferredParentY + word.area_y) * 0.001f;
                    } else {
                        return word.area_y * 0.001f;
                    }
                } else {
                    return _source.area_y * 0.001f;
                }
            }
            return _placedY;
        }
        /// <summary>
        /// Values are taken as points, the same unit getSourceWordX and getSourceWordY return
        /// without a source.
        /// </summary>
        public void setPlacedPts(float x,
                                 float y) {
            _placedX = x;
            _placedY = y;
        }

        /**
         * Creating a source to create a TextObject will automatically create the placed instance vars.
         */
        public void setSource(RenderingContext rc,
                              ObjectWithAttributes source) {
            // Identical in effect to setAttributeSource.
            _source = source;
            updateFromSource(rc);
        }

        /// <summary>
        /// A word reuses the baseline shift already stored on it. Any other object has it computed
        /// by LineStacker from the factory's font and property 66 in points. Both paths take the
        /// colour from property 131. With no source, earlier values stay as they were.
        /// </summary>
        private void updateFromSource(RenderingContext rc) {
            if (_source != null) {
                if (_source is FOWord) {
                    FOWord word = (FOWord)_source;
                    _baselineShift = word.textarea_baselineShift;

                } else {
                    ILogicalFontRO font = rc.getFontFactory().getFont(_source);
                    float baseFontSize = _source.get(66).getPts(_source);
                    _baselineShift = xslfo.stackers.LineStacker.calculateBaselineShift(_source,font,baseFontSize);
                }
                _color = _source.get(131).getColor(_source);
            }
        }
        public float getBaselineShift() {
            return _baselineShift;
        }
        public float getSourceAreaWidthMps() {
            if (_source == null) {
                return 0f;
            } else {
                // Inline progression dimension of the source, in the same thousandths units as its
                // area.
                return _source.area_inlineProgressionDimension;
            }
        }
        public float getSourceAreaHeightMps() {
            if (_source == null) {
                return 0;
            } else 
            if (_source.area_blockProgressionDimension != 0) {
                return _source.area_blockProgressionDimension;
            } else {
                ObjectWithAttributes parent = _source.getParent();
                if (parent == null) {
                    return 0;
                } else {
                    return parent.area_blockProgressionDimension;
                }
            }
        }
        public float getCachedFontSize() {
            return _cachedFontSize;
        }

        /// <summary>
        /// Switches escaping to hex expansion and the delimiters to angle brackets; nothing shown
        /// here switches back.
        /// </summary>
        public void setUnicodeFont(torbera.interfaces.IUnicodeFont fnt) {
            _isUnicodeFont = true;
            _unicodeFont = fnt;
        }

        public void setXY(int x,
                          int y) {
            _x = x;
            _y = y;
        }
        /// <summary>
        /// Must use the same branch as getStartDelimiter and getEndDelimiter, or the escaped text
        /// would not match its delimiters.
        /// </summary>
        public void escapeTextInPlace(StringBuilder sourceText) {
            if (_isUnicodeFont) {
                escapeTextInPlaceUnicode(sourceText);
            } else {
                escapeTextInPlaceNonUnicode(sourceText);
            }
        }
        public void escapeTextInPlaceUnicode(StringBuilder sourceText) {
            // Built separately and then copied back, because each character may expand to several
            // output characters.
            StringBuilder result = new StringBuilder();
            if (_unicodeFont == null) {
                // Without a unicode font, the raw character codes are expanded untranslated after
                // logging.
                torbera.logging.Logger.getLogger().severe(
                        "escapeTextInPlaceUnicode:: unicode font is missing");
                for (int i=0; i<sourceText.Length; i++) {
                    result.Append(CharUtils.expandcharCode(sourceText[i]));
                }
                sourceText.Length = 0;
                sourceText.Append(result);
            } else {
                for (int i=0; i<sourceText.Length; i++) {
                    result.Append(CharUtils.expandcharCode(_unicodeFont.translate(sourceText[i])));
                }
                sourceText.Length = 0;
                sourceText.Append(result);
            }
        }
        /**
         * Changes escape sequences to proper, formats for PDF, and makes octal for
         * anything > 127, two octal codes (high byte, low byte) for anything > 255.
         */
        public void escapeTextInPlaceNonUnicode(StringBuilder sourceText) {
            // Tracked by hand because insertions lengthen the builder during the loop.
            int ilen = sourceText.Length;
            for (int i=0; i<ilen; i++) {
                char c = sourceText[i];
                /**
                 * One byte char sets
                 */
                if (c > 255) {
                    sourceText[i] = '\\';
                    String bytes = Convert.ToString(c >> 8, 8).PadLeft(3, '0') + "\\" + Convert.ToString(c & 0xFF, 8).PadLeft(3, '0');
                    sourceText.Insert(i + 1, bytes);
                    ilen += bytes.Length;
                    // The inserted backslash is a delimiter, so the inserted codes are stepped over.
                    i += bytes.Length;
                } else if (c > 127) {
                    sourceText[i] = '\\';

                    String hex = Convert.ToString((int)c,8);
                    sourceText.Insert(i + 1, hex);
                    ilen += hex.Length;
                }
                // Literal-string delimiters and backslash get a backslash prefix. The extra
                // increment skips the original character, so "(a)" becomes \(a\).
                if (c == '(' || c == ')' || c == '\\') {
                    sourceText.Insert(i, '\\');
                    i++;
                    ilen++;
                }
            }
        }
        /// <summary>
        /// Rebuilt on every call. The opening bracket is written only for the first object and the
        /// closing bracket only for the last, so a run of objects shares one array.
        /// </summary>
        private void escapeText(bool isFirst,
                                bool isLast) {
            _textInPDFFormat = new StringBuilder();

            if (isFirst)
                _textInPDFFormat.Append("[");

            if (_letters != null && _letters.size() > 0) {
                StringBuilder ongoingText = new StringBuilder();
                // Reused across letters. totalAdjustment carries the previous letter's AFTER value
                // into the next letter's total.
                int[] adjustment = new int[2];  // before, after
                int totalAdjustment = 0, kerns=0;
                char ch;
                int total;
                foreach (xslfo.formattingobjects.Letter letter in _letters) {
                    ch = letter.code;
                    getAdjustmentThousandsthsOfEM(letter,adjustment);
                    total =  adjustment[BEFORE]+totalAdjustment;
                    totalAdjustment = adjustment[AFTER];

                    // So: did the next letter have an adjustment? 
                    if (total != 0) {
                        if (ongoingText.Length > 0) {
                            escapeTextInPlace(ongoingText);
                            _textInPDFFormat.Append(getStartDelimiter())
                                            .Append(ongoingText)
                                            .Append(getEndDelimiter());
                            ongoingText.Length = 0;
                            
                        }
                        int decimalPlaces = total;
                        //
                        // Some font files seem to have problems with
                        // a number that has too many characters.
                        // Instead, we'll just work within a constrained
                        // numeric range:
                        // 0.000000mm 0.000000mm Td [(Letter: A)-32000(Letter: B)] TJ
                        //
                        while (decimalPlaces > 32000) {
                            _textInPDFFormat.Append(" -32000");
                            decimalPlaces -= 32000; //WARNING this only works for single font
                        }
                        // Negated because a positive number in a PDF text array moves the next
                        // glyph left. A total of 50 is written as -50, which moves the next glyph
                        // 50 thousandths of an em to the right.
                        _textInPDFFormat.Append(" ").Append(-decimalPlaces);
                        kerns++;
                    }
                    ongoingText.Append(ch);
                }
                // And, if we have unwritten chars, write'em out anyway
                if (ongoingText.Length > 0) {
                    escapeTextInPlace(ongoingText);
                    _textInPDFFormat.Append(getStartDelimiter())
                                    .Append(ongoingText)
                                    .Append(getEndDelimiter());
                }
            }
            if (isLast)
                _textInPDFFormat.Append("]");
        }

        /**
         * The start delimiter might be "(" or "<", dependent on font.
         */
        public string getStartDelimiter() {
            if (_isUnicodeFont) {
                return "<";
            } else {
                return "(";
            }
        }
        public string getEndDelimiter() {
            if (_isUnicodeFont) {
                return ">";
            } else {
                return ")";
            }
        }
        public bool isEmpty() {
            return _letters == null || _letters.size() == 0;
        }
        /// <summary>
        /// Registers the logical font as both key and value. When no font was given and writeAsPDF
        /// has not yet looked one up, nothing is added.
        /// </summary>
        public void getFonts(RenderingContext rc,
                             GenericMap putHere) {
            ILogicalFontRO lf = _logicalFont;
            if (lf != null) {
                putHere[lf] = lf;
            }
        }

        /** Called when creating a TextDecoration */
        public void setAttributeSource(RenderingContext rc, ObjectWithAttributes pSource) {
            _source = pSource;
            updateFromSource(rc);
        }

        /// <summary>
        /// Sets every layout value and then derives baseline shift and colour from the new source.
        /// </summary>
        public void setFields(RenderingContext rc,
                              int mps,
                              bool justified,
                              xslfo.collections.GenericList letters, // type Letter
                              eReferenceOrientation ori,
                              ObjectWithAttributes pSource) {
            _source = pSource;
            _orientation = ori;
            _widthOfTextMPS = mps;
            _letters = letters;
            _justified = justified;
            updateFromSource(rc);
        }
        #endregion "Public Members"
		
        /** Gets the FO that is the basis for this text object (if any).
        */
        public ObjectWithAttributes getSource() {
            return _source;
        }

        /// <summary>
        /// Divides the letter's total adjustment (thousandths of a point) by the font size and
        /// truncates. For example, 600 at 12 pt gives 50 thousandths of an em. Only BEFORE is
        /// written; a null letter or zero font size leaves the array untouched.
        /// </summary>
        public void getAdjustmentThousandsthsOfEM(Letter letter,
                                                  int[] beforeAfter) {
            if (letter == null || _cachedFontSize == 0) {
                return;
            }
            // We'll always get a word's worth of kerns vs character kerns
            int totalAdjustment = letter.getTotalAdjustment();
            beforeAfter[BEFORE] = (int)(totalAdjustment / _cachedFontSize);
        }		

        #region "IHasPriority Implementation"
        public float getWidthOfTextMPS() {
            return _widthOfTextMPS;
        }
        public int getY() {
            return _y;
        }
        public int getX() {
            return _x;
        }
        /// <summary>
        /// Higher values are placed on the page later.
        /// </summary>
        public int getPriority() {
            return _priority;
        }
        public int getSubPriority() {
            return _sequence;
        }
        /// <summary>
        /// Third sort key after priority and creation sequence.
        /// </summary>
        public int getSubSubPriority() {
            return _x;
        }
        #endregion "IHasPriority Implementation"

        #region "IWriteableText Implementation"
        public bool writeAsPDF(RenderingContext rc,
                               TextState pts,
                               bool isFirst,
                               bool isLast,
                               TextObject prevWord) {
            // True only when a positioning operation was emitted: a text move, word offsets or a
            // move-and-rotate.
            bool result = false;
            bool colorSet = false;
            // A run that is a single empty object records its position and emits no font, colour
            // or text.
            if (isFirst && isLast &&  (_letters == null || _letters.size() < 1)) {
                pts.setLastObjectXY(_placedX, _placedY);
                return result;
            }
            // Requires rc to be a PDFRenderingContext, because of the cast below. Font, size, rise
            // (baseline shift in points) and any non-transparent colour are set once per run.
            if (isFirst) {
                if (_logicalFont == null) {
                    _logicalFont = rc.getFontFactory().getFont(_source);
                }
                PDFRenderingContext pdfrc = (PDFRenderingContext)rc;
                IFont realFont = pdfrc.getFontObject(_logicalFont);
                pts.setFont(rc, realFont, _cachedFontSize);
                pts.handleRise(rc, _baselineShift/1000);
	            if (_color != null && !_color.isTransparent()) {
		            pts.setNonStrokingColor(rc, _color);
                    colorSet = true;
	            }
            }
            // An empty object in a longer run still records its position but writes no text.
            if (_letters == null || _letters.size() < 1) {
                pts.setLastObjectXY(_placedX, _placedY);
                return result;
            }

            // Thousandths of a point to points.
            _placedX = _x / 1000f;    // points
            _placedY = _y / 1000f; // points

            Letter firstLetter = (Letter)_letters.first();
            int adjustment = firstLetter.getTotalAdjustment();
            // A positive adjustment on the first letter moves the start right. It uses integer
            // division, so 1500 adds 1 point.
            if (adjustment > 0) {
                _placedX = _placedX + (adjustment / 1000);
            }
            // Zero rotation uses a text move for the first object and relative word gaps for the
            // rest. Any rotation repositions each object absolutely with moveToAndRotate.
            int rotationDegrees = OrientationHelper.translate(_orientation);
            if (rotationDegrees == 0) {
                if (isFirst) {
                    pts.textMoveTo(rc, _placedX, _placedY);
                    result = true;
                } else {
                    // A non-first object with no previous word emits no positioning and leaves
                    // result false.
                    if (prevWord != null) {
                        // The gap runs from the previous word's end to this start and is divided
                        // by the font size. For example, end 10000 + 20000 = 30000 and start 33000
                        // give 3000, which at 12 pt is 250.
                        float pend = prevWord._x +prevWord._widthOfTextMPS;
                        float myStart = _x;
                        float offset = myStart-pend;
                        if (_cachedFontSize != 0 && offset != 0) {
                            offset = offset/_cachedFontSize;
                        }
                        // Gaps larger than 32000 in either direction are emitted in 32000-sized
                        // steps before the remainder.
                        if (offset > 0) {
                            while (offset > 32000) {
                                pts.offsetBetweenWords(rc, 32000);
                                offset -= 32000;
                            }
                        } else if (offset < 0) {
                            while (offset < -32000) {
                                pts.offsetBetweenWords(rc, -32000);
                                offset += 32000;
                            }
                        }
                        pts.offsetBetweenWords(rc, offset);
                        result = true;
                    }
                }
            } else {
                pts.moveToAndRotate(rc, _placedX, _placedY, rotationDegrees);
                result = true;
            }
            pts.setLastObjectXY(_placedX,_placedY);
            // Must follow the positioning above, since the text it builds is written straight
            // after it.
            escapeText(isFirst, isLast);
            rc.write(_textInPDFFormat);
            if (isLast) {
                // Only the last object closes the kerned output.
                pts.outputKerned(rc);
	            if (colorSet) {
		            pts.setNonStrokingColor(rc, BLACK);
	            }
            }
            return result;
        }

        /// <summary>
        /// True only for the same y, font size, baseline shift and logical font instance, zero
        /// orientation on both, matching colours (two nulls count as equal), and this object not
        /// justified.
        /// </summary>
        public bool hasSameFontandFontSizeandYAndHasZeroRotation(TextObject other) {
            if (other == null) {
                return false;
            }
            if (other._y != _y) {
                return false;
            }
            if (other._cachedFontSize != _cachedFontSize) {
                return false;
            }
            if ((int)_orientation != 0) {
                return false;
            }
            if ((int)other._orientation != 0) {
                return false;
            }
            if (!Object.ReferenceEquals(_logicalFont, other._logicalFont)) {
                return false;
            }
            if (other._baselineShift != _baselineShift) {
                return false;
            }
            // compare font colour
            if (_color != null || other._color != null) {
                if (_color == null) {
	                return false;
                }
                if (other._color == null) {
	                return false;
                }
                if (!_color.Equals(other._color)) {
	                return false;
                }
            }
            // compare justification
            if (_justified) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds the ancestor chain nearest-first and hands it to copyInheritedObjectsFrom. It
        /// then cuts only the direct parent link, except when that parent is a deferred line.
        /// </summary>
        public void disconnectSourceWordsFromParentPages() {
            if (_source != null) {
                GenericList ancestors = new GenericList();
                ObjectWithAttributes s = _source.getParent();
                while (s != null) {
                    ancestors.push_back(s);
                    s = s.getParent();
                }
                _source.copyInheritedObjectsFrom(ancestors);
                s = _source.getParent();
                if (s != null) {
                    if (s is FOLine && ((FOLine)s).isDeferred()) {
                        return;
                    }
                    s.setParent(null);
                }
            }
        }
        #endregion "IWriteableText Implementation"

        /// <summary>
        /// Properties 124, 125 and 126 are compared with "underline", "overline" and
        /// "line-through". If none matches, the method returns before any state changes.
        /// </summary>
        public void writeUnderlinesAndStrikeThrough(RenderingContext rc, TextState pts) {
            if (_source == null) {
                return;
            }
            String underlineStr = _source.get(124).getString(_source);
            String overlineStr = _source.get(125).getString(_source);
            String lineThroughStr = _source.get(126).getString(_source);
            bool underline = false;
            bool lineThrough = false;
            bool overline = false;
            if ("underline".Equals(underlineStr)) {
                underline = true;
            }
            if ("overline".Equals(overlineStr)) {
                overline = true;
            }
            if ("line-through".Equals(lineThroughStr)) {
                lineThrough = true;
            }
            if (!underline && !overline && !lineThrough) {
                return;
            }

            // Placed values are refreshed here even when writeAsPDF has not run.
            _placedX = _x / 1000f;
            _placedY = _y / 1000f;
            
            pts.setLastObjectXY(_placedX,_placedY);

            int underlineThickness = 0;
            int underlineOffset = 0;
            
            int overlineThickness = 0;
            int overlineOffset = 0;
            
            int xStrikeOffset = 0;
            int strikeHeight = 0;

            // Without a font, thickness is 200 and offset 1200. With a font, a positive thickness
            // is scaled by font size, and the offset is the negated underline position times font
            // size. For example, a position of -100 at 10 pt gives 1000.
            if (underline) {
                underlineThickness = 200;
                if (_logicalFont != null) {
                    float t = _logicalFont.getUnderlineThickness();
                    if (t > 0) {
                        underlineThickness = (int)(t * _cachedFontSize);
                    }
                }

                underlineOffset = 1200;
                if (_logicalFont != null) {
                    float up =  -_logicalFont.getUnderlinePosition();
                    underlineOffset = (int)(up * _cachedFontSize);
                }
            }
            if (overline) {
                overlineThickness = 200;
                if (_logicalFont != null) {
                    float t = _logicalFont.getOverlineThickness();
                    if (t > 0) {
                        overlineThickness = (int)(t * _cachedFontSize);
                    }
                }

                // Without a font the offset stays 0; otherwise it is minus one em in thousandths,
                // so 12 pt gives -12000.
                overlineOffset = 0;
                if (_logicalFont != null) {
                    overlineOffset = (int)(_cachedFontSize * -1000);
                }
            }
            // Defaults are height 100 and offset 0.35 em in thousandths (12 pt gives 4200). Both
            // are replaced from the font only when its strikeout size is positive.
            if (lineThrough) {
		        strikeHeight = 100; 
		        xStrikeOffset = (int)(_cachedFontSize * 1000 * 0.35);

                if (_logicalFont != null) {
                    float t = _logicalFont.getStrikeoutSize();
                    if (t > 0) {
                        strikeHeight = (int)(t * _cachedFontSize );
                        int p = _logicalFont.getStrikeoutPosition();
                        xStrikeOffset = (int)(p * _cachedFontSize);
                    }
                }
            }

            if (underline || lineThrough || overline) {
                // Lines are drawn only when there are letters, spanning _widthOfTextMPS from _x in
                // the text colour, which may be null.
                if (_letters != null && _letters.size() > 0) {
                    int x = _x;
                    int w = _widthOfTextMPS;
                    int rotation = OrientationHelper.translate(_orientation);
                    if (lineThrough) {
                        FOColour colourS = _color;
                        pts.handleStrikethrough(rc, _y, x, _cachedFontSize, xStrikeOffset, w, strikeHeight, colourS, rotation);
                    }
                    if (underline) {
                        FOColour colourS = _color;
                        pts.handleUnderline(rc, _y, x, underlineOffset, w, underlineThickness, colourS, rotation);
                    }
                    if (overline) {
                        FOColour colourS = _color;
                        pts.handleOverline(rc, _y, x, overlineOffset, w, overlineThickness, colourS, rotation);
                    }
                }
            }
        }
        /// <summary>
        /// Returns the stored list itself, so changes made by callers affect later writes.
        /// </summary>
        public GenericList getLetters() {
            return _letters;
        }
    }
}
