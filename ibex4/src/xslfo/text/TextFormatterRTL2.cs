/*
 * Turns a line set's inline content into right-to-left-aware formatted lines.
 * formatToInlineProgressionDimension gathers words through createWordObjects, either by splitting
 * the container's inlines or by reusing the words of lines it already holds. It then applies
 * text-transform, and applyBIDI splits the words into paragraphs at line-break words.
 * bidiWholeParagraph breaks each paragraph into lines by summed letter widths, reorders the
 * letters with the bidi algorithm and rebuilds words from them. Each finished line is added to the
 * container, and words holding AL-typed letters are shaped through the composite font using the
 * _embeddingLevel field. applyAlignment then sets first/last flags and aligns each resulting line.
 */
using System;
using System.Text;
using torbera.constants;
using torbera.fonts;
using torbera.interfaces;
using torbera.logging;
using xslfo.collections;
using xslfo.constants;
using xslfo.formattingobjects;
using xslfo.interfaces;
using xslfo.javascript;
using xslfo.logical;
using xslfo.properties;
using xslfo.properties.generated;
using xslfo.renderer;
using xslfo.utils;
using xslfo.utils.helpers;
using xslfo.utils.spaceresolvers;

namespace xslfo.text
{
	/// <summary>
	/// Implements ITextFormatter. setBaseEmbeddingLevel should be called before formatting, because
	/// shapeOneWord reads the stored level.
	/// </summary>
	internal class TextFormatterRTL2 : xslfo.interfaces.ITextFormatter
	{
		private const short FontSizeProperty = 66;
		private const short StartIndentProperty = 82;
		private const short EndIndentProperty = 83;
		private const short SpaceEndProperty = 88;
		private const short SpaceStartProperty = 89;
		private const short MinimumLengthProperty = 101;
		private const short LinefeedTreatmentProperty = 114;
		private const short WhiteSpaceTreatmentProperty = 115;
		private const short TextIndentProperty = 118;
		private const short WrapOptionProperty = 120;
		private const short TextTransformProperty = 128;
		private const short OverflowProperty = 145;
		private const short IdProperty = 221;
		private const int PrecedenceComponent = 193;
		private const int MinimumComponent = 281;
		private const int LengthComponent = 283;
		private const int ConditionalityComponent = 284;

		/// <summary>
		/// Passed to the shaping wrapper for every composite-font word. The bidi reordering itself
		/// does not use it.
		/// </summary>
		private eBaseEmbeddingLevel _embeddingLevel;

		public void setBaseEmbeddingLevel(eBaseEmbeddingLevel level)
		{
			_embeddingLevel = level;
		}

		/// <summary>
		/// The pipeline order matters: words must exist before the transform, and the bidi pass
		/// fills the container's formatted lines that applyAlignment then walks. A negative width
		/// is replaced by a fixed fallback only after createWordObjects has run, so that method
		/// sees the original negative value.
		/// </summary>
		public void formatToInlineProgressionDimension(RenderingContext rc, int inlineProgressionDimension, LineSet container)
		{
			GenericList words = rc.getWordList();
			GenericList formattedLines = container.getFormattedLines();
			createWordObjects(rc, inlineProgressionDimension, container, words);
			if (inlineProgressionDimension < 0)
			{
				inlineProgressionDimension = 50000;
			}
			applyTextTransform(rc, words);
			applyBIDI(rc, inlineProgressionDimension, words, rc.getCurrentPage(), container, formattedLines);
			applyAlignment(rc, inlineProgressionDimension, formattedLines);
		}

		/// <summary>
		/// Fills words from one of three sources, then collapses whitespace and clears the
		/// container's formatted lines so the bidi pass can rebuild them. If it returns early,
		/// words stays empty and applyBIDI adds nothing.
		/// </summary>
		private void createWordObjects(RenderingContext rc, int inlineProgressionDimension, LineSet container, GenericList words)
		{
			words.Clear();
			bool linesAlreadySeparated = false;
			// Lines that were already laid out at the container's current width are left
			// untouched, and no words are produced.
			if (!container.hasUnformattedLines() && container.getFormattedLineCount() > 0)			
			{
				FOLine firstLine = (FOLine)container.getFormattedLines().first();
				if (firstLine.area_inlineProgressionDimension == container.area_inlineProgressionDimension)
				{
					return;
				}
				linesAlreadySeparated = true;
			}
			bool preserveLineFeeds = false;
			string linefeedTreatment = container.get(LinefeedTreatmentProperty).getString(container);
			if ("preserve".Equals(linefeedTreatment))
			{
				preserveLineFeeds = true;
			}
				
			// Lines exist at a different width, so their words are reflowed: each line end becomes
			// an ordinary word break rather than a forced line break.
			if (linesAlreadySeparated)
			{
				getListOfWordsAlreadyFormatted(rc, container, true, words);
			}
			else
			{
				bool previousLineBreaksNotResolvedAndNoUnformattedText = false;
				// The container was formatted before and has no pending unformatted lines, so the
				// words of its lines are reused with line-break words between them.
				if (container.hasBeenFormatted() && container.getUnformattedLineCount() == 0)
				{
					previousLineBreaksNotResolvedAndNoUnformattedText = true;
				}
				if (previousLineBreaksNotResolvedAndNoUnformattedText && container.hasBeenFormatted())
				{
					getListOfWordsAlreadyFormatted(rc, container, words);
				}
				else
				{
					// This is the first formatting: the unformatted lines are copied, soft breaks
					// are turned into spaces, each inline is split into words, and the container
					// is marked so later calls take the reuse paths.
					container.copyUnformattedLinesToFormatted();
					trimSpace(rc, container.getFormattedLines(), preserveLineFeeds);
					getListOfWordsFromInlines(rc, container, words);
					container.markAsFormatted();
				}
			}
			foreach (FOWord o in words)
			{
				o.setParent(container);
			}
			bool hasNonWhitespaceWords = false;
			foreach (FOWord w in words)
			{			
				if (!hasNonWhitespaceWords && !w.isAWordWhichIsNotText())
				{
					hasNonWhitespaceWords = true;
				}
				// Words are placed five z-order steps above their container.
				w.area_zOrder = container.area_zOrder + 5;
			}
			// Collapse runs first so the treatment pass sees at most one whitespace word in each
			// run of collapsible spaces.
			applyWhiteSpaceCollapse(words, preserveLineFeeds);
			applyWhiteSpaceTreatment(words, preserveLineFeeds);
			container.clearFormattedLines();
			// This substitution only changes the local copy of the width. The caller makes the
			// same substitution before the bidi pass.
			if (inlineProgressionDimension < 0)
			{
				Logger.getLogger().warning("Block has negative width");
				inlineProgressionDimension = 50000;
			}
		}

		/// <summary>
		/// Returns true only when wrap-option is no-wrap and overflow is either hidden, or auto
		/// while the user agent does not report overflow as visible. For example, no-wrap with
		/// overflow visible returns false.
		/// </summary>
		private bool getNoWrap(RenderingContext rc, LineSet lineset)
		{
			bool noWrap = false;
			if ("no-wrap".Equals(lineset.get(WrapOptionProperty).getString(lineset)))
			{
				string oap = lineset.get(OverflowProperty).getString(lineset);
				if ("auto".Equals(oap))
				{
					if (!rc.getUserAgent().OverflowIsVisible)
					{
						noWrap = true;
					}
				}
				else if ("hidden".Equals(oap))
				{
					noWrap = true;
				}
			}
			return noWrap;
		}

		/// <summary>
		/// Walks the lines in order, marking the first and the last. A single line gets both flags.
		/// </summary>
		private void applyAlignment(RenderingContext rc, int mps, GenericList lines)
		{
			if (lines != null)
			{
				int maxLineIndex = lines.Count - 1;
				int lineIndex = 0;
				foreach (FOLine line in lines)
				{
					line.setFirstLastFlags((lineIndex == 0), (lineIndex == maxLineIndex));
					line.align(rc, mps);
					lineIndex++;
				}
			}
		}

		/// <summary>
		/// Only the plain space splits words. The no-break space is explicitly excluded, so it
		/// stays inside its word.
		/// </summary>
		private static bool isWordBreak(char c)
		{
			switch (c)
			{
				case ' ':
					{
						return true;
					}
				case '\u00A0':
					{
						return false;
					}
			}
			return false;
		}

		/// <summary>
		/// Appends the words of one inline to words. For example, the text "ab c" yields a word
		/// "ab", a break word holding the space, and a word "c". The start indent or space is
		/// attached to the first word produced and the end indent to the last word in the list.
		/// </summary>
		private void splitInlineIntoWords(RenderingContext rc, IFontFactory fontFactory, LogicalPage currentPage, GenericList words, FOInline inline)
		{
			if (inline == null)
			{
				return;
			}
			float fontSize = inline.get(FontSizeProperty).getPts(inline);
			ILogicalFont font = fontFactory.getFont(inline);
			bool unicodeFont = font.isUnicode();
			bool insideBasicLink = inline.isInsideABasicLink();
			int startIndent = 0;
			bool startIndentRetain = false;
			int endIndent = 0;
			string startIndentSpacePrecedence = null;
			string endIndentSpacePrecedence = null;
			bool endIndentRetain = false;
			// start-indent takes priority over space-start. For space-start, the length, the
			// retain conditionality and the precedence are read. Precedence stays null when auto,
			// becomes "force" when forced, and otherwise holds the property's string.
			if (inline.hasProperty(StartIndentProperty))
			{
				startIndent = inline.get(StartIndentProperty).getMps((ObjectWithAttributes)inline);
			}
			else if (inline.hasProperty(SpaceStartProperty))
			{
				Property sap = inline.get(SpaceStartProperty);
				startIndent = sap.get(LengthComponent).getMps((ObjectWithAttributes)inline);
				string all = sap.get(ConditionalityComponent).getString(inline);
				if ("retain".Equals(all))
				{
					startIndentRetain = true;
				}
				SpacePrecedenceProperty spp = (SpacePrecedenceProperty)sap.get(PrecedenceComponent);
				if (!spp.isAuto())
				{
					if (spp.isForced())
					{
						startIndentSpacePrecedence = "force";
					}
					else
					{
						startIndentSpacePrecedence = spp.getString(inline);
					}
				}
			}
			// The end side mirrors the start side, with end-indent taking priority over space-end.
			if (inline.hasProperty(EndIndentProperty))
			{
				endIndent = inline.get(EndIndentProperty).getMps((ObjectWithAttributes)inline);
			}
			else if (inline.hasProperty(SpaceEndProperty))
			{
				Property sap = inline.get(SpaceEndProperty);
				endIndent = sap.get(LengthComponent).getMps((ObjectWithAttributes)inline);
				string all = sap.get(ConditionalityComponent).getString(inline);
				if ("retain".Equals(all))
				{
					endIndentRetain = true;
				}
				SpacePrecedenceProperty spp = (SpacePrecedenceProperty)sap.get(PrecedenceComponent);
				if (!spp.isAuto())
				{
					if (spp.isForced())
					{
						endIndentSpacePrecedence = "force";
					}
					else
					{
						endIndentSpacePrecedence = spp.getString(inline);
					}
				}
			}
			bool firstWord = true;
			// Inlines that build a single word without text get both margins directly. A null
			// result adds nothing.
			if (inline is IWordFactory_WordHasNoText)
			{
				IWordFactory_WordHasNoText wf = (IWordFactory_WordHasNoText)inline;
				FOWord word = wf.make(fontSize, rc);
				if (word != null)
				{
					word.setOrientation(inline.traits_orientation);
					word.appendAttributes(inline);
					word.setFont(font);
					if (insideBasicLink)
					{
						word.setInsideBasicLink(true);
					}
					if (startIndent != 0)
					{
						word.textarea_raw_margin_left = startIndent;
						word.textarea_retainLeft = startIndentRetain;
						word.textarea_precedenceLeft = startIndentSpacePrecedence;
					}
					if (endIndent != 0)
					{
						word.textarea_raw_margin_right = endIndent;
						word.textarea_retainRight = endIndentRetain;
						word.textarea_precedenceRight = endIndentSpacePrecedence;
					}
					words.Add(word);
				}
			}
			else
			{
				FOWord w = null;
				string text = inline.getText(rc);
				bool hasDynamicContent = inline.getHasDynamicContent();
				// With no text, an anchor word is still emitted for a footnote anchor without
				// content or for an inline carrying an id. This keeps its position on the page.
				if (text == null)
				{
					bool noText = false;
					if (inline is FOInlineFootnoteAnchor)
					{
						FOInlineFootnoteAnchor fia = (FOInlineFootnoteAnchor)inline;
						if (!fia.hasContent())
						{
							noText = true;
						}
					}
					else if (inline.hasProperty(IdProperty))
					{
						noText = true;
					}
					if (noText)
					{
						if (w != null)
						{
							words.Add(w);
							w = null;
						}
						FOWord wfna = null;
						if (inline is FOInlineFootnoteAnchor)
						{
							FOInlineFootnoteAnchor fia = (FOInlineFootnoteAnchor)inline;
							FOWordFootnoteAnchor wfn = new FOWordFootnoteAnchor(rc, fontSize, currentPage, fia.getFootnoteNumber());
							wfna = wfn;
						}
						else
						{
							FOWordIdAnchor wid = new FOWordIdAnchor(rc, fontSize, currentPage);
							wfna = wid;
						}
						if (wfna != null)
						{
							wfna.setFont(font);
							wfna.appendAttributes(inline);
							wfna.area_zOrder = inline.area_zOrder;
							if (inline.isInsideABasicLink())
							{
								wfna.setInsideBasicLink(true);
							}
							if (firstWord)
							{
								if (startIndent != 0)
								{
									wfna.textarea_raw_margin_left = startIndent;
									wfna.textarea_retainLeft = startIndentRetain;
									wfna.textarea_precedenceLeft = startIndentSpacePrecedence;
								}
								firstWord = false;
							}
							words.Add(wfna);
						}
					}
				}
				else
				{
					// Letters accumulate in w until a space ends the word. Each space becomes its
					// own break word.
					for (int i = 0; i < text.Length; i++)
					{
						char ch = text[i];
						// For fonts that are not Unicode, characters above 256 are translated to
						// ANSI. An untranslatable character logs a warning and continues as code
						// 0. One particular source code point is replaced by a middle dot when its
						// translation has zero width at 12 points.
						if (!unicodeFont && ch > 256)
						{
							char tch = ch;
							ch = UnicodeToAnsiTranslator.translate(ch);
							if (ch == 0)
							{
								Logger.getLogger().warning("Cannot find ansi equivalent for unicode character '0x" + Convert.ToString(tch, 16) + "' in font '" + font
									.getBaseFont() + "'");
							}
							else
							{
								int f = font.getWidthOf(ch, 12f);
								if (f == 0 && tch == 8226)
								{
									ch = '·';
								}
							}
						}
						if (isWordBreak(ch))
						{
							if (w != null)
							{
								words.Add(w);
								w = null;
							}
							FOWordBreakBase wb;
							wb = new FOWordBreak(rc, fontSize, currentPage);
							wb.setFont(font);
							wb.appendAttributes(inline);
							wb.area_zOrder = inline.area_zOrder;
							if (inline.isInsideABasicLink())
							{
								wb.setInsideBasicLink(true);
							}
							wb.push_back(ch);
							if (firstWord)
							{
								if (startIndent != 0)
								{
									wb.textarea_raw_margin_left = startIndent;
									wb.textarea_retainLeft = startIndentRetain;
									wb.textarea_precedenceLeft = startIndentSpacePrecedence;
								}
								firstWord = false;
							}
							words.Add(wb);
						}
						else
						{
							// A new word comes from the inline's own factory when it implements
							// IWordFactory_WordHasText, and otherwise is a plain FOWord.
							if (w == null)
							{
								if (inline is IWordFactory_WordHasText)
								{
									IWordFactory_WordHasText wf = (IWordFactory_WordHasText)inline;
									w = wf.make(fontSize, rc);
								}
								else
								{
									w = new FOWord(rc, fontSize, currentPage);
								}
								if (inline.isInsideABasicLink())
								{
									w.setInsideBasicLink(true);
								}
								w.setFont(font);
								w.appendAttributes(inline);
								w.setHasDynamicContent(hasDynamicContent);
								// For text words the start indent is attached only when positive,
								// whereas break and anchor words take any nonzero value.
								if (firstWord)
								{
									if (startIndent > 0)
									{
										w.textarea_raw_margin_left = startIndent;
										w.textarea_retainLeft = startIndentRetain;
										w.textarea_precedenceLeft = startIndentSpacePrecedence;
									}
									firstWord = false;
								}
							}
							w.push_back(ch);
						}
					}
				}
				if (w != null)
				{
					if (inline.isInsideABasicLink())
					{
						w.setInsideBasicLink(true);
					}
					words.Add(w);
				}
				// The end indent goes on the last word in the whole list. This is this inline's
				// last word whenever the inline produced any.
				if (endIndent != 0)
				{
					if (words != null && words.size() > 0)
					{
						FOWord lastWord = (FOWord)words.last();
						lastWord.textarea_raw_margin_right = endIndent;
						lastWord.textarea_precedenceRight = endIndentSpacePrecedence;
						lastWord.textarea_retainRight = endIndentRetain;
					}
				}
			}
		}

		private void getListOfWordsAlreadyFormatted(RenderingContext rc, LineSet container, GenericList words)
		{
			getListOfWordsAlreadyFormatted(rc, container, false, words);
		}

		/// <summary>
		/// Concatenates the words of every formatted line. With lines [a b] and [c],
		/// ignoreLineBreaks false gives a, b, line break, c, with no break after the last line.
		/// With ignoreLineBreaks true it gives a, b, space break, c, space break. Each added break
		/// uses the font size of its line's last word.
		/// </summary>
		private void getListOfWordsAlreadyFormatted(RenderingContext rc, LineSet container, bool ignoreLineBreaks, GenericList words)
		{
			GenericList lines = container.getFormattedLines();
			container.hasBeenFormatted();
			if (lines == null)
			{
				return;
			}
			for (int index = 0; index < lines.Count; index++)
			{
				FOLine line = (FOLine)lines[index];
				ListHelper.addAll(words, line.getWords());
				if (ignoreLineBreaks)
				{
					float fs = line.getFontSizeOfLastWord();
					FOWordBreak wb = new FOWordBreak(rc, fs, rc.getCurrentPage());
					wb.setParent(line);
					wb.push_back(' ');
					words.Add(wb);
				}
				else if (index + 1 < lines.Count)
				{
					float fs = line.getFontSizeOfLastWord();
					FOWordLineBreak wb = new FOWordLineBreak(rc, fs, rc.getCurrentPage());
					wb.setParent(line);
					wb.push_back(' ');
					words.Add(wb);
				}
			}
		}

		/// <summary>
		/// Splits every inline of every formatted line, in order, into the shared words list.
		/// </summary>
		private void getListOfWordsFromInlines(RenderingContext rc, LineSet container, GenericList words)
		{
			GenericList lines = container.getFormattedLines();
			if (lines == null || lines.Count == 0)
			{
				return;
			}
			LogicalPage currentPage = rc.getCurrentPage();
			IFontFactory fontFactory = rc.getFontFactory();
			foreach (FOLine line in lines)
			{
				GenericList inlines = line.getInlines();
				foreach (FOInline inline in inlines)
				{
					splitInlineIntoWords(rc, fontFactory, currentPage, words, inline);
				}
			}
		}

		/// <summary>
		/// Does nothing when there are no lines or when line feeds are preserved. Otherwise it
		/// strips trailing line breaks from the last line, thins out adjacent line-break inlines,
		/// and then turns each remaining soft break into a space inline.
		/// </summary>
		private void trimSpace(RenderingContext rc, GenericList lines, bool preserveLineFeeds)
		{
			if (lines.Count < 1)
			{
				return;
			}
			if (preserveLineFeeds)
			{
				return;
			}
			FOLine lastLine = (FOLine)lines[lines.Count - 1];
			lastLine.removeTrailingLineBreaks();
			if (!preserveLineFeeds)
			{
				foreach (FOLine line in lines)
				{
					int i = 0;
					GenericList inlines = line.getInlines();
					while (i < inlines.Count)
					{
						// For two adjacent line breaks: two hard breaks are both kept, a hard
						// break removes a following non-hard break, and a leading soft break is
						// removed. Because i does not advance on removal, the new pair at i is
						// checked again. For example, [soft, hard] becomes [hard].
						if ((i + 1) < inlines.Count && inlines[i] is FOInlineLineBreak && inlines[i + 1] is FOInlineLineBreak)
						{
							if (inlines[i] is FOInlineHardLineBreak)
							{
								if (inlines[i + 1] is FOInlineHardLineBreak)
								{
									i++;
								}
								else
								{
									inlines.RemoveAt(i + 1);
								}
							}
							else if (inlines[i] is FOInlineSoftLineBreak)
							{
								inlines.RemoveAt(i);
							}
							else
							{
								i++;
							}
						}
						else
						{
							i++;
						}
					}
				}
			}
			// Each soft break becomes a one-space inline. It copies attributes and parent from the
			// previous replacement, or takes only the parent of the line's first inline when there
			// is none yet. lastInline only ever holds replacements.
			foreach (FOLine line in lines)
			{
				GenericList l = line.getInlines();
				int count = l.Count;
				FOInline lastInline = null;
				if (count > 0)
				{
					FOInline firstInline = (FOInline)l.first();
					for (int i = 0; i < count; i++)
					{
						FOInline o = (FOInline)l[i];
						if (o is FOInlineSoftLineBreak)
						{
							FOInline inline = new FOInline(rc, " ");
							if (lastInline == null)
							{
								inline.setParent(firstInline.getParent());
							}
							else
							{
								inline.appendAttributes(lastInline);
								inline.setParent(lastInline.getParent());
							}
							l[i] = inline;
							lastInline = (FOInline)l[i];
						}
					}
				}
			}
		}

		/// <summary>
		/// Drops a whitespace word that follows another whitespace word when it allows collapsing.
		/// For example, A, space, space, space, B becomes A, space, B. When line feeds are
		/// preserved, line-break words do not count as whitespace, so a space after them survives.
		/// </summary>
		private void applyWhiteSpaceCollapse(GenericList words, bool preserveLineFeeds)
		{
			bool lastWordWasWhiteSpace = false;
			int i = 0;
			while (i < words.Count)
			{
				FOWord w = (FOWord)words[i];
				bool isWhiteSpace = w.isWhiteSpace();
				if (preserveLineFeeds)
				{
					if (w is FOWordLineBreak)
					{
						isWhiteSpace = false;
					}
				}
				// lastWordWasWhiteSpace is set from the current word even when that word is
				// removed. A run of spaces therefore keeps being compared against whitespace.
				if (lastWordWasWhiteSpace && isWhiteSpace)
				{
					bool collapseWS = w.getWhitespaceCollapse();
					if (collapseWS)
					{
						words.RemoveAt(i);
					}
					else
					{
						i++;
					}
				}
				else
				{
					i++;
				}
				lastWordWasWhiteSpace = isWhiteSpace;
			}
		}

		/// <summary>
		/// Applies each whitespace word's white-space-treatment. prevWord is the last word kept, so
		/// a removal leaves it unchanged. With ignore-if-after-linefeed, break, space, space, X
		/// therefore becomes break, X.
		/// </summary>
		private void applyWhiteSpaceTreatment(GenericList words, bool preserveLineFeeds)
		{
			FOWord prevWord = null;
			int i = 0;
			while (i < words.Count)
			{
				FOWord w = (FOWord)words[i];
				bool isWhiteSpace = w.isWhiteSpace();
				if (preserveLineFeeds)
				{
					if (w is FOWordLineBreak)
					{
						isWhiteSpace = false;
					}
				}
				if (isWhiteSpace)
				{
					string whiteSpaceTreatment = w.get(WhiteSpaceTreatmentProperty).getString(w);
					if ("preserve".Equals(whiteSpaceTreatment))
					{
						prevWord = w;
						i++;
					}
					else if ("ignore-if-before-linefeed".Equals(whiteSpaceTreatment))
					{
						// Only the immediate next word is checked. For example, X, space, space,
						// break keeps the first space, drops the second, and becomes X, space,
						// break.
						if ((i + 1) < words.Count && ((FOWord)words[i + 1]).isLineBreak())
						{
							words.RemoveAt(i);
						}
						else
						{
							prevWord = w;
							i++;
						}
					}
					else if ("ignore-if-after-linefeed".Equals(whiteSpaceTreatment))
					{
						// Since prevWord is set whenever i advances, it is non-null whenever i is
						// greater than 0.
						if (i > 0 && prevWord.isLineBreak())
						{
							words.RemoveAt(i);
						}
						else
						{
							prevWord = w;
							i++;
						}
					}
					else if ("ignore-if-surrounding-linefeed".Equals(whiteSpaceTreatment))
					{
						if (i > 0 && prevWord.isLineBreak())
						{
							words.RemoveAt(i);
						}
						else if (((i + 1) < words.Count) && ((FOWord)words[i + 1]).isLineBreak())
						{
							words.RemoveAt(i);
						}
						else
						{
							prevWord = w;
							i++;
						}
					}
					else
					{
						Logger.getLogger().warning("No implementation for " + WhiteSpaceTreatmentProperty + " value '" + whiteSpaceTreatment + "'");
						prevWord = w;
						i++;
					}
				}
				else
				{
					prevWord = w;
					i++;
				}
			}
		}

		/// <summary>
		/// Creates a line carrying the line set's attributes, direction, z-order and orientation,
		/// plus the given text indent.
		/// </summary>
		private FOLine makeNewFirstLine(RenderingContext rc, LineSet lineset, int applicableTextIndent)
		{
			FOLine pendingLine;
			pendingLine = new FOLine(rc);
			pendingLine.appendAttributes(lineset);
			pendingLine.traits_rtl = lineset.traits_rtl;
			pendingLine.area_zOrder = lineset.area_zOrder;
			pendingLine.traits_orientation = lineset.traits_orientation;
			pendingLine.setTextIndent(applicableTextIndent);
			return pendingLine;
		}

		/// <summary>
		/// Attributes, direction and z-order come from attributeSource, but orientation always
		/// comes from container.
		/// </summary>
		private FOLine makeNewLine(RenderingContext rc, LineSet container, LineSet attributeSource)
		{
			FOLine pendingLine = new FOLine(rc);
			pendingLine.appendAttributes(attributeSource);
			pendingLine.traits_rtl = attributeSource.traits_rtl;
			pendingLine.area_zOrder = attributeSource.area_zOrder;			
			pendingLine.traits_orientation = container.traits_orientation;
			return pendingLine;
		}

		/// <summary>
		/// Graphics compute their traits from the container's orientation, and dynamic content is
		/// refreshed before the width is measured.
		/// </summary>
		private void updateAndCalculateWidth(RenderingContext rc, LineSet container, FOWord word)
		{
			if (word is FOWordGraphic)
			{
				word.calcTraits(container.traits_orientation);
			}
			if (word.getHasDynamicContent())
			{
				word.updateDynamicContent(rc);
			}
			word.calculateWidth(rc, null);
		}

		/// <summary>
		/// The available width is the width minus the line's text indent. A shrinkable word at
		/// least that wide is reduced to exactly that width.
		/// </summary>
		private void shrinkToFit(int inlineProgressionDimension, FOLine pendingLine, FOWord word)
		{
			if ((word.area_inlineProgressionDimension >= (inlineProgressionDimension - pendingLine.getTextIndent())) && word is IShrinkableWidth)
			{
				IShrinkableWidth i = word as IShrinkableWidth;
				i.reduceWidthTo(inlineProgressionDimension - pendingLine.getTextIndent(), true);
			}
		}

		/// <summary>
		/// Commits the pending line to the container and returns a fresh line that takes its
		/// attributes from the container.
		/// </summary>
		private FOLine doLineBreak(RenderingContext rc, LineSet container, FOLine pendingLine)
		{
			container.addFormattedLine(pendingLine);
			pendingLine = makeNewLine(rc, container, container);
			return pendingLine;
		}

		/// <summary>
		/// Applies only when the proposed width overflows a non-empty line and wrapping is allowed.
		/// A leader shrinks into the remaining gap if its minimum length fits. For example, with
		/// width 1000, widthSoFar 700 and a minimum of 200, the leader is reduced to 300 and the
		/// proposed width becomes 1000.
		/// </summary>
		private int shrinkIfLeader(int inlineProgressionDimension, int widthSoFar, int proposedWidth, bool noWrap, FOLine pendingLine, FOWord word)
		{
			if (proposedWidth > (inlineProgressionDimension - pendingLine.getTextIndent()) && !pendingLine.hasNoWords() && !noWrap)
			{
				if (word is FOWordLeader)
				{
					int gaps = inlineProgressionDimension - pendingLine.getTextIndent() - widthSoFar;
					Property minimumPropOfLeader = word.get(MinimumLengthProperty);
					if (minimumPropOfLeader is ACompoundProperty)
					{
						minimumPropOfLeader = minimumPropOfLeader.get(MinimumComponent);
					}
					int minMinLength = 0;
					if (!minimumPropOfLeader.isAuto())
					{
						minMinLength = minimumPropOfLeader.getMps((ObjectWithAttributes)pendingLine, 0);
					}
					if (minMinLength <= gaps)
					{
						IShrinkableWidth i = word as IShrinkableWidth;
						i.reduceWidthTo(gaps, true);
					}
					proposedWidth = widthSoFar + word.area_inlineProgressionDimension;
				}
			}
			return proposedWidth;
		}

		/// <summary>
		/// A single-letter trailing period that overflows may be absorbed by narrowing every space
		/// on the line equally.
		/// </summary>
		private int shrinkIfTrailingPeriod(int inlineProgressionDimension, int widthSoFar, int proposedWidth, bool noWrap, FOLine pendingLine, FOWord word)
		{
			if (proposedWidth > (inlineProgressionDimension - pendingLine.getTextIndent()) && !pendingLine.hasNoWords() && !word.isWhiteSpace() && word.getLetterCount() == 1 && !noWrap)
			{
				if (word.isPeriod())
				{
					// For example, with an overflow of 30 and three spaces, each space shrinks by
					// 10. If a space is 250 wide, the ratio is 0.04, which is below 0.45, so the
					// shrink is applied and the proposed width drops by 30. Larger ratios leave
					// everything unchanged.
					int intoShrink = proposedWidth - (inlineProgressionDimension - pendingLine.getTextIndent());
					int intoMany = pendingLine.getCountOfWhiteSpaceWords();
					if (intoMany > 0)
					{
						int eachDividend = intoShrink / intoMany;
						ILogicalFont f = word.getFont();
						if (f != null)
						{
							int spaceWidth = f.getWidthOf(' ', word.getCachedFontSize());
							if (spaceWidth > 0)
							{
								float multaple = (float)(eachDividend / (float)(spaceWidth));
								if (multaple < 0.45)
								{
									pendingLine.reduceWidthOfEachSpaceWordBy(eachDividend);
									proposedWidth -= intoShrink;
								}
							}
						}
					}
				}
			}
			return proposedWidth;
		}

		/// <summary>
		/// A text word following another word recomputes its width with that last word passed as
		/// context before it is appended.
		/// </summary>
		private void addWordWhichFits(RenderingContext rc, FOLine pendingLine, FOWord word)
		{
			if (!word.isAWordWhichIsNotText() && !pendingLine.hasNoWords())
			{
				FOWord lastWord = pendingLine.getLastWord();
				word.calculateWidth(rc, lastWord);
			}
			pendingLine.push_back(word);
		}

		/// <summary>
		/// Removes characters from the end of the word until it fits the gap, or until it is empty.
		/// The word is added only if it is then strictly narrower than the gap. Later words are
		/// discarded up to, but not including, the next line-break word.
		/// </summary>
		private void addWordNoWrap(GenericList words, int inlineProgressionDimension, int widthSoFar, FOLine pendingLine, FOWord word)
		{
			int gaps = inlineProgressionDimension - pendingLine.getTextIndent() - widthSoFar;
			while (word.area_inlineProgressionDimension > gaps && word.getLetterCount() > 0)
			{
				word.deleteLastchar();
				word.recalculateWidth();
			}
			if (word.area_inlineProgressionDimension < gaps)
			{
				pendingLine.push_back(word);
			}
			while (words.Count > 0)
			{
				FOWord sw = (FOWord)words.first();
				if (sw.isLineBreak())
				{
					return;
				}
				words.RemoveFirst();
			}
		}

		/// <summary>
		/// Normally the word goes back to the front of words and the line is closed. If the word
		/// starts with a Chinese character, it is split at the remaining width. When both parts are
		/// non-empty, they are queued, word first, and the same line is returned still open.
		/// </summary>
		private FOLine addWithSplitting_NotEmptyLine(RenderingContext rc, LineSet container, GenericList words, int inlineProgressionDimension, int widthSoFar, FOLine pendingLine, FOWord word)
		{
			bool owPlaced = false;
			bool firstCharOfWordIsChineseHackRuleApplies = false;
			BidiTypeResolver bidiTypeResolver = rc.getBidiTypeResolver();
			char[] chars = word.getCharactersInArray();
			if (chars != null && chars.Length > 0)
			{
				char firstChar = chars[0];
				if (bidiTypeResolver.isChinese(firstChar))
				{
					firstCharOfWordIsChineseHackRuleApplies = true;
				}
			}
			if (!firstCharOfWordIsChineseHackRuleApplies)
			{
				words.Insert(0, word);
			}
			else
			{
				FOWord overflow = word.shrinkAndReturnOverflow(rc, (inlineProgressionDimension - pendingLine.getTextIndent()) - widthSoFar, true);
				if (overflow.getLetterCount() > 0 && word.getLetterCount() > 0)
				{
					owPlaced = true;
					words.Insert(0, overflow);
					words.Insert(0, word);
				}
				else if (overflow.getLetterCount() > 0)
				{
					words.Insert(0, overflow);
				}
				else
				{
					words.Insert(0, word);
				}
			}
			// When the line is closed, trailing keep-with-next words move back into words so they
			// start the next line with the word that overflowed.
			if (!owPlaced)
			{
				handleKeepWithNextWhenMovingWordToNextLine(words, pendingLine, word);
				container.addFormattedLine(pendingLine);
				pendingLine = makeNewLine(rc, container, container);
			}
			return pendingLine;
		}

		/// <summary>
		/// Handles a word that will not fit on a line that has no words yet.
		/// </summary>
		private FOLine addWithSplitting_EmptyLine(RenderingContext rc, LineSet container, GenericList words, int inlineProgressionDimension, int widthSoFar, FOLine pendingLine, FOWord word, FOWord firstWord)
		{
			bool owPlaced = false;
			int gaps = inlineProgressionDimension - pendingLine.getTextIndent() - widthSoFar;
			// If nothing of the word fits, text words log a warning naming the first word and its
			// block location, and the line is returned unchanged.
			if (!(word.willAnyContentFitIn(gaps)))
			{
				if (!word.isAWordWhichIsNotText())
				{
					StringBuilder sb = new StringBuilder("Column width is too small for any text, first word in column is ");
					sb.Append(firstWord.ToString());
					if (word.getParentBlock() != null)
					{
						sb.Append(", block is from ").Append(word.getParentBlock().getXMLLocation());
					}
					Logger.getLogger().warning(sb.ToString());
				}
				if (owPlaced)
				{
					pendingLine.push_front(word);
				}
				else
				{
					return pendingLine;
				}
			}
			else
			{
				// Otherwise the word is cut to the gap and the overflow is queued right behind it,
				// so the fitting part is placed next.
				FOWord overflow = word.shrinkAndReturnOverflow(rc, gaps, true);
				words.Insert(0, overflow);
				words.Insert(0, word);
				return pendingLine;
			}
			if (!owPlaced)
			{
				handleKeepWithNextWhenMovingWordToNextLine(words, pendingLine, word);
				container.addFormattedLine(pendingLine);
				pendingLine = makeNewLine(rc, container, container);
			}
			return pendingLine;
		}

		/// <summary>
		/// Counts trailing words that must travel with the word being moved and pushes them back
		/// onto words. For example, with a line x, y(keep-with-next), z(keep-with-next), the walk
		/// counts z and y, stops at x, and moves y and z back.
		/// </summary>
		private void handleKeepWithNextWhenMovingWordToNextLine(GenericList words, FOLine pendingLine, FOWord word)
		{
			int change = 0;
			GenericList l = pendingLine.getWords();
			if ((l != null) && (l.size() > 0))
			{
				int size = l.size();
				bool flush = word.keepWithPreviousOnLine();
				// A keep-with-next word counts one, or two when it also keeps with the previous
				// word. If the incoming word keeps with previous and nothing has been counted yet,
				// the last word counts too. Any other word ends the walk.
				for (int idx = size - 1 - change; idx >= 0; idx--)
				{
					FOWord w = (FOWord)l.getAt(idx);
					if (w.keepWithNextWithinLine())
					{
						change++;
						if (w.keepWithPreviousOnLine())
						{
							change++;
						}
					}
					else if (change == 0 && flush)
					{
						change++;
						if (w.keepWithPreviousOnLine())
						{
							change++;
						}
					}
					else
					{
						break;
					}
				}
				// If every word on the line would have to move, none is moved and the case is only
				// logged.
				if (change >= size)
				{
					Logger.getLogger().info("all words on a line have keep-with-next/keep-with-previous");
				}
				else if (change == 0)
				{
					return;
				}
				else
				{
					// Repeatedly taking the last word and pushing it to the front keeps the moved
					// words in their original order.
					for (int i = 0; i < change; i++)
					{
						words.push_front(l.RemoveLast());
					}
				}
			}
		}

		/// <summary>
		/// Values other than capitalize, uppercase and lowercase, including none, leave the word
		/// unchanged.
		/// </summary>
		private void applyTextTransform(RenderingContext rc, GenericList words)
		{
			foreach (FOWord word in words)
			{
				string tt = word.get(TextTransformProperty).getString(word);
				if (!("none".Equals(tt)))
				{
					if ("capitalize".Equals(tt))
					{
						word.transform(eTextTransform.capitalize);
					}
					else if ("uppercase".Equals(tt))
					{
						word.transform(eTextTransform.uppercase);
					}
					if ("lowercase".Equals(tt))
					{
						word.transform(eTextTransform.lowercase);
					}
				}
			}
		}

		//------------BIDI STUFFS-----------------

		// Apply BIDI algorithm
		public void applyBIDI(RenderingContext rc, int mps, GenericList words, LogicalPage currentPage, LineSet container, GenericList containerFormattedLines)
		{
			// Each line-break word ends the pending paragraph, which is laid out, and the break
			// word itself is dropped. A line break with no pending words becomes a line of its
			// own. For example, A, break, break, B gives A's lines, a line holding the second
			// break, then B's lines.
			if (words == null || words.empty())
			{
				return;
			}
			bool noWrap = getNoWrap(rc, container);
			int textIndent = container.get(TextIndentProperty).getMps((ObjectWithAttributes)container);
			LogicalPage page = rc.getCurrentPage();
			InlineSpaceResolver isr = rc.getInlineSpaceResolver();
			// These types are computed again inside bidiWholeParagraph. This pre-pass only sets
			// them on the letters beforehand.
			foreach (FOWord word in words)
			{
				assignBidiTypesToLetters(rc, word);
			}
			GenericList paragraphs = new GenericList();
			foreach (FOWord word in words)
			{
				if (word is FOWordLineBreak)
				{
					if (paragraphs.empty())
					{
						FOLine l = new FOLine(rc);
						l.push_back(word);
						container.addFormattedLine(l);
					}
					else
					{
						bidiWholeParagraph(rc, currentPage, mps, container, paragraphs);
						paragraphs.Clear();
					}
				}
				else
				{
					paragraphs.push_back(word);
				}
			}
			if (!paragraphs.empty())
			{
				bidiWholeParagraph(rc, currentPage, mps, container, paragraphs);
			}
			// Traits are computed only after every paragraph has been added and trailing spaces
			// have been removed.
			foreach (FOLine line in containerFormattedLines)
			{
				line.deleteTrailingSpaces();
			}
			foreach (FOLine line in containerFormattedLines)
			{
				//I need to calculate traits of each line after all conent of lineset is layout out
				line.calculateTraitsRecursively(rc, container.traits_orientation);
			}
		}

		/// <summary>
		/// Resolves the bidi type of every letter of every word on the line.
		/// </summary>
		private void assignBidiTypesToLetters(RenderingContext rc, FOLine line)
		{
			GenericList words = line.getWords();
			if (words == null || words.empty())
			{
				return;
			}
			foreach (FOWord word in words)
			{
				assignBidiTypesToLetters(rc, word);
			}
		}

		/// <summary>
		/// Stores the resolver's type for each letter code. Words without a letter list are
		/// skipped.
		/// </summary>
		private void assignBidiTypesToLetters(RenderingContext rc, FOWord word)
		{
			BidiTypeResolver bitr = rc.getBidiTypeResolver();
			GenericList letters = word.getLetters();
			if (letters != null)
			{
				foreach (Letter letter in letters)
				{
					letter.biditype = bitr.getType(letter.code);
				}
			}
		}

		/// <summary>
		/// Only words containing at least one AL-typed letter are shaped. The line's width is
		/// recalculated afterwards because shaping replaces letters.
		/// </summary>
		private void shapeOneLine(RenderingContext rc, FOLine line)
		{
			if (line == null)
			{
				return;
			}
			GenericList words = line.getWords();
			if (words == null || words.empty())
			{
				return;
			}
			BidiTypeResolver bitr = rc.getBidiTypeResolver();
			foreach (FOWord word in words)
			{
				GenericList letters = word.getLetters();
				if (letters != null)
				{
					bool shape = false;
					foreach (Letter letter in letters)
					{
						if (letter.biditype == BidiType.AL)
						{
							shape = true;
							break;
						}
					}
					if (shape)
					{
						shapeOneWord(rc, word);
					}
				}
			}
			line.recalculateWidth();
		}

		/// <summary>
		/// Shaping happens only for composite fonts. For other fonts the word is left unchanged,
		/// and a missing font only logs a warning. Any exception is logged and the word keeps
		/// whatever state it reached.
		/// </summary>
		private void shapeOneWord(RenderingContext rc, FOWord word)
		{
			if (word == null)
			{
				return;
			}
			ILogicalFont f = word.getFont();
			if (f == null)
			{
				torbera.logging.Logger.getLogger().warning("no font found shaping word");
			}
			GenericList lettersInWord = word.getLetters();
			try
			{
				if (f != null)
				{
					if (f is LogicalCompositeFont)
					{
						string fName = f.getWindowsName();
						GenericList resultGlyphs = new GenericList();
						try
						{
							{
								ShapingWrapper sw = rc.getShapingWrapper();
								char[] resultch = new char[lettersInWord.size()];
								Letter[] tmpletters = new Letter[lettersInWord.size()];
								int index = 0;
								foreach (Letter letter in lettersInWord)
								{
									resultch[index] = letter.code;
									tmpletters[index] = letter;
									index++;
								}
								// The letter codes are passed to the shaper in reversed order. For
								// example, letters a, b, c are sent as c, b, a.
								StringBuilder sb = new StringBuilder(new string(resultch, 0, resultch.Length));
								StringBuilder reverselFlowString = new StringBuilder();
								{
									for (int i = sb.Length - 1; i >= 0; i--)
									{
										reverselFlowString.Append(sb[i]);
									}
									// The shaper receives the stored base embedding level and the
									// font's Windows name, and fills resultGlyphs with glyph
									// indices.
									sw.Shape(_embeddingLevel, fName, reverselFlowString, resultGlyphs);
									GenericList letterslineArea = new GenericList();
									LogicalCompositeFont lf = (LogicalCompositeFont)f;
									GenericList newChars = new GenericList();
									index = 0;
									word.clearchars();
									// The word's letters are replaced with one new letter per
									// returned glyph. Each takes its code from the composite
									// font's glyph mapping.
									foreach (object o in resultGlyphs)
									{
										int glyphIndex = Convert.ToInt32(o);
										Letter lett = new Letter();
										lett.font = word.getFont();
										lett.code = (char)lf.getGlyphForIndex(glyphIndex);
										lett.alignment = 0;
										lett.originalWord = word;
										word.push_back(lett);
										index++;
									}
									// The new letters need fresh bidi types and widths because
									// their codes have changed.
									assignBidiTypesToLetters(rc, word);
									word.calculateWidth(rc, null);
									word.recalculateWidth();
								}
							}
						}
						catch (Exception e)
						{
							Logger.getLogger().warning(e);
						}
					}
				}
			}
			catch (Exception e)
			{
				Logger.getLogger().warning("exception in shaping " + e.Message, e);
			}
		}

		/// <summary>
		/// Linear search. A null array contains nothing.
		/// </summary>
		private bool arrayContains(int[] array, int value)
		{
			if (array == null)
			{
				return false;
			}
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i] == value)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Flattens the paragraph into letters, chooses break positions by accumulating widths
		/// against mps, reorders each resulting line with the bidi algorithm, and rebuilds words
		/// from the reordered letters.
		/// </summary>
		private void bidiWholeParagraph(RenderingContext rc, LogicalPage currentPage, int mps, LineSet container, GenericList words)
		{
			if (words == null || words.empty())
			{
				return;
			}
			GenericList _list = new GenericList();
			GenericList _letters = new GenericList();
			BidiTypeResolver bitr = rc.getBidiTypeResolver();
			foreach (FOWord word in words)
			{
				word.calculateWidth(rc, null);
				// A graphic is represented by one placeholder letter of type ON, so it takes part
				// in the ordering as a neutral.
				if (word is FOWordGraphic)
				{
					Letter letter = new Letter();
					letter.originalWord = word;
					letter.biditype = BidiType.ON;
					letter.fontsize = word.getCachedFontSize();
					_list.push_back(letter.biditype);
					_letters.push_back(letter);
				}
				else
				{
					GenericList letters = word.getLetters();
					if (letters != null)
					{
						float fs = word.getCachedFontSize();
						foreach (Letter letter in letters)
						{
							letter.biditype = bitr.getType(letter.code);
							letter.originalWord = word;
							letter.fontsize = fs;
							_list.push_back(letter.biditype);
							_letters.push_back(letter);
						}
					}
				}
			}
			BidiType[] theTypes = (BidiType[])_list.ToArray(typeof(BidiType));
			Letter[] theLetters = (Letter[])_letters.ToArray(typeof(Letter));
			if (theTypes.Length == 0)
			{
				return;
			}
			InlineSpaceResolver isr = rc.getInlineSpaceResolver();
			// The algorithm runs with a fixed paragraph embedding level of 1, independent of
			// _embeddingLevel.
			BidiReferenceAlgorithm ba = new BidiReferenceAlgorithm(theTypes, 1);
			ba.runAlgorithm();
			int x = 0;
			int whiteIndex = 0;
			FOWord prev = null;
			GenericList breaks = new GenericList();
			bool forceBreak = false;
			// x is the width of the current line so far, whiteIndex is the latest whitespace
			// letter, and breaks holds the indices where new lines start.
			for (int i = 0; i < theLetters.Length; i++)
			{
				int widthOfChar = x + theLetters[i].getWidth();
				bool applySpaceBreakRules = false;
				// Inter-word space is resolved at the first letter, after a forced break, and
				// after a space. The resolved start space of the letter's word is then added to
				// its width.
				if (i == 0)
				{
					applySpaceBreakRules = true;
				}
				else if (forceBreak)
				{
					applySpaceBreakRules = true;
				}
				else if (theLetters[i - 1].code == ' ')
				{
					applySpaceBreakRules = true;
				}
				forceBreak = false;		
				if (applySpaceBreakRules)
				{
					FOWord b = theLetters[i].originalWord;
					int cellMarignR = b.textarea_raw_margin_right;
					int cellMarignL = 0;
					if (prev != null)
					{
						cellMarignL = prev.textarea_raw_margin_left;
					}
					if (cellMarignR != 0 || (prev != null && cellMarignL != 0))
					{
						// The space is resolved only when the word has a right margin or the
						// previous word has a left margin. The resolver is told whether this is
						// the start of a line.
						SpaceSpecifier s = isr.resolve(prev, b, x == 0);
						b.textarea_resolvedSpaceStart = s.getRange().getOptimum();
					}
					widthOfChar = widthOfChar + b.textarea_resolvedSpaceStart;
				}
				// Worked example: with mps 100 and letters a, b, space, c, d each 30 wide, the sum
				// reaches 90 at the space (whiteIndex 2). c would make 120, so the break is placed
				// at 2, i rewinds, and the rest is measured again from 0. The result is breaks [2,
				// 5].
				if (widthOfChar <= mps )
				{
					x = widthOfChar;
				}
				else
				{
					//work out the max whiteIndex
					int maxWhiteIndex = 0;
					if (breaks.size() > 0)
					{
						maxWhiteIndex = IntHelper.intFromObject(breaks.last());
					}
					// If there has been no whitespace since the last break, the line is cut
					// without waiting for a space and the next letter re-resolves its spacing. If
					// this happens at the very first letter, the paragraph is abandoned.
					if (whiteIndex == maxWhiteIndex)
					{
						if (i > 0)
						{
							breaks.push_back(i - 1);
							forceBreak = true;
						}
						else
						{
							Logger.getLogger().severe("No space for any letters");
							return;
						}
					}
					else
					{
						// Setting i to whiteIndex - 1 makes the loop measure the next line again
						// starting from the whitespace letter.
						breaks.push_back(whiteIndex);
						i = whiteIndex - 1;
					}
					x = 0;
				}
				// Index 0 is never recorded as whiteIndex, so it cannot become a break position.
				if (i > 0 && theLetters[i].isWhiteSpace())
				{
					whiteIndex = i;
				}
			}

			// The final entry closes the last line. getReordering treats each entry as the end of
			// a line.
			breaks.push_back(theLetters.Length);
			int[] iBreaks = (int[])breaks.ToArray(typeof(int));
			int[] indexMap = ba.getReordering(iBreaks);
			{
				GenericList resultbreaks = new GenericList();
				FOWord testWordToAppend = null;
				FOLine line = new FOLine(rc);
				BidiType[] resultTypes = ba.getResultTypes();
				for (int i = 0; i < indexMap.Length; i++)
				{
					// Visual positions that appear in iBreaks start a new line, and the word being
					// built is discarded so letters never merge across lines.
					if (arrayContains(iBreaks, (i)))
					{
						resultbreaks.push_back(line);
						line = new FOLine(rc);
						testWordToAppend = null;
					}
					Letter letter = theLetters[indexMap[i]];
					// Control codes are dropped from the output. The other letters are mirrored
					// according to their resolved type.
					if (!BidiControlCodes.isControlCode(letter.code))
					{
						letter.code = ba.mirror(resultTypes, indexMap[i], letter.code);
						FOWord b = letter.originalWord;
						// Graphics are cloned as standalone words.
						if (b is FOWordGraphic)
						{
							testWordToAppend = (FOWord)b.Clone();
							line.push_back(testWordToAppend);
							testWordToAppend = null;
						}
						else
						{
							if (testWordToAppend == null)
							{
								// Each space or no-break space becomes its own break word. Other
								// letters join the current word while compatible with its first
								// letter; otherwise they start a new word.
								if (letter.isWhiteSpaceOrNBSP())
								{
									testWordToAppend = new FOWordBreak(rc, letter.fontsize, currentPage);
								}
								else
								{
									testWordToAppend = new FOWord(rc, letter.fontsize, currentPage);
								}
								testWordToAppend.setFont(b.getFont());
								testWordToAppend.appendAttributes(b);
								testWordToAppend.push_back(letter);
								testWordToAppend.setParent(b.getParent());
								testWordToAppend.setAreaFieldsFrom(b);
								line.push_back(testWordToAppend);
								if (letter.isWhiteSpaceOrNBSP())
								{
									testWordToAppend = null;
								}
							}
							else if (letter.isWhiteSpaceOrNBSP())
							{
								testWordToAppend = new FOWordBreak(rc, letter.fontsize, currentPage);
								testWordToAppend.setFont(b.getFont());
								testWordToAppend.appendAttributes(b);
								testWordToAppend.push_back(letter);
								testWordToAppend.setParent(b.getParent());
								testWordToAppend.setAreaFieldsFrom(b);
								line.push_back(testWordToAppend);
								testWordToAppend = null;
							}
							else
							{
								Letter letterOfTestWordToAppend = (Letter)testWordToAppend.getLetters().first();
								if (letterOfTestWordToAppend.compatibleWith(letter))
								{
									//line add does not update the line.widthOfWords, I call the calculateWidth explicitly at the end
									testWordToAppend.push_back(letter);
								}
								else
								{
									testWordToAppend = new FOWord(rc, letter.fontsize, currentPage);
									testWordToAppend.setFont(b.getFont());
									testWordToAppend.appendAttributes(b);
									testWordToAppend.push_back(letter);
									testWordToAppend.setAreaFieldsFrom(b);
									testWordToAppend.setParent(b.getParent());
									line.push_back(testWordToAppend);
								}
							}
						}
					}
				}

				// The last line being built is always added, even when it is empty.
				resultbreaks.push_back(line);
				line = new FOLine(rc);
				// Each line is added to the container, its word widths are recomputed, and then it
				// is shaped, which may change those widths again.
				foreach (FOLine fo in resultbreaks)
				{
					container.addFormattedLine(fo);
					foreach (FOWord word in fo.getWords())
					{
						word.calculateWidth(rc, null);
					}
					this.shapeOneLine(rc, fo);
				}
			}
		}
	}

}
