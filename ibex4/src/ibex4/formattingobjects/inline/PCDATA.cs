/*
 * Holds a run of text as a list of Letter objects and does the per-letter work of inline layout:
 * picking a font for each letter, measuring glyph widths with kerning and letter spacing,
 * splitting the run when it overflows, and applying justification adjustments. Width is found in
 * two steps: calculateWidth sets per-letter glyph widths and kerning, then recalculateWidth sums
 * Letter.getWidth into allocation_inline_progression_dimension. Arabic text is measured again
 * through a temporary copy run through bidi processing, and shapeOneWord replaces the letters with
 * shaped glyphs. Property values come from get() with numeric identifiers, and some are cached in
 * fields.
 */
using System;
using System.Text;
using ibex4.bidi;
using ibex4.collections;
using ibex4.constants;
using ibex4.creation;
using ibex4.destinations.pdf;
using ibex4.fonts;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.logical;
using ibex4.properties;
using ibex4.regions;
using ibex4.regularex;
using ibex4.renderer;
using ibex4.utils.columnwidthcalcs;
using ibex4.utils.helpers;

namespace ibex4.formattingobjects.inline {
    class PCDATA : WordBase, ICloneable, IPDFWritable, IExtractable, System.Collections.IEnumerable
    {
        /// <summary>
        /// Property identifiers passed to get(); LENGTH selects the length part of the
        /// letter-spacing property in calculateWidth.
        /// </summary>
        private const short LETTER_SPACING = 116;
        private const short LENGTH = 285;
        private const short FONT_STRETCH = 67;
        private const short FONT_SIZE = 66;
        private const short DIRECTION = 214;
        private const short WHITE_SPACE_COLLAPSE = 113;
        private const short TEXT_TRANSFORM = 122;

        /// <summary>
        /// Set only on the temporary copy built in recalculateWidth, so that the copy's own width
        /// recalculation skips the Arabic fixup instead of building yet another copy.
        /// </summary>
        private bool _in_shaping_recalculation;
        /// <summary>
        /// Stored for callers through setNeedsShaping and getNeedsShaping; nothing else in this
        /// class reads it.
        /// </summary>
        private bool _needs_shaping;
        /// <summary>
        /// Cached result of getDestination; a null value means either not looked up yet or no
        /// destination found, so in both cases the lookup runs again on the next call.
        /// </summary>
        private string _destination;

        /// <summary>
        /// The letters of this run in logical order. Clone can leave the copy sharing this same
        /// list, and setLetters installs a caller's list without copying it, so changes made here
        /// can show up in other PCDATA objects.
        /// </summary>
        private GListBase<Letter> _children = new GListBase<Letter>();
        /// <summary>
        /// unknown marks the cache as unfilled; getWhitespaceCollapse fills it once from the
        /// property.
        /// </summary>
        private eWhitespaceCollapse _whiteSpaceCollapse = eWhitespaceCollapse.unknown;
        /// <summary>
        /// The font size is set directly from fs; page is not read.
        /// </summary>
        public PCDATA(RenderingContext rc, float fs,LogicalPage page):base(rc)
        {
            setFontSize(fs);
        }
        /** creates a PCDATA INSTANCE WITHOUT THE SELFINITIALISING*/
        public PCDATA(RenderingContext rc):base(rc)
        {
        }
        /// <summary>
        /// A null letter list counts as zero letters, as in most accessors here.
        /// </summary>
        public override int getLetterCount()
        {
            if (_children == null)
            {
                return 0;
            }
            return _children.size();
        }
        /// <summary>
        /// A null list yields a new empty list, so callers can iterate without checking.
        /// </summary>
        public System.Collections.IEnumerable reversed()
        {
            if (_children == null)
            {
                return new GListBase<Letter>();
            }
            return _children.reversed();
        }
        public override bool empty () {
            return GenericList.empty(_children);
        }
        public override bool getHasAnyLetters () {
            if (_children == null) {
                return false;
            }
            return !_children.empty ();
        }
        /// <summary>
        /// Gives each letter a font handle, glyph width, kerning and letter spacing, then sums the
        /// run through recalculateWidth. Letters the first-letter font cannot render get a fallback
        /// font from the font factory, or keep the original handle when there is none. Alignment is
        /// reset to 0 on every letter, so any justification spread added earlier by
        /// expandNonSpacesBy or the increaseWidth methods is dropped whenever this runs again.
        /// </summary>
        public override void calculateWidth (RenderingContext rc, InlineLevelNode previousOnLine) {
            // An empty run still goes through recalculateWidth so that its allocated width is
            // reset to 0.
            if (empty ()) {
                recalculateWidth();
                return;
            }
            bool kerning = ! rc.Settings.DisableKerning;
            short first_letter_font_handle = getFontHandle();
            ILogicalFont font = rc.getFont (first_letter_font_handle);
            // If the handle gives no font, the factory is asked for a font for this run with code
            // point -1.
            if (font == null && rc != null) {
                font = rc.getFontFactory().getFont(this, -1);
            }
            // handle letter spacing
            Property ls = get(LETTER_SPACING);
            bool use_letterspacing = false;
            int letterspacing_mpts = 0;
            // A normal letter-spacing keeps 0, and only a non-zero length switches spacing on for
            // the letters.
            if (! ls . getIsNormal ()) {
                letterspacing_mpts = ls.@get(LENGTH).getMps(this);
                if (letterspacing_mpts != 0) {
                    use_letterspacing = true;
                }
            }
            // handle stretching
            Property stretch = get (FONT_STRETCH);
            bool use_stretch = false;
            float stretch_value = 1.0f;
            // Only the value semi-condensed maps to a factor, 0.85; any other stretch value keeps
            // 1.0.
            if (! stretch . getIsAuto (this) && ! stretch.getIsNormal ()) {
                string stretch_spec = stretch.getString(this);
                if ("semi-condensed".Equals (stretch_spec)) {
                    stretch_value = 0.85f;
                }
            }
            Letter previous_letter = null;
            float fs = getFontSize ();
            for (int i = 0; i < GenericList.size(_children); i++) {
                Letter c = _children.getAt (i);
                c.alignment = 0;
                // Letters the base font supports share its handle; the rest go through the
                // per-code-point fallback below.
                if (font.getSupportsCodePoint (c.code_point)) {
                    c.font_handle = first_letter_font_handle;
                }
                else {
                    FontFactory fm = rc.getFontFactory();
                    ILogicalFont fb = fm.getFont (this, c.code_point);
                    if (fb == null) {
                        // use the original font
                        c.font_handle = first_letter_font_handle;
                    }
                    else {
                        c.font_handle = rc.getFontHandle (fb);
                        // When the fallback font itself lacks an Arabic letter (bidi type AL) and
                        // UseNotDef is set, the letter becomes code point 0 for a Unicode base
                        // font or a space otherwise, and is flagged notdef.
                        if (!fb.getSupportsCodePoint(c.code_point) && 
                            rc.Settings.UseNotDef && c.bidi_type == BidiType.AL) {
                            // deal with the case where the font supports the character but it maps to another
                            // unicode
                            if (font.getIsUnicode()) {
                                c.code_point = 0;
                            }
                            else {
                                c.code_point = ' ';
                            }
                            c.notdef = true;
                        }
                    }
                }
                ILogicalFont fontb = rc.getFont(c.font_handle);

                // The width comes from the letter's own font, which may be the fallback font, and
                // glyphIndex is passed for letters produced by shaping.
                int width = fontb.getWidthOf (c.code_point, c.glyphIndex, fs);
                // A notdef letter under a Unicode base font gets a fixed width of 1000 times the
                // font size, e.g. 12000 at size 12.
                if (c.notdef && font.getIsUnicode ())
                {
                    width = (int) (1000*fs);
                }
                if (width == 0) {
                    // try a space - otherwise we're going to have a space with width zero - which can cause problems
                    width = fontb.getWidthOf(32, 0, fs);
                }
                // These overrides run after the space fallback, so bidi control codes, non-spacing
                // marks and soft hyphens end with width 0 even when the space width was just
                // applied.
                if (BidiControlCodes.getIsControlCode (c.code_point)) {
                    width = 0;
                }
                if (c.bidi_type == BidiType.NSM) {
                    width = 0;
                }
                // U+00AD soft hyphen; shrinkAndReturnOverflow_SoftHyphenate makes it visible when
                // the break is placed right after it.
                if (c.code_point == 0x00AD) {
                    // soft hyphen -- should be suppressed unless we're actually
                    // hyphenating here...
                    c.suppressed = true;
                    width = 0;
                }
                c.glyphwidth = width;

                if (kerning) {
                    // calculate kerning
                    float kf = 0.0f;
                    // The first letter kerns against a space, in the base font, only when the item
                    // before it on the line is a PCDATA_WordBreakBase; each later letter kerns
                    // against the previous letter in its own font.
                    if (previous_letter == null) {
                        if (previousOnLine != null && previousOnLine is PCDATA_WordBreakBase) {
                            // we have some previous text on this line - even if it's in another please tag
                            kf = font.getKerningX (' ', c.code_point);
                        }
                    }
                    else {
                        kf = fontb.getKerningX (previous_letter.code_point, c.code_point);
                    }
                    // The kerning factor is scaled by font size and truncated toward zero, e.g.
                    // -0.05 at size 12 gives -0.6, stored as 0.
                    c.kerning = (int) (kf*fs);
                }
                if (use_letterspacing) {
                    c.letterspacing = letterspacing_mpts;
                }
                if (use_stretch) {
                    c.stretch = stretch_value;
                }
                previous_letter = c;
            }
            recalculateWidth();
        }

        /// <summary>
        /// Runs the same font selection and notdef replacement as calculateWidth, but sets no
        /// widths, kerning, spacing or alignment.
        /// </summary>
        public void assign_font_to_each_letter(RenderingContext rc)
        {
            if (empty())
            {
                return;
            }
            short first_letter_font_handle = getFontHandle();
            ILogicalFont font = rc.getFont(first_letter_font_handle);
            if (font == null && rc != null)
            {
                font = rc.getFontFactory().getFont(this, -1);
            }
            float fs = this.getFontSize();
            FontFactory fm = rc.getFontFactory();
            for (int i = 0; i < GenericList.size(_children); i++)
            {
                Letter c = _children.getAt(i);
                if (font.getSupportsCodePoint(c.code_point))
                {
                    c.font_handle = first_letter_font_handle;
                }
                else
                {
                    ILogicalFont fb = fm.getFont(this, c.code_point);
                    if (fb == null)
                    {
                        // use the original font
                        c.font_handle = first_letter_font_handle;
                    }
                    else
                    {
                        c.font_handle = rc.getFontHandle(fb);
                        if (!fb.getSupportsCodePoint(c.code_point) &&
                            rc.Settings.UseNotDef && c.bidi_type == BidiType.AL)
                        {
                            // deal with the case where the font supports the character but it maps to another
                            // unicode
                            if (font.getIsUnicode())
                            {
                                c.code_point = 0;
                            }
                            else
                            {
                                c.code_point = ' ';
                            }
                            c.notdef = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when the last letter is U+00A0, the no-break space.
        /// </summary>
        public bool getEndsWithNBPS()
        {
            if (empty())
            {
                return false;
            }
            Letter last = _children.last();
            if (last.code_point == 0xA0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Counts ASCII hyphen-minus, U+00AD soft hyphens and U+2010 hyphens; an empty run returns
        /// the shared HyphenCounts.ZERO object rather than a new count.
        /// </summary>
        public virtual HyphenCounts getHyphenCounts()
        {
            if (empty())
            {
                return HyphenCounts.ZERO;
            }
            HyphenCounts hc = new HyphenCounts();
            foreach (Letter c in _children)
            {
                switch (c.code_point)
                {
                    case '-':
                        hc.ascii++;
                        break;
                    case (char)0xAD:
                        hc.soft++;
                        break;
                    case (char)0x2010:
                        hc.unicode++;
                        break;
                }
            }
            return hc;
        }
        /// <summary>
        /// Resolves each code point's type again through the resolver instead of using the stored
        /// bidi_type, and stops at the first R, AL, RLE, RLO or AN type.
        /// </summary>
        public override bool getNeedsBidi (RenderingContext rc) {
            if (GenericList.empty (_children)) {
                return false;
            }
            BidiTypeResolver btr = rc.getBidiTypeResolver ();
            foreach (Letter c in _children) {
                switch (btr.getType (c.code_point)) {
                    case BidiType.R: // hebrew
                    case BidiType.AL: // arabic
                    case BidiType.RLE: // stuff
                    case BidiType.RLO: // stuff
                    case BidiType.AN:
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Pushes exactly one type and one code point per letter, so types and chars stay parallel
        /// and index-aligned.
        /// </summary>
        public override void appendBidiTypes (RenderingContext rc, GenericList types, GenericList chars) {
            if (GenericList.empty (_children)) {
                return;
            }
            BidiTypeResolver btr = rc.getBidiTypeResolver ();
            foreach (Letter c in _children) {
                BidiType t = btr.getType (c.code_point);
                types.push_back (t);
                chars.push_back (c.code_point);
            }
        }
        /// <summary>
        /// When the letter list is null the new letter is dropped without notice.
        /// </summary>
        public void appendCharacter (char ch, BidiType bt) {
            Letter c = new Letter (ch, bt);
            if (_children != null) {
                _children.push_back (c);
            }
        }
        public void appendCharacter(char ch,BidiTypeResolver resolver) {
            appendCharacter(ch,resolver.getType(ch));
        }
        /// <summary>
        /// ch is the low surrogate and high_value the high surrogate before it; the two are
        /// combined into one supplementary code point, and a new resolver gives its bidi type.
        /// </summary>
        public void appendSurrogateCharacter (char ch, char high_value)
        {
            BidiTypeResolver resolver = new BidiTypeResolver();
            int ch_int = CharacterProcessor.getSurrogateValue(high_value, ch);
            BidiType bt = resolver.getType(ch_int);
            Letter c = new Letter(ch_int,bt);
            c.code_point = CharacterProcessor.getSurrogateValue(high_value, ch);
            if (_children != null)
            {
                _children.push_back(c);
            }
        }
        public void add_range(GListBase<Letter> letters) {
            _children.add_range (letters);
        }
        public void push_back(Letter other) {
            if (_children != null)
            {
                _children.push_back(other);
            }
        }
        public void push_front(Letter other) {
            if (_children != null)
            {
                _children.push_front (other);
            }
        }
        /// <summary>
        /// is this pcdata a result of justification?
        /// </summary>
        /// <returns></returns>
        public bool getJustified() {
            // Any nonzero alignment counts; since calculateWidth resets alignment to 0, this only
            // sees justification applied after the last width calculation.
            if (GenericList.empty (_children)) {
                return false;
            }
            foreach (Letter c in _children) {
                if (c.alignment != 0) {
                    return true;
                }
            }
            return false;
        }
        
        private bool getHasArabic_Hebrew_Controls_NumbersOrText (RenderingContext rc) {
            if (GenericList.empty (_children)) {
                return false;
            }
            BidiTypeResolver resolver = _rc.getBidiTypeResolver ();
            foreach (Letter c in _children) {
                if (resolver.getRequiresBidiOrShaping (c.code_point)) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// True as soon as the resolver classes one letter as Arabic; recalculateWidth uses it to
        /// decide whether to measure a bidi-processed copy.
        /// </summary>
        private bool getHasArabic_NumbersOrText (RenderingContext rc) {
            if (GenericList.empty (_children)) {
                return false;
            }
            BidiTypeResolver resolver = _rc.getBidiTypeResolver ();
            foreach (Letter c in _children) {
                if (resolver.getIsArabic (c.code_point)) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Sums Letter.getWidth over all letters into allocation_inline_progression_dimension and
        /// returns it. For Arabic text outside final bidi processing, the sum is then replaced by
        /// the width of a bidi-processed copy, so the measured width follows the shaped glyphs
        /// rather than the raw characters.
        /// </summary>
        public override int recalculateWidth () {
            allocation_inline_progression_dimension = 0;
            if (GenericList.empty(_children)) {
                return allocation_inline_progression_dimension;
            }
            foreach (Letter c in _children) {
                allocation_inline_progression_dimension += c.getWidth ();
            }
            // arabic text fixup
            RenderingContext rc = getRC();
            // The _in_shaping_recalculation check stops the temporary copy from repeating this
            // step when its own width is recalculated during applyBidiToBlock.
            if (rc != null && !rc.getInFinalBidiProcessing() &&
                getHasArabic_NumbersOrText(rc) &&
                !_in_shaping_recalculation) {
                // we need to create a temporary block and line to house copies of ourselves...
                FOBlock temp_block = new FOBlock (rc);
                FOLine temp_line = new FOLine (rc);
                PCDATA temp_text = new PCDATA (getRC ());
                temp_block.setParent (getContainingBlockLevelNode());
                temp_line.setParent (temp_block);
                temp_text.setParent (temp_line);
                temp_text.setFontSize (getFontSize ());
                temp_text._in_shaping_recalculation = true;
                foreach (Letter original_letter in _children) {
                    // Each copy is a new Letter object, so the temporary run never holds this
                    // run's letters.
                    Letter copy_letter = new Letter (original_letter);
                    temp_text.push_back (copy_letter);
                }
                temp_text.setFontHandle (getFontHandle ());
                temp_line.push_back (temp_text);
                temp_block.push_back_formatted_element (temp_line);
                temp_line.setParent (temp_block);
                temp_block.applyBidiToBlock (rc);
                // A copy width of 0 is ignored and the plain sum is kept.
                if (temp_text.allocation_inline_progression_dimension > 0) {
                    allocation_inline_progression_dimension = temp_text.allocation_inline_progression_dimension;
                }
            }
            return allocation_inline_progression_dimension;
        }
        /// <summary>
        /// Falls back to the run's own font handle when there are no letters.
        /// </summary>
        private short getFirstFontHandle ()
        {
            if (GenericList.empty (_children)) {
                return getFontHandle ();
            }
            Letter c = _children.first ();
            return c.font_handle;
        }
        /// <summary>
        /// Shapes the run with the rendering context's shaper, but only when the first letter's
        /// font is a LogicalCompositeFont; with any other font the run is unchanged. Characters go
        /// to the shaper in reverse order, and direction rl-tb selects a right-to-left base level.
        /// On success the letters are replaced by one Letter per returned glyph, then marks are
        /// remapped and widths recalculated. A false result returns with the letters untouched;
        /// exceptions are logged as warnings.
        /// </summary>
        public void shapeOneWord (RenderingContext rc, int bidi_start_embedding_level)
        {
            ILogicalFont font = rc.getFont(getFirstFontHandle());
            if (font == null) {
                Logger.getLogger().warning("no font found shaping word");
            }
            GListBase<Letter> letters = new GListBase<Letter>();
            // The copy is taken before clearchars empties _children.
            letters.add_range (_children);
            BidiTypeResolver resolver = rc.getBidiTypeResolver ();
            try {
                if (font != null && font is LogicalCompositeFont) {
                    string fontname = font.getWindowsName ();
                    GenericList glyphs = new GenericList ();
                    try {
                        ShapingWrapper shaper = rc.getShapingWrapper ();
                        char[] as_array = new char[letters.size ()];
                        Letter[] arg2 = new Letter[letters.size ()];
                        int count = 0;
                        foreach (Letter l in letters) {
                            as_array[count] = (char)l.code_point;
                            arg2[count] = l;
                            count++;
                        }
                        StringBuilder unprocessed_original = new StringBuilder(new string (as_array, 0, as_array.Length));
                        StringBuilder processed = new StringBuilder ();
                        // Reverses the string, e.g. abc becomes cba, before it is handed to the
                        // shaper.
                        for (int ch = unprocessed_original.Length - 1; ch >= 0; ch--) {
                            processed.Append (unprocessed_original [ch]);
                        }
                        string properties_direction = get(DIRECTION).getSpecifiedWithUnits();
                        eBaseEmbeddingLevel bidi_level = eBaseEmbeddingLevel.leftToRight;
                        if ("rl-tb".Equals(properties_direction)) {
                            bidi_level = eBaseEmbeddingLevel.rightToLeft;
                        }
                        bool ok = shaper.Shape (bidi_level, fontname, processed, glyphs);
                        if (!ok) {
                            // give up
                            return;
                        }
                        else {
                            // success
                            clearchars ();
                            GenericList chars = new GenericList ();
                            LogicalCompositeFont composite_font = ((LogicalCompositeFont)font);
                            GenericList types = new GenericList ();
                            count = 0;
                            foreach (object o in glyphs) {
                                int g = Convert.ToInt32 (o, ByteHelper.NZFormat);
                                // Each glyph index is mapped back to a code point; where the font
                                // gives 0, the letter keeps the glyph index so that calculateWidth
                                // measures it by glyph.
                                int fixed_code_point = (ushort)composite_font.getGlyphForIndex (g,true);
                                Letter letter = new Letter (fixed_code_point, resolver.getType (fixed_code_point));
                                if (letter.code_point == 0) {
                                    letter.glyphIndex = g;
                                }
                                letter.alignment = 0;
                                letter.original_word = this;
                                push_back (letter);
                                count++;
                            }
                            // Order matters: marks are remapped first, so calculateWidth then
                            // gives the new NSM letters width 0 and picks fonts for the new code
                            // points before the final sum.
                            postShapingFixup(rc);
                            calculateWidth (rc, null);
                            recalculateWidth ();
                        }
                    }
                    catch (Exception x) {
                        Logger.getLogger ().warning (x);
                    }
                }
            }
            catch (Exception y) {
                Logger.getLogger ().warning ("exception in shaping " + y.Message, y);
            }
        }
        /// <summary>
        /// Text objects are kept only for runs inside a basic link.
        /// </summary>
        protected virtual bool getKeepTextObjects() {
            return getInsideABasicLink ();
        }

        /// <summary>
        /// Adds the truncated increase to every letter's alignment but leaves
        /// allocation_inline_progression_dimension unchanged, e.g. 2.7 adds 2 to each letter.
        /// </summary>
        public virtual void expandNonSpacesBy(float increase) {
            if (_children != null) {
                foreach (Letter c in _children) {
                    c.alignment += (int)increase;
                }
            }
        }
        /// <summary>
        /// Puts the whole increase on the first letter and on the run width and returns it; an
        /// empty run returns 0.
        /// </summary>
        public override int expandFirstCharBy (int increase) {
            if (_children != null && _children.size () > 0) {
                Letter c = _children.first ();
                c.alignment += increase;
                allocation_inline_progression_dimension += increase;
                return increase;
            }
            return 0;
        }
        public void clearchars() {
            if (_children != null)
            {
                _children.clear();
            }
        }
        /// <summary>
        /// Clones this run, then gives the clone a new empty letter list so it starts with no
        /// letters and shares none with this run.
        /// </summary>
        public PCDATA getCopyWithSameSourceAndAttributes() {
            PCDATA rval = (PCDATA)Clone (); 
            rval._children = new GListBase<Letter>();
            return rval;
        }
        /// <summary>
        /// Keeps the leading letters that fit within mps and moves the rest to a new run, which is
        /// returned. A letter fits only if it leaves a positive remainder: with mps 1000 and widths
        /// of 300, three letters fit with 100 left and the fourth overflows; with widths of 500
        /// only one fits, because the second would leave exactly 0.
        /// </summary>
        public virtual PCDATA shrinkAndReturnOverflow_NoHyphens (RenderingContext rc,int mps, bool forced) {
            PCDATA rval = getCopyWithSameSourceAndAttributes ();
            int mpts_used = mps;
            int chars_used = 0;
            if (!GenericList.empty (_children)) {
                int w = 0;
                foreach (Letter l in _children) {
                    w = l.getWidth ();
                    if ((mpts_used - w) <= 0) {
                        break;
                    }
                    mpts_used -= w;
                    chars_used++;
                }
                // The original list becomes the overflow: its first chars_used letters are copied
                // into a new list for this run and then removed, leaving only the remainder for
                // rval.
                GListBase<Letter> newchildren = _children;
                _children = new GListBase<Letter> ();
                for (int i = 0; i < chars_used; i++) {
                    _children.push_back (newchildren.getAt (i));
                }
                newchildren.RemoveRange (0, chars_used);
                rval.add_range (newchildren);
            }
            // The overflow only has its widths summed, since its letters already carry glyph
            // widths; this run is measured again in full, which also clears alignment on its
            // letters.
            rval.recalculateWidth ();
            calculateWidth (rc, null);
            return rval;
        }
        
        /// <summary>
        /// Walks UTF-16 input: a high surrogate is skipped on its own and then joined with the low
        /// surrogate after it, so each pair becomes one Letter. A null string adds nothing.
        /// </summary>
        public void append(string input_string,BidiTypeResolver resolver) {
            if (input_string == null) {
                return;
            }
            for (int i=0;i<input_string.Length;i++) {
                char this_char = input_string [i];
                if (CharacterProcessor.getIsHighSurrogate (this_char)) {
                    continue;
                }
                if (i > 0 && CharacterProcessor.getIsHighSurrogate (input_string [i - 1])) {
                    appendSurrogateCharacter (this_char, input_string [i - 1]);
                } else {
                    appendCharacter (this_char, resolver);
                }
            }
        }

        public void deleteLastchar() {
            if (_children != null) {
                _children.remove_last();
            }
        }

        /// <summary>
        /// Adds increase to the alignment of every letter after the first, and to the run width,
        /// and returns the total, e.g. 4 letters with increase 50 give 150.
        /// </summary>
        public override int increaseWidthOfEachCharExceptFirst (int increase) {
            if (_children == null || _children.size () < 1) {
                return 0;
            }
            int net_increase = 0;
            bool first = true;
            foreach (Letter c in _children) {

                if (first)
                {
                    first = false;
                }
                else {
                    c.alignment += increase;
                    net_increase += increase;
                }
            }
            allocation_inline_progression_dimension += net_increase;
            return net_increase;
        }

        /// <summary>
        /// Returns the letter count times increase but, unlike the except-first variant, leaves
        /// allocation_inline_progression_dimension unchanged.
        /// </summary>
        public int increaseWidthOfEachChar(int increase) {
            if (_children == null || _children.size() < 1) {
                return 0;
            }
            int net_increase = 0;
            foreach (Letter c in _children) {
                
                c.alignment += increase;
                net_increase+=increase;
            }
            return net_increase;
        }
        /// <summary>
        /// An empty or null run counts as whitespace.
        /// </summary>
        public override bool getIsWhitespace() {
            if (_children != null && _children.size() > 0) {
                foreach (Letter c in _children) {
                    if (!c.getIsWhiteSpace()) {
                        return false;
                    }
                }
            }
            return true;
        }

        public virtual bool mustBeRendered() {
            return false;
        }
        /// <summary>
        /// True only for a run of exactly one full stop.
        /// </summary>
        public bool isPeriod() {
            if (_children == null || _children.size() != 1)
            {
                return false;
            }
            Letter c = _children.first();
            if (c.code_point == '.')
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// The text-object list is created on first use.
        /// </summary>
        public void addTextObjectIfKeeping(Run text_object) {
            if (!getKeepTextObjects ()) {
                return;
            }
            if (_text_objects_created_by_this_word == null) {
                _text_objects_created_by_this_word = new GenericList ();
            }
            _text_objects_created_by_this_word.push_back (text_object);
        }

        public GenericList getTextObjects() {
            return _text_objects_created_by_this_word;
        }

        /// <summary>
        /// Text objects are not copied: the clone gets a new empty list only if this run had one.
        /// The letter list is cloned only inside a region with more than one column; otherwise the
        /// clone shares this run's list.
        /// </summary>
        public override object Clone() {
            PCDATA rval = (PCDATA)base.Clone ();
            if (_text_objects_created_by_this_word != null) {
                rval._text_objects_created_by_this_word = new GenericList ();
            }
            FORegion r = getContainingRegion ();
            if (r != null && r.getColumnCount () > 1) {
                rval._children = (GListBase<Letter>)_children.Clone ();
            }
            else {
                rval._children = _children;
            }
            return rval;
        }
        public void makeNewChildrenList() {
            _children = new GListBase<Letter> ();
        }
        /// <summary>
        /// True when any letter's stored bidi type is AL; an empty or null run gives false.
        /// </summary>
        public bool appendBidiTypes (RenderingContext rc) {
            if (_children == null || _children.size () == 0) {
                return false;
            }
            BidiTypeResolver resolver = rc.getBidiTypeResolver ();
            bool rval = false;
            foreach (Letter c in _children) {
                if (c.bidi_type == BidiType.AL) {
                    rval = true;
                }
            }
            return rval;
        }
        
        public void setNeedsShaping(bool v) {
            _needs_shaping = v;
        }
        public bool getNeedsShaping() {
            return _needs_shaping;
        }
        /// <summary>
        /// The whole reduction goes on the first letter's compression, matching the drop in run
        /// width.
        /// </summary>
        public void reduceWidthBy(int amount) {
            if (_children != null && _children.size() > 0) {
                Letter c = _children.first();
                c.compression-=amount;
                allocation_inline_progression_dimension -= amount;
            }
        }
        /// <summary>
        /// Resolved once from the property and then cached: only a specified value of true
        /// collapses, and any other value preserves.
        /// </summary>
        public eWhitespaceCollapse getWhitespaceCollapse() {
            if (_whiteSpaceCollapse == eWhitespaceCollapse.unknown) {
                if (get(WHITE_SPACE_COLLAPSE).getSpecifiedEquals ("true")) {
                    _whiteSpaceCollapse = eWhitespaceCollapse.collapse;
                }
                else {
                    _whiteSpaceCollapse = eWhitespaceCollapse.preserve;
                }
            }
            return _whiteSpaceCollapse;
        }
        /// <summary>
        /// The run is pushed onto the visitor before visit and popped after it.
        /// </summary>
        public override void accept (IVisitor visitor) {
            visitor.push (this);
            visitor.visit (this);
            visitor.pop ();
        }
        /// <summary>
        /// capitalize uppercases the first letter and each letter that follows a whitespace letter,
        /// e.g. ab cd becomes Ab Cd, and leaves the rest alone; effects other than the three
        /// handled leave the run unchanged.
        /// </summary>
        public void transform(eTextTransform effect) {
            if (_children == null || _children.empty()) {
                return;
            }
            switch (effect) {
                case eTextTransform.capitalize:
                    Letter previous = null;
                    foreach (Letter c in _children) {
                        if (previous == null || (previous!=null && previous.getIsWhiteSpace())) {
                            c.transform (eTextTransform.uppercase);
                        }
                        previous = c;
                    }
                    break;
                case eTextTransform.uppercase:
                case eTextTransform.lowercase:
                    foreach (Letter c in _children) {
                        c.transform (effect);
                    }
                    break;
            }
        }
       
        /// <summary>
        /// For letters above 256 in a non-Unicode font, replaces the code point with a single-byte
        /// one: Type 1 fonts use their own translation, other fonts the shared translator. A result
        /// of 0 restores the original code point. A bullet U+2022 whose replacement has width 0 at
        /// size 12 becomes U+00B7 instead.
        /// </summary>
        public void translateUnicodeCharsToAscii(RenderingContext rc) {
            foreach (Letter c in _children) {
                if (c.code_point > 256) {
                    ILogicalFont font = rc.getFont(c.font_handle);
                    if (font != null && ! font.getIsUnicode()) {
                        // translation...
                        char old_code_point = (char) c.code_point;
                        if (font is LogicalType1Font) {
                            // more specific translation for TR or other fancy fonts...
                            LogicalType1Font t1font = (LogicalType1Font) font;
                            c.code_point = t1font.translate(c.code_point);
                        }
                        else {
                            c.code_point = UnicodeToAnsiTranslator.translate((char) c.code_point);
                        }
                        if (c.code_point == 0) {
                            c.code_point = old_code_point;
                        }
                        else{
                            int w = font.getWidthOf(c.code_point, 0, 12);
                            if (w == 0 && old_code_point == 0x2022) {
                                // hack so that bullets don't collapse to nothing
                                c.code_point = 0xb7;
                            }
                        }
                    }
                }
            }
        }
        
        public override string getDescriptionForErrorMessages() {
            return "pcdata";
        }

        /// <summary>
        /// The external destination takes priority over the internal one; the value found is
        /// trimmed before it is cached.
        /// </summary>
        public string getDestination() {
            if (_destination == null) {
                _destination = get(Ids.EXTERNAL_DESTINATION).getString(this);
                if (_destination == null) {
                    _destination = get(Ids.INTERNAL_DESTINATION).getString(this);
                }
                if (_destination != null) {
                    _destination = _destination.Trim();
                }
            }
            return _destination;
        }

        /// <summary>
        /// Matches an http, https or ftp scheme anywhere in the destination.
        /// </summary>
        public bool isRemote() {
            if (_destination == null) {
                getDestination();
            }
            if (_destination == null) {
                return false;
            }
            RegexWrapper regex = new RegexWrapper("http://|https://|ftp://");
            return regex.getIsMatch(_destination);
        }

        /// <summary>
        /// Extracts the address inside url(...), trying double-quoted, single-quoted and unquoted
        /// forms in that order and returning capture group 2, e.g. url('a.pdf') gives a.pdf. With
        /// no destination the result is x; a value in any other form logs a warning and returns a
        /// single space.
        /// </summary>
        public string getUrl() {
            string dest = getDestination();
            if (dest == null) {
                return "x";
            }
            string[] patterns = { @"(url\(\""(.+)\""\))", @"(url\(\'(.+)\'\))", @"(url\((.+)\))" };
            foreach (string pattern in patterns) {
                RegexWrapper url_format = new RegexWrapper(pattern);
                if (url_format.getIsMatch(dest)) {
                    RegexResult url = url_format.execute(dest);
                    // A match with no usable groups ends the search and falls through to the
                    // warning.
                    if (url.nomatch() || url.groupCount(0) < 3) {
                        break;
                    }
                    return url.value(0, 2);
                }
            }
            Logger.getLogger().warning("external-destination has value '" + dest + "' which is not in the required format url()");
            return " ";
        }
       
        /// <summary>
        /// Each code point is cast to char, giving one char per letter.
        /// </summary>
        public virtual string extractTextFromChildElements() {
            StringBuilder sb = new StringBuilder ();
            if (!empty ()) {
                foreach (Letter c in _children) {
                    sb.Append ((char)c.code_point);
                }
            }
            return sb.ToString ();
        }
        /// <summary>
        /// does it make sense to try and force this word onto a line
        /// </summary>
        /// <returns></returns>
        public override bool getTryAndForceOntoLine() {
           // Only a run of exactly one letter taken from the set .)]}!, qualifies.
           if (empty()) {
                return false;
            }
            if (_children.size() != 1) {
                return false;
            }
            if (_children.first() != null) {
                Letter c = _children.first();
                string bad_ones = ".)]}!,";
                if (c.code_point < 0x2000) {
                    if (bad_ones.IndexOf((char)c.code_point) >= 0) {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Reports the content width as the plain sum of font widths over all letters, with no
        /// kerning or letter spacing, and sets longest_word_mps and all_words_mps to the same sum.
        /// Specified widths and empty runs return early.
        /// </summary>
        public override AutoData getCalculateAutoDataImpl (RenderingContext rc,int depth) {
            AutoData rval = new AutoData ();
            if (checkForSpecifiedWidths (rval)) {
                return rval;
            }
            if (empty()) {
                return rval;
            }
            int number_of_characters = _children.size();
            {
                ILogicalFont font = rc.getFont (getFontHandle());
                if (font == null && _rc != null) {
                    FontFactory ff = _rc.getFontFactory();
                    font = ff.getFont(this,-1);
                }
                float fs = getFontSize();
                // A font size of 0 falls back to the font-size property in points.
                if (fs == 0) {
                    fs = get(FONT_SIZE).getPts(this);
                }
                float space_size = 0;
                if (font != null && !GenericList.empty (_children)) {
                    foreach (Letter c in _children) {
                        space_size += font.getWidthOf (c.code_point, 0, fs);
                    }
                }
                rval.all_words_mps = (int)space_size;
                rval.longest_word_mps = (int)space_size;
                return rval;
            }
        }

        /// <summary>
        /// Reports false when there is no rendering context.
        /// </summary>
        public override bool getRequiresBidiOrShaping() {
            if (empty()) {
                return false;
            }
            if (_rc == null) {
                return false;
            }
            BidiTypeResolver resolver = _rc.getBidiTypeResolver();
            foreach (Letter c in _children) {
                if (resolver.getRequiresBidiOrShaping(c.code_point)) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// remove characters to fit no more than max_length mpts
        /// NB this only applies to dumb rendering in the svg
        /// It currently does not take account of kerning or letterspacing or any other fancy shit.
        /// </summary>
        /// <param name="max_length"></param>
        public override void truncateToLength(int max_length) {
            if (empty()) {
                return;
            }
            int length = 0;
            int i = 0;
            foreach (Letter c in _children) {
                if (length + c.getWidth() > max_length) {
                    break;
                }
                i++;
                length += c.getWidth();
            }
            if (_children.size() <= i) {
                return;
            }
            _children.truncate(i);
            recalculateWidth();
        }

        public Letter first() {
            if (_children != null && !_children.empty()) {
                return _children.first();
            }
            return null;
        }

        public System.Collections.IEnumerator GetEnumerator() {
            if (_children == null) {
                return new GListBase<Letter>().GetEnumerator();
            }
            return _children.GetEnumerator();
        }

        /// <summary>
        /// Values other than the four handled leave the letters unchanged.
        /// </summary>
        public void applyTextTransform() {
            string ts = get(TEXT_TRANSFORM).getString(this);
            if ("none".Equals(ts)) {
                return;
            }
            if ("capitalize".Equals(ts)) {
                transform(eTextTransform.capitalize);
                return;
            }
            if ("uppercase".Equals(ts)) {
                transform(eTextTransform.uppercase);
                return;
            }
            if ("lowercase".Equals(ts)) {
                transform(eTextTransform.lowercase);
                return;
            }
        }
        /// <summary>
        /// Where the letter's font lacks an Arabic presentation-form mark, maps it back to the
        /// matching combining mark in U+064B to U+0652, with bidi type NSM and width 0. The last
        /// letter is never examined.
        /// </summary>
        protected void postShapingFixup (RenderingContext rc)
        {
            if (empty())
            {
                return;
            }
            // map presentation forms of arabic marks the font lacks back to the combining marks
            int i = 0;
            int max = _children.size();
            foreach (Letter c in _children) {
                // The check i + 1 < max skips the final letter.
                if (i + 1 < max) {
                    ILogicalFont f = rc.getFont (c.font_handle);
                    if (f != null && !f.getSupportsCodePoint (c.code_point)) {
                        switch (c.code_point) {
                            case 0xFE70:
                            case 0xFE71:
                                c.code_point = 0x064B;
                                c.bidi_type = BidiType.NSM;
                                c.glyphwidth = 0;
                                break;
                            case 0xFE72:
                                c.code_point = 0x064C;
                                c.bidi_type = BidiType.NSM;
                                c.glyphwidth = 0;
                                break;
                            case 0xFE74:
                                c.code_point = 0x064D;
                                c.bidi_type = BidiType.NSM;
                                c.glyphwidth = 0;
                                break;
                            case 0xFE76:
                                c.code_point = 0x064E;
                                c.bidi_type = BidiType.NSM;
                                c.glyphwidth = 0;
                                break;
                            case 0xFE78:
                            case 0xFE79:
                                c.code_point = 0x064F;
                                c.bidi_type = BidiType.NSM;
                                c.glyphwidth = 0;
                                break;
                            case 0xFE7A:
                            case 0xFE7B:
                                c.code_point = 0x0650;
                                c.bidi_type = BidiType.NSM;
                                c.glyphwidth = 0;
                                break;
                            case 0xFE7C:
                            case 0xFE7D:
                                c.code_point = 0x0651;
                                c.bidi_type = BidiType.NSM;
                                c.glyphwidth = 0;
                                break;
                            case 0xFE7E:
                            case 0xFE7F:
                                c.code_point = 0x0652;
                                c.bidi_type = BidiType.NSM;
                                c.glyphwidth = 0;
                                break;
                            default:
                                break;
                        }
                    }
                }
                i++;
            }
        }
        /// <summary>
        /// An empty run reports ON.
        /// </summary>
        public BidiType getBidiTypeOfFirstLetter() {
            if (empty()) {
                return BidiType.ON;
            }
            Letter l = first();
            return l.bidi_type;
        }

        /// <summary>
        /// Installs the given list itself, so later changes through either reference affect both.
        /// </summary>
        public void setLetters(GListBase<Letter> c) {
            _children = c;
        }

        public GListBase<Letter> getLetters() {
            return _children;
        }

        /// <summary>
        /// Works like shrinkAndReturnOverflow_NoHyphens, but when a soft hyphen fits, the break
        /// moves to just after the last one, which is then printed. Example: a, b, U+00AD, c, d
        /// with widths 100, 100, 0, 100, 100 and mps 350 fit four letters; the hyphen is at index
        /// 2, so a, b and the hyphen stay and c, d overflow. A soft hyphen at index 0 is ignored,
        /// because last_hyphen must be above 0.
        /// </summary>
        public virtual PCDATA shrinkAndReturnOverflow_SoftHyphenate (RenderingContext rc,int mps, bool forced, HyphenCounts hc) {
            PCDATA rval = getCopyWithSameSourceAndAttributes ();
            int mpts_used = mps;
            int chars_used = 0;
            int last_hyphen = 0;
            if (!GenericList.empty (_children)) {
                int i = 0;
                foreach (Letter l in _children) {
                    int w = l.getWidth ();
                    if ((mpts_used - w) <= 0) {
                        break;
                    }
                    mpts_used -= w;
                    chars_used++;
                    if (l.code_point == 0xAD) {
                        last_hyphen = i;
                    }
                    i++;
                }
                GListBase<Letter> newchildren = _children;
                if (last_hyphen > 0) {
                    chars_used = Math.Min (last_hyphen + 1, chars_used);
                }
                _children = new GListBase<Letter>();
                for (int j = 0; j < chars_used; j++) {
                    _children.push_back (newchildren.getAt (j));
                }
                // to hyphenate/newline we need to change the last character to a hyphen
                // otherwise it's blank
                if (!GListBase<Letter>.empty (_children)) {
                    Letter l = _children.last();
                    // Once it is unsuppressed and given rc.Settings.PrintedSoftHyphen, the letter
                    // is no longer U+00AD, so calculateWidth below gives it a real width.
                    if (l.code_point == 0x00AD) {
                        l.suppressed = false;
                        l.code_point = rc.Settings.PrintedSoftHyphen;
                    }
                }
                newchildren.RemoveRange (0, chars_used);
                rval.add_range (newchildren);
            }
            rval.recalculateWidth ();
            calculateWidth (rc, null);
            return rval;
        }

        /// <summary>
        /// Splits like the soft variant, but the break can follow either an ASCII hyphen-minus or a
        /// soft hyphen, and the kept hyphen is not changed, so a soft hyphen at the end stays
        /// suppressed with no width.
        /// </summary>
        public virtual PCDATA shrinkAndReturnOverflow_HardHyphenate (RenderingContext rc,int mps, bool forced, HyphenCounts hc) {
            PCDATA rval = getCopyWithSameSourceAndAttributes ();
            int mpts_used = mps;
            int chars_used = 0;
            int last_hyphen = 0;
            if (!GenericList.empty (_children)) {
                int i = 0;
                foreach (Letter l in _children) {
                    int w = l.getWidth ();
                    if ((mpts_used - w) <= 0) {
                        break;
                    }
                    mpts_used -= w;
                    chars_used++;
                    if (l.code_point == 0x2D || l.code_point == 0x00AD) {
                        last_hyphen = i;
                    }
                    i++;
                }
                // As in the other split methods, the original list becomes the overflow once its
                // leading letters are copied out.
                GListBase<Letter> newchildren = _children;
                if (last_hyphen > 0) {
                    chars_used = Math.Min(last_hyphen + 1, chars_used);
                }
                 _children = new GListBase<Letter>();
                for (int j=0;j<chars_used;j++) {
                    _children.push_back(newchildren.getAt(j));
                }
                newchildren.RemoveRange(0,chars_used);
                rval.add_range(newchildren);
            }
            rval.recalculateWidth ();
            calculateWidth (rc, null);
            return rval;
        }

        /// <summary>
        /// True only when every letter reports Korean; an empty run is not Korean.
        /// </summary>
        public bool get_is_korean() {
            if (empty()) {
                return false;
            }
            foreach (Letter l1 in _children) {
                if (!l1.get_is_korean()) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True when the resolver finds any letter that is Arabic and not a numeral.
        /// </summary>
        public bool getIsArabicNotANumeral(BidiTypeResolver btr) {
            if (empty()) {
                return false;
            }
            foreach (Letter l in _children) {
                if (btr.getIsArabicNotANumeral(l.code_point)) {
                    return true;
                }
            }
            return false;
        }
    }
}
