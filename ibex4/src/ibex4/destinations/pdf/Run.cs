using System;
using System.Text;

using ibex4.bidi;
using ibex4.collections;
using ibex4.color;
using ibex4.logging;
using ibex4.logical;
using ibex4.constants;
using ibex4.destinations;
using ibex4.exceptions;
using ibex4.fonts;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.interfaces;
using ibex4.renderer;
using ibex4.utils;
using ibex4.xml;

namespace ibex4.destinations.pdf {
  /// <summary>
  /// One run of text placed on a line, holding its Letters, geometry in thousandths of a point,
  /// font, colour and decoration settings, and able to write itself as a PDF text array.
  /// </summary>
  internal class Run: IEnumerateUsedFonts, IHasSubPriority {

    protected const short FONT_HANDLE_UNASSIGNED = -1;
    public const int BEFORE = 0;
    public const int AFTER = 1;

    public Run(float fs, short font_handle, long the_creating_line_object_number) {
      _font_size = fs;
      _font_handle = font_handle;
      _text_in_pdf_format = null;
      // Each run takes the next value of a shared counter as its sub-priority, so runs sort in
      // creation order; the counter resets to zero once it reaches Int32.MaxValue.
      sub_priority = __sequence++;
      creating_line_object_number = the_creating_line_object_number;
      if (__sequence >= Int32.MaxValue) {
        __sequence = 0;
      }
    }

    public void push_back(Letter letter) {
      if (_letters == null) {
        _letters = new GenericList();
      }

      _letters.push_back(letter);
    }

    public bool getHasThisFont(int font_handle) {
      return _font_handle == font_handle;
    }

    public void setAllocationStartEdge(int offset_start_edge) {
      allocation_offset_start_edge = offset_start_edge;
    }

    public void setTransformToStartOfRun(Transform transform) {
      _transform_to_start_of_run = transform;
    }

    public Transform getTransformToStartOfRun() {
      return _transform_to_start_of_run;
    }

    public int getLocalOffsetToBottomOfText() {
      return offset_to_bottom_of_text;
    }

    public int getSourceAreaWidthMps() {
      return allocation_inline_progression_dimension;
    }

    public int getSourceAreaHeightMps() {
      return allocation_block_progression_dimension;
    }

    public float getCachedFontSize() {
      return _font_size;
    }

    /// <summary>
    /// All three values share the units of the word being placed and are read back by writeAsPDF
    /// and the decoration drawing.
    /// </summary>
    public void setOffsets(int word_allocation_offset_start_edge, int word_offset_to_bottom_of_text, int word_ascender) {
      allocation_offset_start_edge = word_allocation_offset_start_edge;
      offset_to_bottom_of_text = word_offset_to_bottom_of_text;
      ascender = word_ascender;
    }


    /// <summary>
    /// Each UTF-16 unit becomes its own Letter, so a surrogate pair gives two Letters; a null text
    /// gives an empty list, never null.
    /// </summary>
    public GenericList convertStringToLetters(RenderingContext rc, StringBuilder text, short font_handle) {
      GenericList letters = new GenericList();
      if (text != null) {
        BidiTypeResolver btr = rc.getBidiTypeResolver();

        for (int i = 0; i < text.Length; i++) {
          int code_point = (int)text[i];
          BidiType type = btr.getType(code_point);
          Letter letter = new Letter(code_point, type);
          letter.font_handle = font_handle;
          letters.push_back(letter);
        }
      }

      return letters;
    }

    /// <summary>
    /// Determines whether this run uses a Unicode font.
    /// </summary>
    /// <param name="rc">The rendering context.</param>
    /// <returns><c>true</c> if this run uses Unicode (both chars and font), <c>false</c> if it's ASCII (as well as chars and font).</returns>
    private bool getUsesUnicodeFont(RenderingContext rc) {
      // Only the first letter decides, so a run mixing Unicode and non-Unicode fonts is treated by
      // the font of its first letter.
      if (GenericList.empty(_letters)) {
        return false;
      }

      Letter first_letter = (Letter)_letters.first();
      if (first_letter == null) {
        return false;
      }

      RenderingContext context = rc;
      ILogicalFont logicalFont = rc.getFont(first_letter.font_handle);
      IPhysicalFont physicalFont = context.getPhysicalFontFromLogicalFont(rc, first_letter.font_handle);
      return physicalFont != null && (physicalFont is IUnicodeFont);
    }

    /// <summary>
    /// Escapes the letters, in the Unicode form if this run uses a Unicode font.
    /// </summary>
    /// <param name="rc">The RC.</param>
    /// <param name="source_letters">The source letters.</param>
    /// <returns></returns>
    public StringBuilder escapeTextInPlace(RenderingContext rc, GenericList source_letters) {
      // The same font test decides the string delimiters in escapeText, so the escaping and the
      // delimiters always agree.
      if (getUsesUnicodeFont(rc)) {
        return escapeTextInPlaceUnicode(rc, source_letters);
      }
      return escapeTextInPlaceNonUnicode(source_letters);
    }

    /// <summary>
    /// Called if we're using a Unicode font for this Run.
    /// </summary>
    /// <param name="rc">The RC.</param>
    /// <param name="source_letters">The source letters.</param>
    /// <returns></returns>
    public StringBuilder escapeTextInPlaceUnicode(RenderingContext rc, GenericList source_letters) {
      StringBuilder copy = new StringBuilder();

      IPhysicalFont physicalFont = null;
      Int16 font_handle_for_physicalFont = 0;

      for (int i = 0; i < source_letters.size(); i++) {
        Letter letter = (Letter)source_letters.getAt(i);
        if (letter != null) {
          // The physical font is looked up again only when the font handle changes, so a run of
          // letters in one font pays for a single lookup.
          if ((physicalFont == null) || (font_handle_for_physicalFont != letter.font_handle)) {
            ILogicalFont logicalFont = rc.getFont(letter.font_handle);
            physicalFont = rc.getPhysicalFontFromLogicalFont(rc, (ILogicalFontRO)logicalFont);
            font_handle_for_physicalFont = letter.font_handle;
          }

          // Letters whose font is not a Unicode font are dropped from the hex output rather than
          // written in another form.
          if (physicalFont != null && (physicalFont is IUnicodeFont)) {
            IUnicodeFont physical_font_unicode = (IUnicodeFont)physicalFont;
            int translated = physical_font_unicode.translate(letter);
            copy.Append(CharUtils.expandcharCode(translated));
          }
        }
      }
      return copy;
    }

    /// <summary>
    /// Called if we're not using a Unicode font for this Run.
    /// </summary>
    /// <param name="source_letters">The source letters.</param>
    /// <returns></returns>
    public StringBuilder escapeTextInPlaceNonUnicode(GenericList source_letters) {
      StringBuilder copy = new StringBuilder();
      for (int i = 0; i < source_letters.size(); i++) {
        Letter letter = (Letter)source_letters.getAt(i);
        char c = (char)letter.code_point;
        // Codes above 127 are written as a backslash and three octal digits, e.g. 233 becomes
        // "\351". A code above 255 has no one byte, so its two bytes are written that way, high
        // then low, e.g. 0x4E2D becomes "\116\055"; destination names written here stay distinct.
        if (c > 255) {
          copy.Append('\\').Append(Convert.ToString(c >> 8, 8).PadLeft(3, '0'));
          copy.Append('\\').Append(Convert.ToString(c & 0xFF, 8).PadLeft(3, '0'));
        } else if (c > 127) {
          string s = Convert.ToString((int)c, 8);
          copy.Append('\\').Append(s);
        } else if ((c == '(') || (c == ')') || (c == '\\')) {
          copy.Append('\\').Append(c);
        } else {
          copy.Append(c);
        }
      }

      return copy;
    }

    /// <summary>
    /// moves each Letter into the _text_in_pdf_format buffer
    /// </summary>
    /// <param name="rc">The rendering context.</param>
    /// <param name="is_first">True if this is the first Run on the current line.</param>
    /// <param name="is_last">True if this is the last Run on the current line.</param>
    /// <param name="isUnicodeFont">True if the underlying physical font file could handle a Unicode
    /// character code value greater than ASCII 127. NOTE:: The font could have such glyphs in it,
    /// but if the font encoding is WinAnsiEncoding, then the PDF reader assumes the encoding, and
    /// there can never be more than ASCII chars!</param>
    private void escapeText(RenderingContext rc, bool is_first, bool is_last, bool isUnicodeFont) {
      _text_in_pdf_format = new StringBuilder();

      // The opening bracket is written only by the first run and the closing one only by the last,
      // so the runs of a line together form one TJ array.
      if (is_first) {
        _text_in_pdf_format.Append("[");
      }

      if (!GenericList.empty(_letters)) {
        GenericList interior_letters = new GenericList();

        int[] beforeAfter = new int[2];
        int before_adj = 0;
        int before_before_adj = 0;
        int kerned_adjust = 0;
        foreach (Letter u in _letters) {
          getAdjustmentThousandsthsOfEM(u, beforeAfter);
          // The gap before a letter is its own "before" value plus the "after" value carried from
          // the previous letter.
          kerned_adjust = beforeAfter[0] + before_adj;
          before_adj = beforeAfter[1];

          // A non-zero gap closes the pending string and puts a number between strings; the sign
          // is flipped because a positive number in a TJ array moves the next glyph back.
          if (kerned_adjust != 0) {
            if (!interior_letters.empty()) {
              StringBuilder interior = escapeTextInPlace(rc, interior_letters);
              _text_in_pdf_format.Append(getStartDelimiter(isUnicodeFont)).Append(interior).Append(getEndDelimiter(isUnicodeFont));
              interior_letters.clear();
            }
            // if the value is too big, we must limit it.
            int interior_kerned_adjust = kerned_adjust;
            const int TRIP_LIMIT = 32000;
            // Large gaps are split into steps of at most 32000, e.g. 70000 is written as -32000
            // -32000 -6000.
            while (interior_kerned_adjust > TRIP_LIMIT) {
              _text_in_pdf_format.Append(" -" + TRIP_LIMIT);
              interior_kerned_adjust -= TRIP_LIMIT;
            }

            _text_in_pdf_format.Append(" ").Append(-interior_kerned_adjust);
            before_before_adj++;
          }
          // The letter joins the pending string after any gap, so the gap is placed before it.
          interior_letters.push_back(u);
        }
        if (!interior_letters.empty()) {
          StringBuilder interior = escapeTextInPlace(rc, interior_letters);
          _text_in_pdf_format.Append(getStartDelimiter(isUnicodeFont)).Append(interior).Append(getEndDelimiter(isUnicodeFont));
        }
      }

      if (is_last) {
        _text_in_pdf_format.Append("]");
      }
    }

    public string getStartDelimiter(bool isUnicodeFont) {
      // Unicode fonts take hex strings in angle brackets, others literal strings in parentheses.
      return isUnicodeFont ? "<" : "(";
    }

    public string getEndDelimiter(bool isUnicodeFont) {
      return isUnicodeFont ? ">" : ")";
    }

    public bool isEmpty() {
      return _letters == null || _letters.size() == 0;
    }

    public virtual void getFonts(RenderingContext rc, GenericMap putHere) {
      if (GenericList.empty(_letters)) {
        return;
      }

      short lastFontHandle = FONT_HANDLE_UNASSIGNED;
      foreach (Letter letter in _letters) {
        // A font is looked up only when the handle differs from the previous letter; each distinct
        // font is added once, as it is its own key.
        if ((lastFontHandle == FONT_HANDLE_UNASSIGNED) || (lastFontHandle != letter.font_handle)) {
          lastFontHandle = letter.font_handle;
          ILogicalFontRO logicalFont = rc.getFont(letter.font_handle);
          if (logicalFont != null) {
            putHere[logicalFont] = logicalFont;
          }
        }
      }
    }

    /// <summary>
    /// From -1000 em to 1000 em, modify only the array beforeAfter.
    /// </summary>
    /// <param name="letter">Generic user object. For example the code point of a character, and a reference to its font.</param>
    /// <param name="beforeAfter">should be a two element integer array. 0 is "before" and 1 is "after"</param>
    public void getAdjustmentThousandsthsOfEM(Letter letter, int[] beforeAfter) {
      // note: for speed we give back thousandths of an EM instead of allocation reference points
      //
      if ((letter == null) || (_font_size == 0)) {
        // A null letter or zero font size leaves beforeAfter as it was, so the caller sees the
        // values from the previous letter.
        return;
      }

      int before_and_after = letter.getTotalAdjustment();
      // The total adjustment is divided by the font size to give thousandths of an em, e.g. 2400
      // at a 12 pt size gives 200; only index 0 is set here.
      beforeAfter[0] = (int)(before_and_after / _font_size);
    }


    #region IHasSubPriority Members

    public int getSubPriority() {
      return sub_priority;
    }

    /// <summary>
    /// Runs of equal sub-priority are ordered by their start edge.
    /// </summary>
    public int getSubSubPriority() {
      return allocation_offset_start_edge;
    }

    #endregion


    public ILogicalFont getLogicalFont(RenderingContext rc) {
      ILogicalFont logicalFont = rc.getFont(_font_handle);
      return logicalFont;
    }

    public bool establishFont(RenderingContext rc, TextState pts) {
      //  The logicalFont (or maybe a derived class) knows how to map letters to the
      //  physicalFont, control if we are using artificialBold, etc.
      //
      ILogicalFont logicalFont = rc.getFont(getFirstFontHandle());
      IPhysicalFont physicalFont = rc.getPhysicalFontFromLogicalFont(rc, (ILogicalFontRO)logicalFont);
      // Artificial bold is used only when the logical font is a BoldFontShim.
      bool artificialBold = (logicalFont != null) && (logicalFont is BoldFontShim);

      pts.setFont(rc, physicalFont, _font_size, artificialBold);
      return artificialBold;
    }

    public bool establishColor(RenderingContext rc, TextState pts) {
      bool results = false;
      // A null or transparent colour sets no fill colour, so the text keeps the colour already in
      // effect.
      if (this.color != null && !this.color.getIsTransparent()) {
        pts.setNonStrokingColor(rc, this.color);
        results = true;
      }
      return results;
    }

    public FOColour getColor() {
      return color;
    }

    /// <summary>
    /// Normal writing, as it is on all but the first line of a paragraph.
    /// NOTE: Should work even if line-height is less than this font's height, above-maximal
    /// glyphs will overwrite above the line.
    /// </summary>
    /// <param name="pts">The pdf context.</param>
    /// <param name="is_first"><c>True</c> if we are writing the first word in this run.</param>
    /// <param name="isLast"><c>True</c> if we are writing the last word in this run.</param>
    /// <param name="prevWord">The previous word, which should have already advanced the pen to the start (left side) of this word.</param>
    /// <returns><c>true</c> if the pen was moved</returns>
    public bool writeAsPDF(RenderingContext rc, TextState pts, bool is_first, bool isLast, Run prevWord) {
      return writeAsPDF(rc, pts, is_first, isLast, prevWord, false);
    }

    /// <summary>
    /// Normal writing, as it is on all but the first line of a paragraph.
    /// NOTE: Should work even if line-height is less than this font's height, above-maximal
    /// glyphs will overwrite above the line.
    /// </summary>
    /// <param name="pts">The pdf context.</param>
    /// <param name="is_first"><c>True</c> if we are writing the first word in this run.</param>
    /// <param name="isLast"><c>True</c> if we are writing the last word in this run.</param>
    /// <param name="prevWord">The previous word, which should have already advanced the pen to the start (left side) of this word.</param>
    /// <param name="inverted"></param>
    /// <returns><c>true</c> if the pen was moved</returns>
    public bool writeAsPDF(RenderingContext rc, TextState pts, bool is_first, bool isLast, Run prevWord, bool inverted) {
      bool results = false;
      bool is_unicode_font = getUsesUnicodeFont(rc);
      // A run that is both first and last but has no letters writes nothing, so no empty TJ array
      // is written.
      if (is_first && isLast && GenericList.empty(_letters)) {
        return results;
      }
      if (!GenericList.empty(_letters)) {
        Letter first_letter = (Letter)_letters.first();
        // Only a positive adjustment on the first letter shifts the start, so a negative one never
        // moves text left of the start edge.
        int first_letter_adj = Math.Max(0, first_letter.getTotalAdjustment());
        if (is_first) {
          // the first word on the line. It starts where we are told
          pts.textMoveTo(rc,
                         ((allocation_offset_start_edge + first_letter_adj) * 0.001F),
                         (-offset_to_bottom_of_text * 0.001F),
                         inverted);
          results = true;

        } else if (prevWord != null) {
          // the second and subsequent words on this line. How is this word being justified?
          float expected_start_X = prevWord.allocation_offset_start_edge + prevWord.allocation_inline_progression_dimension;
          // The space between words is where this run starts minus where the previous run ended,
          // so extra space from justification is written as an offset.
          float xx = this.allocation_offset_start_edge - expected_start_X;
          if ((_font_size != 0) && (xx != 0)) {
            // The gap is divided by the font size to turn it into units of text space.
            xx = xx / _font_size;
          }

          if (xx > 0) {
            // Offsets are written in steps of at most 32000 either way, and what is left is
            // written last.
            while (xx > 32000) {
              pts.offsetBetweenWords(rc, 32000);
              xx -= 32000;
            }
          } else if (xx < 0) {
            while (xx < -32000) {
              pts.offsetBetweenWords(rc, -32000);
              xx += 32000;
            }
          }
          pts.offsetBetweenWords(rc, xx);
          results = true;
        }
        escapeText(rc, is_first, isLast, is_unicode_font);
        rc.write(this._text_in_pdf_format);
        // The kerned text is output only after the last run has closed the TJ array.
        if (isLast) {
          pts.outputKerned(rc);
        }
      }

      return results;
    }

    public virtual short getFirstFontHandle() {
      if (GenericList.empty(_letters)) {
        return FONT_HANDLE_UNASSIGNED;
      }
      Letter first = (Letter)_letters.first();
      return first.font_handle;
    }

    public bool getHasSameFontandFontSizeandYAndHasZeroRotation(Run other) {
      if (other == null) {
        return false;
      }

      // Runs can be merged only when their line, baseline, size, font, baseline shift and colour
      // all match and this run is not justified; two null colours count as equal.
      if (other.creating_line_object_number != creating_line_object_number) {
        return false;
      }

      if (other.offset_to_bottom_of_text != offset_to_bottom_of_text) {
        return false;
      }

      if (other._font_size != _font_size) {
        return false;
      }

      if (other._font_handle != _font_handle) {
        return false;
      }

      if (other.baseline_shift != baseline_shift) {
        return false;
      }

      if ((this.color != null) || (other.color != null)) {
        if (this.color == null) {
          return false;
        }

        if (other.color == null) {
          return false;
        }

        if (!this.color.Equals(other.color)) {
          return false;
        }
      }

      if (justified) {
        return false;
      }

      return true;
    }

    public void writeUnderlinesAndStrikeThrough(RenderingContext rc, TextState pts) {
      bool isunderline = false;
      bool islinethrough = false;
      bool isoverline = false;
      if ("underline".Equals(decoration_underline)) {
        isunderline = true;
      }

      if ("overline".Equals(decoration_overline)) {
        isoverline = true;
      }

      if ("line-through".Equals(decoration_linethrough)) {
        islinethrough = true;
      }

      if ((!isunderline) && (!isoverline) && (!islinethrough)) {
        return;
      }

      int underline_line_width_thousandths = 0;
      int underline_pos_thousandths = 0;

      int overline_line_width_thousandths = 0;
      int overline_pos_thousandths = 0;

      int strikeout_y = 0;
      int logical_strikeout_line_width = 0;

      ILogicalFont logicalFont = rc.getFont(getFirstFontHandle());

      // When the font gives no thickness the width is 200 and the position 1200, both in
      // thousandths.
      if (isunderline) {
        underline_line_width_thousandths = 200;
        if (logicalFont != null) {
          float line_thickness = logicalFont.getUnderlineThickness();
          if (line_thickness > 0) {
            underline_line_width_thousandths = (int)(line_thickness * _font_size);
          }
        }

        underline_pos_thousandths = 1200;
        if (logicalFont != null) {
          // The underline offset is negated and multiplied by the font size, so an offset of -0.1
          // at 12 pt gives a position of 1200.
          float underline_font_units = -logicalFont.getUnderlineOffset();
          underline_pos_thousandths = (int)(underline_font_units * _font_size);
        }
      }

      if (isoverline) {
        overline_line_width_thousandths = 200;
        if (logicalFont != null) {
          float line_thickness = logicalFont.getUnderlineThickness();
          if (line_thickness > 0) {
            overline_line_width_thousandths = (int)(line_thickness * _font_size);
          }
        }

        overline_pos_thousandths = 0;
        if (logicalFont != null) {
          // The overline position is the font size in thousandths, negated, so it sits one em
          // above the bottom of the text.
          overline_pos_thousandths = (int)(_font_size * -1000);
        }
      }

      if (islinethrough) {
        islinethrough = true;

        logical_strikeout_line_width = 100;
        // Without font metrics the strike line is put at 0.35 of the font size, e.g. 4200 for 12
        // pt, and is 100 thick.
        strikeout_y = (int)(_font_size * 1000 * 0.35);

        if (logicalFont != null) {
          float line_thickness = logicalFont.getStrikeoutThickness();
          // The font's strikeout offset is used only when the font also gives a positive strikeout
          // thickness.
          if (line_thickness > 0) {
            logical_strikeout_line_width = (int)(line_thickness * _font_size);
            int strikeout_offset = logicalFont.getStrikeoutOffset();
            strikeout_y = (int)(strikeout_offset * _font_size);
          }
        }
      }

      if ((isunderline || islinethrough || isoverline)) {
        if ((this._letters != null) && (this._letters.size() > 0)) {
          // The graphics state is saved so that the translation and pen colour for the lines do
          // not affect later text.
          pts.pushGraphicsState(rc);

          // Adjust by coords of start position for text run:
          pts.translate(rc, getTransformToStartOfRun());

          Letter currentLetter = (Letter)_letters.first();
          currentLetter.getTotalAdjustment();

          if (islinethrough) {
            FOColour pen = this.color;
            pts.handleStrikethrough(rc,
                                offset_to_bottom_of_text, allocation_offset_start_edge, _font_size,
                                strikeout_y, allocation_inline_progression_dimension,
                                logical_strikeout_line_width, pen);
          }

          if (isunderline) {
            FOColour pen = this.color;
            pts.handleUnderline(rc,
                                offset_to_bottom_of_text, allocation_offset_start_edge, underline_pos_thousandths,
                                allocation_inline_progression_dimension, underline_line_width_thousandths, pen);
          }

          if (isoverline) {
            FOColour pen = this.color;
            pts.handleOverline(rc,
                                offset_to_bottom_of_text, allocation_offset_start_edge, overline_pos_thousandths,
                                allocation_inline_progression_dimension, overline_line_width_thousandths, pen);
          }
          pts.popGraphicsState(rc);
        }
      }
    }

    public static FOColour BLACK = ColorFactory.make("black");

    /// <summary>
    /// Gets the default, i.e. unchecked, list of letters in Unicode,
    /// whether they are in a Unicoded font or not!
    /// </summary>
    /// <returns>the list of Letters</returns>
    public GenericList getLetters() {
      return _letters;
    }

    public int getLocalSpaceStartOffset() {
      return allocation_offset_start_edge;
    }

    public int getLocalSpaceBeforeOffset() {
      return offset_to_bottom_of_text - ascender;
    }

    public string getUid() {
      return uid;
    }

    public bool getSourceWasRoot() {
      return source_was_root;
    }
    private Transform _transform_to_start_of_run;
    private static int __sequence = 0;

    private int sub_priority;

    public float _font_size;
    public short _font_handle;

    public int allocation_offset_start_edge;
    public int offset_to_bottom_of_text;
    public int ascender;

    public int allocation_inline_progression_dimension;
    public int allocation_block_progression_dimension;

    public string decoration_underline;
    public string decoration_overline;
    public string decoration_linethrough;

    public string uid;

    public int baseline_shift;
    public ibex4.color.FOColour color;

    public bool source_was_root;

    public bool justified;

    public StringBuilder _text_in_pdf_format;

    private GenericList _letters;

    /// <summary>
    /// We save the actual number of the region object that created this Line so we
    /// can look it up as an object that needs to be in a dictionary on any page this Run goes onto.
    /// </summary>
    public long creating_line_object_number;
  }


  internal class DummyTextObject: Run {
    //
    //  A DummyTextObject is created as elements are rendered. For example, for
    //  elements like &lt;fo:block&gt; we need the parameters like font size, color
    //  to be accessible for use by nested &lt;fo:inline&gt; or descendant tags.
    //
    public DummyTextObject(float fnt_size, short font_handle): base(fnt_size, font_handle, 0) {
      _font_handle = font_handle;
    }

    /// <summary>
    /// The handle passed in is returned because a dummy holds no letters to take a font from.
    /// </summary>
    public override short getFirstFontHandle() {
      return _font_handle;
    }

    /// <summary>
    /// Merges all logicalFonts used by this render into putHere
    /// </summary>
    /// <param name="rc">The Rendering context.</param>
    /// <param name="putHere">The merge map.</param>
    public override void getFonts(RenderingContext rc, GenericMap putHere) {
      if (this._font_handle != FONT_HANDLE_UNASSIGNED) {
        ILogicalFontRO logicalFont = rc.getFont(_font_handle);
        if (logicalFont != null) {
          putHere[logicalFont] = logicalFont;
        }
      }
    }

  }

  internal class TextStateFactory {
    private TextStateFactory() {
    }
    public static TextState make(eDocumentColorSpace space) {
      if (space == eDocumentColorSpace.RGB) {
        return new TextStateRGB();
      } else if (space == eDocumentColorSpace.CMYK) {
        return new TextStateCYMK();
      }
      // Any colour space other than RGB or CMYK uses the RGB text state.
      return new TextStateRGB();
    }
  }


}
