/*
 * Models a word as a list of Letter records, each carrying a code, glyph width, kerning, letter
 * spacing, alignment and compression. calculateWidth fills these per-letter metrics from the font
 * and the word's properties, and then recalculateWidth sums the letters into
 * area_inlineProgressionDimension. Justification and overflow methods then adjust individual
 * letters and the stored width. shrinkAndReturnOverflow splits the word at a width limit and
 * returns the remainder as a new word. Property-derived values such as the link destination and
 * white-space settings are cached on the instance, and text objects are kept only for words inside
 * a basic link, for later annotation placement.
 */
using System;
using torbera.constants;
using torbera.interfaces;
using torbera.logging;
using xslfo.collections;
using xslfo.constants;
using xslfo.interfaces;
using xslfo.properties;
using xslfo.regex;
using xslfo.renderer;
using xslfo.text;
using xslfo.utils;
using xslfo.utils.creators;
using xslfo.destinations.pdf.writers;
using torbera.destinations.pdf;
namespace xslfo.formattingobjects
{
	class FOWord : xslfo.logical.ObjectWithContent,System.ICloneable,AnObjectWithBorders,IPDFWritable,IVisitable

	{
		#region Public methods

		/// <summary>
		/// Default height source for a word. Subclasses may override it.
		/// </summary>
		public virtual eHeightSource getHeightSource()
		{
			return eHeightSource.font_size;
		}

		/// <summary>
		/// calculateWidth uses this font when set, and otherwise asks the font factory.
		/// </summary>
		public void setFont(ILogicalFont font)
		{
			_font=font;
		}

        public bool hyperlinkAlreadyWritten()
        {
            return _hyperlinkWritten;
        }
        public void setHyperlinkWritten(bool value)
        {
            _hyperlinkWritten=value;
        }
		public ILogicalFont getFont()
		{
			return _font;
		}
		public override void dumpPosition()
		{
			char[] characters = getCharactersInArray();
			string pText = new string(characters, 0, characters.Length);
			if (pText.IndexOf("&") >= 0) {
				pText.Replace("&", ".");
			}
			bool basic = _insideABasicLink;
			foreach (Letter let in _letters) {
				Letter letter = (Letter)let;
			}
		}
		/// <summary>
		/// The new letter has only its code set. Its widths stay zero until calculateWidth runs.
		/// Nothing is added when the letter list is null.
		/// </summary>
		public void push_back(char ch) {
			Letter letter = new Letter();
			letter.code = ch;
			if (_letters != null) {
				_letters.push_back(letter);
			}
		}
		public void push_front(char ch) {
			Letter letter = new Letter();
			letter.code = ch;
			if (_letters != null) {
				_letters.push_front(letter);
			}
		}
        public void push_back(Letter other)
        {
            if (_letters != null) {
                _letters.push_back(other);
            }
        }
        public void push_front(Letter other)
        {
            if (_letters != null) {
                _letters.push_front(other);
            }
        }

		/// <summary>
		/// Rebuilds the word width from scratch by summing each letter's getWidth(), so an empty
		/// word gives 0. _justified is set when any letter carries a non-zero alignment.
		/// </summary>
		public virtual int recalculateWidth() {
			area_inlineProgressionDimension = 0;
			_justified=false;
			if (_letters != null) {
				foreach (Letter let in _letters) {
					area_inlineProgressionDimension += let.getWidth();
					if (let.alignment != 0) {
						_justified=true;
					}

				}
			}
			return area_inlineProgressionDimension;
		}
		/// <summary>
		/// Takes the block dimension from the minimum pseudo line height property, resolved as an
		/// mps value.
		/// </summary>
		public virtual int recalculateBlockProgressionDimension()
		{
			area_blockProgressionDimension = (get(Prop.MIN_PSEUDO_LINE_HEIGHT) as Property).getMps(this);
			return area_blockProgressionDimension;
		}

        /// <summary>
        /// Only words inside a basic link keep their text objects. addTextObjectIfKeeping discards
        /// them for every other word.
        /// </summary>
        protected virtual bool getKeepTextObjects()
		{
			return _insideABasicLink;
		}
		public virtual bool isEmpty() {
			return (_letters==null || _letters.size()==0);
		}
		/// <summary>
		/// Adds the increase, truncated to an int, to the alignment of every letter, spaces
		/// included: 2.9 adds 2. The stored word width is left as it was until recalculateWidth
		/// runs.
		/// </summary>
		public virtual void expandNonSpacesBy(float increase) {
			if (_letters != null) {
				foreach (Letter let in _letters) {
					let.alignment += (int)increase;
				}
			}
		}
		/// <summary>
		/// Gives the whole increase to the first letter and to the word width. It returns the
		/// amount applied, or 0 for an empty word, so the caller can tell whether anything was
		/// absorbed.
		/// </summary>
		public virtual int expandFirstCharBy(int increase) {
			if (_letters != null && _letters.size() > 0) {
				Letter letter = (Letter)_letters.first();
				letter.alignment += increase;
				area_inlineProgressionDimension += increase;
				return increase;
			}
			return 0;
		}

        /*
        * update the dynamic content to reflect the current state
        */
        public virtual void updateDynamicContent(RenderingContext rc)
        {
        }

        public virtual void calculateWidth(RenderingContext rc, FOWord previousOnLine)
        {
            // An empty word still goes through recalculateWidth so that its width is reset to 0.
            if (_letters == null || _letters.size() == 0) {
                recalculateWidth();
                return;
            }

			// this may have come from an inline (default) or some other formatting objects
			// that has not been kerned.
            bool doKerning = (!rc.getUserAgent().DisableKerning);
            ILogicalFont font = getFont();
            if (font == null && rc != null) {
                font = rc.getFontFactory().getFont(this);
            }

            /* calculate spacing between chars */
            Property lsrop = get(Prop.LETTER_SPACING);
            bool letterspace = false;
            int spaceCharWidth=0;
            // Letter spacing is applied only when the property is not normal and its space
            // component resolves to a non-zero width.
            if (!lsrop.isNormal()) {
                spaceCharWidth = lsrop.get(Prop.SPACE).getMps(this);
                if (spaceCharWidth != 0) {
                    letterspace = true;
                }
            }

            Property csrop = get(Prop.FONT_STRETCH);
            bool charstretch = false;
            float condense=1.0f;
            // Only "semi-condensed" maps to a factor (0.85). Every other stretch value keeps 1.0.
            if (!csrop.isAuto() && !csrop.isNormal()) {
                string retchtype = csrop.getString(this);
                if ("semi-condensed".Equals(retchtype)) {
                    condense=0.85f; // HACK
                }
            }


            /* calculate distance to next char */
            int charWidth;
            Letter previous=null;
            foreach (Letter letter in _letters) {
                charWidth=font.getWidthOf(letter.code,_cachedFontSize);
                // A zero width from the font is replaced by the width of a space, so a character
                // without its own width still takes room.
                if (charWidth == 0) {
                    charWidth=font.getWidthOf(' ',_cachedFontSize);
                }
                // Bidi control codes get zero width because they are not drawn.
                if (BidiControlCodes.isControlCode(letter.code)) {
                    charWidth=0;
                }
                letter.glyphwidth=charWidth;
                if (doKerning) {
                    float kerningUnits=0;
                    // The first letter is kerned against a space only when the previous item on
                    // the line is a break word. Otherwise nothing is kerned across the word
                    // boundary.
                    if (previous == null) {
                        if (previousOnLine!=null && (previousOnLine is FOWordBreakBase)) {
                            kerningUnits=font.getKerningX(' ', letter.code);
                        }
                    } else {
                        kerningUnits=font.getKerningX(previous.code, letter.code);
                    }
                    // Kerning units are scaled by the cached font size and truncated. For example,
                    // -0.05 units at size 12000 gives -600.
                    letter.kerning = (int)(kerningUnits * _cachedFontSize);
                }
                if (letterspace) {
                    letter.letterspacing=spaceCharWidth;
                }
                if (charstretch) {
                    letter.stretch=condense;
                }
                previous=letter;
            }
            recalculateWidth();
        }
		//
		// DESCRIBE BLOCK PROGRESSION DIMENSION
		//

		#region methods Called by SegmentBreaker



		public void clearchars() {
			if (_letters != null) {
				_letters.Clear();
			}
		}
		public override string ToString() {
			char[] characters = getCharactersInArray();
			return new string(characters, 0, characters.Length);
		}
		/// <summary>
		/// Only the first letter is tested, because it is the least content a split could keep.
		/// With a first-letter width of 6000 and mps of 5000 the answer is false. Words with
		/// dynamic content always answer false.
		/// </summary>
		public virtual bool willAnyContentFitIn(int mps) {
            
            if (_letters == null || _letters.size()<1 ) {
                return false;
            }
            if (getHasDynamicContent()) {
                return false;
            }

			Letter lt = (Letter)_letters.first();
			int width = lt.getWidth();
			if (width <= mps) {
				return true;
			}
			return false;
		}
		/// <summary>
		/// Keeps this word's attributes and cloned state, but starts with an empty letter list
		/// ready to receive moved letters.
		/// </summary>
		public FOWord getCopyWithSameSourceAndAttributes() {
			FOWord cpy = (FOWord)Clone();
			cpy._letters = new GenericList();
			return cpy;
		}

		/// <summary>
		/// Walks the letters and keeps the leading ones while the remaining width stays strictly
		/// positive. The first letter that would reach or pass the limit, and every letter after
		/// it, is copied into the returned word. With mps 10000 and widths 4000, 4000, 4000, two
		/// letters are kept (10000, then 6000, then 2000 left) and one overflows. An exact fit of
		/// 5000 and 5000 sends the second letter to the overflow, because 0 is not positive.
		/// </summary>
		public virtual FOWord shrinkAndReturnOverflow(RenderingContext rc,int mps,bool forced) {
			FOWord chars = getCopyWithSameSourceAndAttributes();
			int wd=mps;
			int ixlast=0;
            bool first = true;
            int cwd;
			if (_letters != null) {
                foreach (Letter letter in _letters)
                {
                    cwd = letter.getWidth();
                    if (first && (wd - cwd) > 0)
                    {
                        wd -= cwd;
                        ixlast++;
                    }
                    else
                    {
                        first = false;
                        chars.push_back(new Letter(letter));
                    }
                }
                // Drops the moved letters from this word. The metrics of both words are then
                // recomputed, this one with no previous word for kerning.
                _letters.truncate(ixlast);
            }
			chars.recalculateWidth();
			calculateWidth(rc,null);
			return chars;
		}
		/// <summary>
		/// Adds one new letter per character. A null string is ignored.
		/// </summary>
		public void append(string s) {
			if (s == null) {
				return;
			}
			for (int i = 0; i < s.Length; i++) {
				push_back(s[i]);
			}
		}
    public void deleteLastchar() {
      if (_letters != null) {
        _letters.RemoveLast();
      }
    }
     /// <summary>
     /// Adds the increase to every letter except the first. With 4 letters and an increase of 500,
     /// 1500 is added to the word width and returned. An empty word returns 0.
     /// </summary>
     public int increaseWidthOfEachcharExceptFirst( int increase) {
        if (_letters == null || _letters.size()<1 ) {
            return 0;
        }
        int updatedArea=0;
        bool first=true;
        foreach (Letter letter in _letters) {
            if (first) {
                first=false;
            } else {
                letter.alignment += increase;
                updatedArea+= increase;
            }
        }
        area_inlineProgressionDimension += updatedArea;
        return  updatedArea;
    }
    /// <summary>
    /// Adds the increase to every letter's alignment and returns the total, for example 3 letters
    /// at 200 gives 600. The stored word width is left as it was.
    /// </summary>
    public int increaseWidthOfEachChar( int increase) {
        if (_letters == null || _letters.size()<1 ) {
            return 0;
        }
        int updatedArea=0;
        foreach (Letter letter in _letters) {
            letter.alignment += increase;
            updatedArea+= increase;
        }
        return  updatedArea;
    }


		#endregion
		/*
		* whitespace generally doesn't need to be added to a line box
		* because it has already been placed there but there may
		* be exceptions
		*/
		public virtual bool isWhiteSpace()
		{
            // An empty or null letter list counts as whitespace. Otherwise the first
            // non-whitespace letter gives false.
            if (_letters != null && _letters.size()>0) {
                foreach (Letter letter in _letters) {
                    if (!letter.isWhiteSpace()) {
                        return false;
                    }
                }
            }
            return true;
		}
		/*
		* if a word consists solely of whitespace normally we
		* don't bother to add it to a line box. However, it might
		* have other attributes that need rendering (borders,background)
		* Overriden by FOWordLeader and FOWordCharacter
		*/
		public virtual bool mustBeRendered() {
			return false;
		}
		public virtual bool isLineBreak() {
			return false;
		}
		public float getCachedFontSize() {
			return _cachedFontSize;
		}
		/// <summary>
		/// True only for a word of exactly one letter that is '.'.
		/// </summary>
		public bool isPeriod() {

			if (_letters == null || _letters.size() != 1) {
				return false;
			}
			Letter letter = (Letter)_letters.first();
			if (letter.code == '.') {
				return true;
			}
			return false;
		}

		public void addTextObjectIfKeeping(ITextObject obj) {
			if (!getKeepTextObjects()) {
				return;
			}
			// The list is created lazily on the first kept object.
			if (_textObjects == null) {
				_textObjects = new GenericList();
			}
			_textObjects.Add(obj);
		}
		public GenericList getTextObjects() {
			return _textObjects;
		}
		protected void clearTextObjects() {
			if (_textObjects != null) {
				_textObjects.Clear();
			}
		}

		public override object Clone()
        {
            FOWord clone=(FOWord)base.Clone();
            // A clone gets a fresh, empty text-object list, and only if the original had one. Text
            // objects are never shared between copies.
            if (_textObjects != null) {
                clone._textObjects=new GenericList();
            }
			clone._letters=new GenericList();
			// Letters are copied one by one, so metric changes on the clone leave the original's
			// letters alone.
			foreach (Letter a in _letters) {
				clone._letters.push_back(new Letter(a));
			}
            return clone;
        }
        public void setInsideBasicLink(bool value)
        {
            _insideABasicLink=value;
        }
        public bool isInsideABasicLink()
        {
            return _insideABasicLink;
        }
        /// <summary>
        /// The external destination is preferred and the internal one is the fallback, and the
        /// result is trimmed. A non-null result is cached. When both are null the properties are
        /// read again on every call.
        /// </summary>
        public string getDestination()
        {
            if (_destination == null) {
                _destination=get(Prop.EXTERNAL_DESTINATION).getString(this);
                if (_destination == null) {
                    _destination=get(Prop.DESTINATION).getString(this);
                }
                if (_destination!=null) {
                    _destination=_destination.Trim();
                }
            }
            return _destination;
        }

        /*
         * commom case hyperlink made from an xslfo.text node inside a basic link. However,
         * the other SPECIAL cases cannot be covered here because of the derivation
         *  hierarchy available so at the moment all four must be added separately to
         * several objects that seem to have no common ancestor of use.
         * So FOWord,FOWordLeader,FOWordCharacter and ascii/nonascii FOChar must
         * all have these methods
         */
		public bool isUrl()
		{
			if (_destination == null) {
				getDestination();
			}
			if (_destination == null) {
				return false;
			}
			RegexWrapper url=new RegexWrapper(@"(url\((.+)\))");
			return url.IsMatch(_destination);
		}
		public bool isRemote()
		{
			if (_destination == null) {
				getDestination();
			}
			if (_destination == null) {
				return false;
			}
			RegexWrapper regex=new RegexWrapper("http://|https://|ftp://");
			return regex.IsMatch(_destination);
		}

		/// <summary>
		/// Tries the double-quoted, then single-quoted, then unquoted url() forms and returns
		/// capture group 2, the text inside: url("a.pdf") and url(a.pdf) both give a.pdf. It
		/// returns "x" when there is no destination, and " " with a logged warning when no form
		/// matches.
		/// </summary>
		public string getUrl() {
			string dest = getDestination() as string;
			if (dest == null) {
				return "x";
			}
			RegexWrapper double_quoted_url = new RegexWrapper(@"(url\(\""(.+)\""\))");
			if (double_quoted_url.IsMatch(dest)) {
				RegexResult url = double_quoted_url.execute(dest);
				if (url.nomatch() || url.groupCount(0) < 3) {
					Logger.getLogger().warning(Prop.EXTERNAL_DESTINATION+" has value '" + dest + "' which is not in the required format url()");
					return " ";
				}
				return url.value(0, 2);
			}
			RegexWrapper single_quoted_url = new RegexWrapper(@"(url\(\'(.+)\'\))");
			if (single_quoted_url.IsMatch(dest)) {
				RegexResult url = single_quoted_url.execute(dest);
				if (url.nomatch() || url.groupCount(0) < 3) {
					Logger.getLogger().warning(Prop.EXTERNAL_DESTINATION+" has value '" + dest + "' which is not in the required format url()");
					return " ";
				}
				return url.value(0, 2);
			}
			RegexWrapper unquoted_url = new RegexWrapper(@"(url\((.+)\))");
			if (unquoted_url.IsMatch(dest)) {
				RegexResult url = unquoted_url.execute(dest);
				if (url.nomatch() || url.groupCount(0) < 3) {
					Logger.getLogger().warning(Prop.EXTERNAL_DESTINATION+" has value '" + dest + "' which is not in the required format url()");
					return " ";
				}
				return url.value(0, 2);
			}
			Logger.getLogger().warning(Prop.EXTERNAL_DESTINATION+" has value '" + dest + "' which is not in the required format url()");
			return " ";
		}

		public void getBorders(RenderingContext rc,SegmentListHolder append,GenericList imageList,bool backgroundOnly)
		{
            // Borders are created only when some border is defined. The background creator runs in
            // every case.
            if (_borders.hasAny()) {
                BorderCreator bc = rc.getBorderCreator(this,this,this.traits,append);
                bc.createBorders( rc,this,backgroundOnly);
		    }

            BackgroundCreator bkc = rc.getBackgroundCreator(this,this,this.traits, append, imageList);
            bkc.createBackground(rc,this,backgroundOnly);
		}
		/*
		* These words are constructed
		* for some Formatting objects that are typically handled as
		* references rather than written as text. They are not words
		* in the sense that they contain chars. This is more of a problem
		* of incompatible abstractions and needs some thought later.
		*/
		public virtual bool isAWordWhichIsNotText()
		{
			return false;
		}

        /// <summary>
        /// Adds one placement record per kept text object and then empties the list, so a second
        /// call adds nothing.
        /// </summary>
        public virtual void appendTextObjectsToAnnotation(Annotation anno)
        {
            if (anno == null) {
                return;
            }
            if (_textObjects !=null) {
                foreach (ITextObject tx in _textObjects) {
                    anno.addPlacementRecord(new WordPlacementRecord(tx));
                }
                _textObjects.Clear();
            }
        }

		//
		// END OF METHODS CALLED BY SEGMENTBREAKER

		#region bidi reordering stuff
		public bool appendBidiTypes(RenderingContext rc)
		{
			if (_letters == null || _letters.size()==0) {
				return false;
			}
			BidiTypeResolver resolver = rc.getBidiTypeResolver();
			bool needsShaping = false;
			foreach (Letter letter in _letters) {
				letter.biditype = resolver.getType(letter.code);
				if (letter.biditype == BidiType.AL) {
					needsShaping = true;
				}
			}
			return needsShaping;
		}

		public void setNeedsShaping(bool v)
		{
			_needsShaping=v;
		}

		public bool getNeedsShaping()
		{
			return _needsShaping;
		}


		/// <summary>
		/// The word width plus the start space resolved for its text area.
		/// </summary>
		public int getWidthIncludingLeftMargin()
		{
			return area_inlineProgressionDimension + textarea_resolvedSpaceStart;
		}
		#endregion

		/// <summary>
		/// Maps the listed alignment-baseline keywords. Any other value, null included, becomes
		/// dominant. The result is stored for getAlignmentBaseline, which returns whatever was last
		/// computed.
		/// </summary>
		public eBaseline calculateAlignmentBaseline()
		{
			string value = get(Prop.ALIGNMENT_BASELINE).getString(this);
			_alignmentBaseline = eBaseline.dominant;
			if ("before-edge".Equals(value)) {
				_alignmentBaseline = eBaseline.before_edge;
			} else if ("text-before-edge".Equals(value)) {
				_alignmentBaseline = eBaseline.text_before_edge;
			} else if ("after-edge".Equals(value)) {
				_alignmentBaseline = eBaseline.after_edge;
			} else if ("text-after-edge".Equals(value)) {
				_alignmentBaseline = eBaseline.text_after_edge;
			} else if ("middle".Equals(value)) {
				_alignmentBaseline = eBaseline.middle;
			}
			return _alignmentBaseline;
		}
		public eBaseline getAlignmentBaseline()
		{
			return _alignmentBaseline;
		}

		//
		// BLOCK PROGRESSION DIMENSION
		//

		/*
		* Normally when determining whether a word needs to be
		* added to a line we add 1 letter to the data that
		* does need to be added.
		* and then test. However this means converting
		* the character to a different data type, sizing it
		* and then converting back.
		*
		* if we know that the attributes can never
		* change between attempted renderings on one iteration
		* (a function of which element is our parent)
		* we can avoid wasting time by returning a value
		* to indicate we need to add extra data or not.
		*
		* Not true for leaders where leader alignment varies
		* from line to line and is unlikely to be true for
		* inlines with selectable white-space-treatment.
		*/
		public virtual bool shouldCreateTextObject() {
            return true;
		}


        /*
         * this is used to adjust the overflow up or down 
         * after completing a line.
         * 
         * The "chars" must be a child of FOInline, otherwise
         * we have not way of invalidating it for recalculating
         * (or we recreate the chars each time we recalculate)
         */
        public void reduceWidthBy(int amount)
        {
            if (_letters!=null && _letters.size()>0) {
                Letter letter=(Letter)_letters.first();
                letter.compression -= amount;
                area_inlineProgressionDimension-= amount;
            }
        }

		/// <summary>
		/// Counts every letter, spaces included, unlike the trimmed count FOInline uses.
		/// </summary>
		public int getLetterCount() {
			if (_letters == null) {
				return 0;
			} else {
				return _letters.size();
			}
		}
		//
		// DESCRIBE (WIDTH)
		//
		// BIDI Reorder
		public char[] getCharactersInArray() {
			if (_letters == null) {
				return new char[0];
			}
			int count=_letters.size();
			char[] characters=new char[count];
			int index=0;
			foreach (Letter letter in _letters) {
				characters[index++]=letter.code;
			}
			return characters;
		}
		public GenericList getLetters() {
			return _letters;
		}
		/// <summary>
		/// Writes into shared arrays starting at index and returns the next free slot, so
		/// successive words fill contiguous ranges. Starting at 5 with 3 letters fills slots 5 to 7
		/// and returns 8. The caller must size the arrays.
		/// </summary>
		public int getBidiTypes(BidiType[] ar,char[] characters,int index) {
			if (_letters != null) {
				foreach (Letter letter in _letters) {
					ar[index] = letter.biditype;
					characters[index] = letter.code;
					index++;
				}
			}
			return index;
		}
		#region IPDFWriter
		/// <summary>
		/// Uses a three-state cache (0 not yet read, 1 true, -1 false) so the property is looked up
		/// once.
		/// </summary>
		public bool getWhitespaceCollapse() {
			if (_whiteSpaceCollapse == 0) {
				if (get(Prop.WHITE_SPACE_COLLAPSE).getBool()) {
					_whiteSpaceCollapse = 1;
				} else {
					_whiteSpaceCollapse = -1;
				}
			}
			return _whiteSpaceCollapse == 1;
		}
		/// <summary>
		/// Cached the same way. Only the exact value "preserve" counts.
		/// </summary>
		public bool getWhitespaceTreatmentIsPreserve() {
			if (_whiteSpaceTreatmentIsPreserve == 0) {
				string treatment=get(Prop.WHITE_SPACE_TREATMENT).getString(this) as string;
				if ("preserve".Equals(treatment)) {
					_whiteSpaceTreatmentIsPreserve = 1;
				} else {
					_whiteSpaceTreatmentIsPreserve = -1;
				}
			}
			return _whiteSpaceTreatmentIsPreserve == 1;
		}
		/// <summary>
		/// The shared writer for ordinary words. Subclasses override it to pick their own writer.
		/// </summary>
		public virtual IPDFWriter getWriter() {
			return PDFWriterFactory.wordWriter;
		}
        public virtual int getImpliedIPD()
        {   
            return 0;
        }
        #endregion
        #region Visitable
        public void accept(IVisitor visitor) {
			visitor.visit(this);
		}
		#endregion Visitable
		public void transform(eTextTransform effect)
		{
			if (_letters == null || _letters.empty()) {
				return;
			}
			switch (effect) {
				// Capitalize uppercases only the first letter of this word. Values other than the
				// three listed change nothing.
				case eTextTransform.capitalize:
					Letter first=(Letter)_letters.first();
					first.transform(eTextTransform.uppercase);
					break;
				case eTextTransform.uppercase:
				case eTextTransform.lowercase:
					foreach (Letter letter in _letters) {
						letter.transform(effect);
					}
					break;
			}
		}
        #endregion
		#region Constructors
		public FOWord(RenderingContext rc,float fs,LogicalPage page) : base(rc)
		{
			// The font size is cached because width and kerning calculations scale by it.
			_cachedFontSize=fs;		
		}
        #endregion
		#region Fields
        public int textarea_ascender;
        public int textarea_baselineShift;
        public int textarea_deferredParentX;
        public int textarea_deferredParentY;
        public bool textarea_isdeferred;
        public int textarea_descender;
        public int textarea_halfleading;
        public int textarea_offsetOfBottomDownFromLineAreaY;
        public int textarea_raw_margin_left;
        public bool textarea_retainLeft;
        public int textarea_raw_margin_right;
        public bool textarea_retainRight;
        public string textarea_precedenceLeft;
        public string textarea_precedenceRight;
        public int textarea_resolvedSpaceStart;
        /// <summary>
        /// Starts as an empty list, so the push and iteration methods work on a new word.
        /// </summary>
        private GenericList _letters = new xslfo.collections.GenericList();     
        /// <summary>
        /// Three-state cache for white-space-collapse: 0 not yet read, 1 true, -1 false.
        /// </summary>
        private int _whiteSpaceCollapse;
		private int _whiteSpaceTreatmentIsPreserve;
		#endregion
		string _destination;
        bool _insideABasicLink;
        private bool _hyperlinkWritten;
		ILogicalFont _font;
		protected GenericList _textObjects;
		private eBaseline _alignmentBaseline;
		private float _cachedFontSize;
		private bool _needsShaping;
	}
}
