using System;
using System.Text;
using xslfo;
using xslfo.constants;
using xslfo.formattingobjects;
using xslfo.interfaces;
using xslfo.layout;
using xslfo.logical;
using xslfo.properties;
using xslfo.properties.generated;
using xslfo.renderer;
using xslfo.utils;
using xslfo.utils.helpers;
using xslfo.utils.spaceresolvers;
using xslfo.collections;
using torbera.constants;
using torbera.logging;
using torbera.interfaces;
namespace xslfo.text
{
	/**
	* Formats text for Left to Right alignment.
	*/
	internal class TextFormatterLTR :ITextFormatter
	{
		public void  setBaseEmbeddingLevel(eBaseEmbeddingLevel level)
		{
			// In LTR, base embedding is not needed.
			return ;
		}
		/**
		* Formats text according LTR.
		* @param rc the rendering context
		* @param inlineProgressionDimension the maximum width of a line
		* @param container the LineSet which will hold the formatted text
		*/
		public void  formatToInlineProgressionDimension(RenderingContext rc, int inlineProgressionDimension, LineSet container)
		{
			GenericList words = rc.getWordList();
			GenericList containerFormattedLines = container.getFormattedLines();
			// Words are built, text-transformed, placed on lines and then aligned, in that order;
			// alignment needs the final lines, and placement needs the transformed widths.
			createWordObjects(rc, inlineProgressionDimension, container, words);
			if (inlineProgressionDimension < 0)
			{
				inlineProgressionDimension = 50000;
			}
			applyTextTransform(rc, words);
			assignWordsToLines(rc, inlineProgressionDimension, container, containerFormattedLines, words);
			applyAlignment(rc, inlineProgressionDimension, containerFormattedLines);
		}


		/**
		* @param rc the rendering context
		* @param inlineProgressionDimension for example if the enclosing block has to be 5000 millipoints wide
		* @param container the lineset to build the words from
		* @param words a buffer which will receive the list of words
		*/
		private void  createWordObjects(RenderingContext rc, int inlineProgressionDimension, LineSet container, GenericList words)
		{
			words.Clear();
			bool formatted = false;	// True if a copy has been made and all the lines need to remain but our lineset width has changed
			// When all lines are already formatted and the first one was laid out at the lineset's
			// current width, nothing needs redoing and the word list is left empty. If the width
			// differs, the existing lines are reflowed instead.
			if (container.hasUnformattedLines() == false && container.getFormattedLineCount() > 0)
			{
				FOLine l = (FOLine) container.getFormattedLines().first();
				if (l.area_inlineProgressionDimension == container.area_inlineProgressionDimension)
				{
					return ;
				}
				else
				{
					formatted = true;
				}
			}

			bool preserveLineFeeds = false;

			// Do whiteSpaceHandling on this block
			string whiteSpaceHandling = container.get(eProperty.LINEFEED_TREATMENT).getString(container);
			if ("preserve".Equals(whiteSpaceHandling))
			{
				preserveLineFeeds = true;
			}


			//
			// Rebuilding our lineset after a <br> or after a width change is tricky.
			// The first case (after a <br>) we need to use the existing lines as the source
			// The second case ( width change ) we need to use the original source line.
			// When the width has changed, we need to get back to the original markup as our source
			// - calling copy lines to formatted will do that for us.
			//
			if (formatted)
			{
				// Get the words from the lines that have already been formatted
				getListOfWordsAlreadyFormatted(rc, container, true, words);
			}
			else
			{
				// A lineset that has been formatted and has no unformatted lines left is
				// continuing after a break, so its formatted lines become the word source.
				bool usingUnformattedLines = false;
				if (container.hasBeenFormatted() && 0 == container.getUnformattedLineCount())
				{
					usingUnformattedLines = true;
				}


				if (usingUnformattedLines && container.hasBeenFormatted())
				{
					// Joining up existing formatted lines when continuing after break
					getListOfWordsAlreadyFormatted(rc, container, words);
				}
				else
				{
					// We can add the words after a copy
					container.copyUnformattedLinesToFormatted();

					// Modifies container.getFormattedLines().
					trimSpace(rc, container.getFormattedLines(), preserveLineFeeds);

					// Here we add the words
					getListOfWordsFromInlines(rc, container, words);

					// Marking the lineset as formatted makes a later call take one of the reflow
					// paths instead of copying the source lines again.
					container.markAsFormatted();
				}
			}
			// Words taken from earlier lines may still point at those lines, so every word is
			// reparented to this lineset.
			foreach (FOWord w in words)
			{
				w.setParent(container);
			}


			//
			// Final clean up of the words before we start actually placing them into their lines
			//

			//      Delete trailing whitespace and line breaks.
			if (false == preserveLineFeeds && null != words && words.Count > 0)
			{
				// Trailing word breaks are removed only while they collapse; the first
				// non-collapsing break or any ordinary word ends the trim. Trailing line breaks
				// are always dropped.
				while (words.Count > 0)
				{
					FOWord last = (FOWord) words.last();
					if (last is FOWordBreakBase)
					{
						bool collapse = last.getWhitespaceCollapse();
						if (false == collapse)
						{
							break;
						}
						words.RemoveLast();
					}
					else if (last is FOWordLineBreak)
					{
						words.RemoveLast();
					}
					else
					{
						break;
					}
				}
			}

			{
				// Although we need FOWordBreak to have zOrder = 5 we only need doGraphic() to be called on it.
				foreach (FOWord wor3 in words)
				{
					// Every word is drawn five z-order steps above its lineset, whatever z-order
					// it got from its inline.
					wor3.area_zOrder = container.area_zOrder + 5;
				}


				//
				// ALL words have now been found and collapsed, remove all lines, FOWordGraphic need to
				// be recalculated.
				//
				applyWhiteSpaceCollapse(words, preserveLineFeeds);

				applyWhiteSpaceTreatment(words, preserveLineFeeds);

				// Assign words to the lines
				container.clearFormattedLines();


				// This substitution only changes the local copy of the width. The caller makes the
				// same substitution before the words are assigned to lines.
				if (inlineProgressionDimension < 0)
				{
					Logger.getLogger().warning("Block has negative width");
					inlineProgressionDimension = 50000;
				}
			}
		}

		/// <summary>
		/// Returns true only when wrap-option is no-wrap and overflow either is hidden, or is auto
		/// and the user agent does not show overflow. In every other case the text wraps.
		/// </summary>
		private bool getNoWrap(RenderingContext rc, LineSet lineset)
		{
			bool returnStatus = false;

			if ("no-wrap".Equals(lineset.get(eProperty.WRAP_OPTION).getString(lineset)))
			{
				string overFlow = lineset.get(eProperty.OVERFLOW).getString(lineset);
				if ("auto".Equals(overFlow))
				{
					returnStatus = !rc.getUserAgent().OverflowIsVisible;
				}
				else if ("hidden".Equals(overFlow))
				{
					returnStatus = true;
				}
			}
			return returnStatus;

		}

		/**
		* Assigns words to the formattedLines
		* @param rc the rendering context
		* @param inlineProgressionDimension the maximum width
		* @param container the lineset with the formattedLines
		* @param containerFormattedLines the formattedLines
		* @param words the words to assign
		*/
		private void  assignWordsToLines(RenderingContext rc, int inlineProgressionDimension, LineSet container, GenericList containerFormattedLines, GenericList words)
		{
			bool noWrap = getNoWrap(rc, container);

			int applicableTextIndent = container.get(eProperty.TEXT_INDENT).getMps(container);
			LogicalPage currentPage = rc.getCurrentPage();

			FOWord previousWord = null;

			InlineSpaceResolver resolver = rc.getInlineSpaceResolver();

			//Pending line represents the line which is being formatted.
			FOLine pendingLine = makeNewFirstLine(rc, container, applicableTextIndent);
			FOWord firstWord = null;
			if (words.size() > 0)
			{
				firstWord = (FOWord) words.first();
			}

			// Words are taken from the front of the list, and the helpers below may push split
			// remainders or moved words back onto the front. The loop ends only when the list is
			// empty.
			while (words.Count > 0)
			{
				FOWord word = (FOWord) words.RemoveFirst();
				updateAndCalculateWidth(rc, container, word);

				// A break is dropped when the previous word's end margin is wider than the break
				// itself, so the margin takes the place of the space.
				if (word is FOWordBreakBase && previousWord != null && previousWord.textarea_raw_margin_right > word.area_inlineProgressionDimension)
				{
					// Skip this word because it's whitespace
					// Reference: section 7.15.2
					continue;
				}


				// Shrinking happens before the fit test so that a shrinkable word wider than the
				// line, such as a graphic, is cut to the line width and can still be placed.
				shrinkToFit(inlineProgressionDimension, pendingLine, word);

				// If its a line break
				// OK joint responsibility here between this FOWord
				// and the P/Defn class
				if (word.isLineBreak())
				{
					pendingLine = doLineBreak(rc, container, pendingLine);
				}
				// If it's a space that does not fit at the end of the line, discard it.
				// NOTE This test must come *after* the isLineBreak() test
				else if (pendingLine.hasNoWords() && word.isWhiteSpace() && !word.mustBeRendered() && !word.getWhitespaceTreatmentIsPreserve())
				{
					// Skip this word because it's whitespace at the beginning of the line
					// Reference: section 7.15.1
				}
				else
				{
					pendingLine = addWord(rc, container, words, inlineProgressionDimension, noWrap, resolver, pendingLine, previousWord, word, firstWord);
				}

				previousWord = word;
			}
			// A last line with no words is not added, so empty input gives no formatted lines.
			if (false == pendingLine.hasNoWords())
			{
				container.addFormattedLine(pendingLine);
			}


			// Trailing spaces are deleted from every line before the traits are calculated, so the
			// measured widths leave them out.
			foreach (FOLine line in containerFormattedLines)
			{
				line.deleteTrailingSpaces();
			}


			foreach (FOLine line2 in containerFormattedLines)
			{
				line2.calculateTraitsRecursively(rc, container.traits_orientation);
			}

		}


		private void  applyAlignment(RenderingContext rc, int mps, GenericList lines)
		{
			if (lines != null)
			{
				int last = lines.Count - 1;
				int lineNumber = 0;
				foreach (FOLine line in lines)
				{
					// The first and last lines get their flags because alignment can differ on
					// them. A single line is both first and last.
					line.setFirstLastFlags(0 == lineNumber, last == lineNumber);
					line.align(rc, mps);
					lineNumber++;
				}
			}

		}


		/// <summary>
		/// Only U+0020 splits words; other whitespace characters stay inside words.
		/// </summary>
		private static bool isWordBreak(char c)
		{
			switch (c)
			{

				case ' ':  // u0020 SPACE
					return true;
			}

			return false;
		}

		/**
		* Splits the given inline element into words.
		* @param rc the rendering context
		* @param currentPage the current page number
		* @param words the list to receive the words created from inline
		* @param inline an FOInline instance
		*/
		private void  splitInlineIntoWords(RenderingContext rc, IFontFactory fontFactory, LogicalPage currentPage, GenericList words, FOInline inline)
		{
			if (inline == null)
				return ;
			float inlineFontSize = inline.get(eProperty.FONT_SIZE).getPts(inline);

			ILogicalFont inlineFont = fontFactory.getFont(inline);
			bool isFontUnicode = inlineFont.isUnicode();
			bool insideALink = inline.isInsideABasicLink();

			// Margin support
			//
			// 1) We set each word's original values
			// 2) After all words are calculated:
			//    a) Set start and end spaces as 0 (spaces are only add if the previous or next words calls for them)
			// 3) Before each word is added, then calculate start and end spaces
			int margin_start_raw = 0;
			// Start and end spacing come from the indent if one is set, otherwise from space-start
			// or space-end. Only the space properties carry the retain and precedence values, and
			// a forced precedence is stored as "force".
			bool margin_retain_start = false;
			int margin_end_raw = 0;
			string preced_start = null;
			string preced_end = null;
			bool margin_retain_end = false;
			if (inline.hasProperty(eProperty.START_INDENT))
			{
				margin_start_raw = inline.get(eProperty.START_INDENT).getMps(inline);
			}
			else if (inline.hasProperty(eProperty.SPACE_START))
			{
				Property m = inline.get(eProperty.SPACE_START);
				margin_start_raw = m.get(eProperty.OPTIMUM).getMps(inline);
				string retain = m.get(eProperty.MARGIN_INSIDE_RETAIN_SUB).getString(inline);
				if ("retain".Equals(retain))
				{
					margin_retain_start = true;
				}
				SpacePrecedenceProperty p2 = (SpacePrecedenceProperty) m.get(eProperty.MARGIN_SPACE_PRECEDENCE);
				if (!p2.isAuto())
				{
					if (p2.isForced())
						preced_start = "force";
					else
						preced_start = p2.getString(inline);
				}
			}
			if (inline.hasProperty(eProperty.END_INDENT))
			{
				margin_end_raw = inline.get(eProperty.END_INDENT).getMps(inline);

			}
			else if (inline.hasProperty(eProperty.SPACE_END))
			{
				Property m = inline.get(eProperty.SPACE_END);
				margin_end_raw = m.get(eProperty.OPTIMUM).getMps(inline);
				string retain = m.get(eProperty.MARGIN_INSIDE_RETAIN_SUB).getString(inline);
				if ("retain".Equals(retain))
				{
					margin_retain_end = true;
				}
				SpacePrecedenceProperty p2 = (SpacePrecedenceProperty) m.get(eProperty.MARGIN_SPACE_PRECEDENCE);
				if (!p2.isAuto())
				{
					if (p2.isForced())
						preced_end = "force";
					else
						preced_end = p2.getString(inline);
				}
			}

			// The start margin goes only on the first word made from this inline; the flag is
			// cleared once that word exists.
			bool addedFirstWord = true; // True once we have added our first word from this inline

			if (inline is IWordFactory_WordHasNoText)
			{
				// Allows an inline to add words to the list without going through the
				// normal process which assumes that the FOWord has a string.
				IWordFactory_WordHasNoText specific = (IWordFactory_WordHasNoText) inline;
				// If make returns null, no word is added and the method ends without looking at
				// the inline's text.
				FOWord wordSpecific = specific.make(inlineFontSize, rc);
				if (wordSpecific != null)
				{
					wordSpecific.setOrientation(inline.traits_orientation);
					wordSpecific.appendAttributes(inline);
					wordSpecific.appendInheritedAttributes(inline);
					wordSpecific.setFont(inlineFont);
					if (insideALink)
					{
						wordSpecific.setInsideBasicLink(true);
					}
					if (margin_start_raw != 0)
					{
						wordSpecific.textarea_raw_margin_left = margin_start_raw;
						wordSpecific.textarea_retainLeft = margin_retain_start;
						wordSpecific.textarea_precedenceLeft = preced_start;
					}
					if (margin_end_raw != 0)
					{
						wordSpecific.textarea_raw_margin_right = margin_end_raw;
						wordSpecific.textarea_retainRight = margin_retain_end;
						wordSpecific.textarea_precedenceRight = preced_end;
					}
					words.Add(wordSpecific);
					return ;
				}

			}
			else
			{
				FOWord w = null;
				// Usual case here, we have text so we get it and then break it into words.


				// if inlineFont getText() returns null then the inline has some non text properties.
				string piece = inline.getText(rc);
				bool dynamicContent = inline.getHasDynamicContent();
				// Other cases are empty string "" which results in no words.

				if (piece == null)
				{
					// An inline without text still gives a zero-text anchor word when it is a
					// footnote anchor with no content or when it has an id, so the anchor position
					// can still be found.
					bool buildBreakWord = false;
					if (inline is FOInlineFootnoteAnchor)
					{
						FOInlineFootnoteAnchor inline2 = (FOInlineFootnoteAnchor) inline;
						if (false == inline2.hasContent())
						{
							buildBreakWord = true;
						}
					}
					else if (inline.hasProperty(eProperty.ID))
					{
						buildBreakWord = true;
					}
					if (buildBreakWord)
					{
						// Do not put a null into actualWords array or the .size != .length problem happens
						FOWord wordSpecific = null;
						if (inline is FOInlineFootnoteAnchor)
						{
							FOInlineFootnoteAnchor inline2 = (FOInlineFootnoteAnchor) inline;
							FOWordFootnoteAnchor anchor = new FOWordFootnoteAnchor(rc, inlineFontSize, currentPage, inline2.getFootnoteNumber());
							wordSpecific = anchor;
						}
						else
						{
							FOWordIdAnchor anchor = new FOWordIdAnchor(rc, inlineFontSize, currentPage);

							wordSpecific = anchor;
						}

						if (wordSpecific != null)
						{
							wordSpecific.setFont(inlineFont);
							wordSpecific.appendAttributes(inline);
							wordSpecific.area_zOrder = inline.area_zOrder;
							if (inline.isInsideABasicLink())
							{
								wordSpecific.setInsideBasicLink(true);
							}
							if (addedFirstWord)
							{
								if (margin_start_raw != 0)
								{
									wordSpecific.textarea_raw_margin_left = margin_start_raw;
									wordSpecific.textarea_retainLeft = margin_retain_start;
									wordSpecific.textarea_precedenceLeft = preced_start;
								}
								addedFirstWord = false;
							}
							words.Add(wordSpecific);
						}
					}
				}
				else
				{
					for (int i = 0; i < piece.Length; i++)
					{
						char c = piece[i];
						// For non-Unicode fonts, characters above 256 are mapped to ANSI. When the
						// mapped character has zero width, a bullet falls back to 0xB7. A
						// character with no equivalent becomes 0 and is kept after a warning.
						if (false == isFontUnicode && c > 256)
						{
							// ANSI support for go()
							// Only when rendering non unicode fonts
							if (c > 256)
							{
								char unidode = c;
								c = UnicodeToAnsiTranslator.translate(c);
								if (0 == c)
								{
									Logger.getLogger().warning("Cannot find ansi equivalent for unicode character '0x" + System.Convert.ToString((int)(unidode), 16) + "' in font '" + inlineFont.getBaseFont() + "'");
								}
								else
								{
									int w0 = inlineFont.getWidthOf(c, 12f);
									if (0 == w0)
									{
										if (unidode == '\u2022')
										{
											c = (char) 0xB7; // U+2022   octal 267    bullet point
										}
									}
								}

							}
						}
						if (isWordBreak(c))
						{
							if (w != null)
							{
								words.Add(w);
								w = null;
							}
							// Collapse consecutive spaces to an FOWordBreak that contains them
							if (false == words.empty())
							{
								ObjectWithAttributes last = (ObjectWithAttributes) words.last();
								if (last is FOWordBreak)
								{
									FOWordBreak wordBreak = (FOWordBreak) last;
									bool preserve = wordBreak.getWhitespaceTreatmentIsPreserve() && !wordBreak.getWhitespaceCollapse();
									if (preserve)
									{
										wordBreak.space_count++;
										continue;
									}
								}
							}

							FOWordBreak wBreak = new FOWordBreak(rc, inlineFontSize, currentPage);
							wBreak.setFont(inlineFont);
							wBreak.appendAttributes(inline);
							wBreak.area_zOrder = inline.area_zOrder;
							if (inline.isInsideABasicLink())
							{
								wBreak.setInsideBasicLink(true);
							}
							wBreak.push_back(c);
							if (addedFirstWord)
							{
								if (margin_start_raw != 0)
								{
									wBreak.textarea_raw_margin_left = margin_start_raw;
									wBreak.textarea_retainLeft = margin_retain_start;
									wBreak.textarea_precedenceLeft = preced_start;
								}
								addedFirstWord = false;
							}

							words.Add(wBreak);
						}
						else
						{
							// If we don't have an open word, initialize one
							if (w == null)
							{
								// Allows an inline to create subtypes of word such as FOWordBookmark if it implements the interface
								if (inline is IWordFactory_WordHasText)
								{
									IWordFactory_WordHasText specific = (IWordFactory_WordHasText) inline;
									w = specific.make(inlineFontSize, rc);
								}
								else
								{
									w = new FOWord(rc, inlineFontSize, currentPage);

								}
								if (inline.isInsideABasicLink())
								{
									w.setInsideBasicLink(true);
								}
								w.setFont(inlineFont);
								w.appendAttributes(inline);
								w.setHasDynamicContent(dynamicContent);
								if (addedFirstWord)
								{
									// Here the start margin is set only when it is positive,
									// whereas breaks and anchors take any non-zero value.
									if (margin_start_raw > 0)
									{
										w.textarea_raw_margin_left = margin_start_raw;
										w.textarea_retainLeft = margin_retain_start;
										w.textarea_precedenceLeft = preced_start;
									}
									addedFirstWord = false;
								}
							}
							w.push_back(c);
						}
					}
				}

				// If we have an open word, close it and add it to our list.
				if (w != null)
				{
					if (inline.isInsideABasicLink())
					{
						w.setInsideBasicLink(true);
					}
					words.Add(w);
				}
				// The end margin goes on whatever word is last in the whole list. This can be a
				// word from an earlier inline when this inline added none.
				if (margin_end_raw != 0)
				{
					if (words != null && words.size() > 0)
					{
						FOWord wLast = (FOWord) words.last();
						wLast.textarea_raw_margin_right = margin_end_raw;
						wLast.textarea_precedenceRight = preced_end;
						wLast.textarea_retainRight = margin_retain_end;
					}
				}
			}
		}

		private void  getListOfWordsAlreadyFormatted(RenderingContext rc, LineSet container, GenericList words)
		{
			getListOfWordsAlreadyFormatted(rc, container, false, words);
		}

		/// <summary>
		/// With ignoreLineBreaks true, each line ends with a space break, so a width change reflows
		/// everything. With it false, a line break is placed between lines but not after the last
		/// one, which keeps the earlier breaks.
		/// </summary>
		private void  getListOfWordsAlreadyFormatted(RenderingContext rc, LineSet container, bool ignoreLineBreaks, GenericList words)
		{
			GenericList formattedLines = container.getFormattedLines();
			container.hasBeenFormatted();

			if (formattedLines == null)
			{
				return ;
			}
			for (int i = 0; i < formattedLines.Count; i++)
			{
				FOLine l = (FOLine) formattedLines[i];
				ListHelper.addAll(words, l.getWords());
				if (ignoreLineBreaks)
				{
					float inlineFontSize = l.getFontSizeOfLastWord();
					FOWordBreak wordBreak = new FOWordBreak(rc, inlineFontSize, rc.getCurrentPage());
					wordBreak.setParent(l);
					wordBreak.push_back(' ');
					words.Add(wordBreak);
				}
				else
				{
					if (i + 1 < formattedLines.Count)
					{
						float inlineFontSize = l.getFontSizeOfLastWord();
						FOWordLineBreak wordLineBreak = new FOWordLineBreak(rc, inlineFontSize, rc.getCurrentPage());
						wordLineBreak.setParent(l);
						wordLineBreak.push_back(' ');
						words.Add(wordLineBreak);
					}
				}
			}
		}

		private void  getListOfWordsFromInlines(RenderingContext rc, LineSet container, GenericList words)
		{
			GenericList formattedLines = container.getFormattedLines();
			if (formattedLines == null || formattedLines.Count == 0)
			{
				return ;
			}
			LogicalPage page = rc.getCurrentPage();
			IFontFactory ff = rc.getFontFactory();

			foreach (FOLine l in formattedLines)
			{
				GenericList inlines = l.getInlines();
				foreach (FOInline inline in inlines)
				{
					splitInlineIntoWords(rc, ff, page, words, inline);
				}
			}
		}

		/**
		* Trims space on the FOLine's.
		* @param lines trims space from these lines only
		* @param preserveLineFeeds true if whitespace should be preserved
		*/
		private void  trimSpace(RenderingContext rc, GenericList lines, bool preserveLineFeeds)
		{
			// Nothing is trimmed when linefeeds are preserved, so explicit breaks and soft breaks
			// all remain.
			if (lines.Count < 1)
			{
				return ;
			}
			if (preserveLineFeeds)
			{
				return ;
			}

			FOLine first = (FOLine) lines[0];
			FOLine last = (FOLine) lines[lines.Count - 1];

			// Remove trailing breaks
			last.removeTrailingLineBreaks();

			// Remove double line breaks
			if (false == preserveLineFeeds)
			{
				foreach (FOLine l in lines)
				{
					for (int inlineIndex = 0; inlineIndex < l.getInlines().Count;)
					{
						GenericList inls = l.getInlines();
						// Of two adjacent line breaks: two hard breaks are both kept, a hard break
						// drops the soft one after it, and a soft break is removed in favour of
						// the next one. The index does not advance after a removal, so the new
						// pair is checked again.
						if (inlineIndex + 1 < l.getInlines().Count && inls[inlineIndex] is FOInlineLineBreak && inls[inlineIndex + 1] is FOInlineLineBreak)
						{
							if (inls[inlineIndex] is FOInlineHardLineBreak)
							{
								if (inls[inlineIndex + 1] is FOInlineHardLineBreak)
								{
									inlineIndex++;
								}
								else
								{
									inls.RemoveAt(inlineIndex + 1);
								}
							}
							else if (inls[inlineIndex] is  FOInlineSoftLineBreak)
							{
								inls.RemoveAt(inlineIndex);
							}
							else
							{
								inlineIndex++;
							}
						}
						else
						{
							inlineIndex++;
						}
					}
				}
			}
			foreach (FOLine line in lines)
			{
				GenericList inlines = line.getInlines();
				int inlineCount = inlines.Count;
				FOInline previousInline = null;
				if (inlineCount > 0)
				{
					FOInline firstInline = (FOInline) inlines.first();
					for (int inlineIndex = 0; inlineIndex < inlineCount; inlineIndex++)
					{
						FOInline inline = (FOInline) inlines[inlineIndex];
						// Each remaining soft break becomes a single space inline. It takes its
						// attributes and parent from the inline before it, or the parent of the
						// line's first inline when it comes first.
						if (inline is FOInlineSoftLineBreak)
						{
							FOInline spaceInline = new FOInline(rc, " ");
							if (previousInline == null)
							{
								// Copy from firstInline
								spaceInline.setParent(firstInline.getParent());

							}
							else
							{
								// Copy from previousInline
								spaceInline.appendAttributes(previousInline);
								spaceInline.setParent(previousInline.getParent());
							}
							inlines[inlineIndex] = spaceInline;
							previousInline = (FOInline) inlines[inlineIndex];

						}
					}
				}
			}
		}


		/**
		* Adjusts words which contain only spaces.
		* Currently:
		* <ul>
		* <li>Remove whitespace following whitespace if collapse is set.
		* <li>Keep whitespace if collapse is not set.
		* </ul>
		* @param words the words to adjust
		* @param preserveLineFeeds true if line feeds are not treated as whitespace
		*/
		private void  applyWhiteSpaceCollapse(GenericList words, bool preserveLineFeeds)
		{
			bool ancestor = false;
			for (int index = 0; index < words.Count;)
			{
				FOWord word = (FOWord) words[index];
				bool isWs = word.isWhiteSpace();
				// With linefeed-treatment preserve, line breaks do not count as whitespace, so
				// they never collapse and never make the next break collapse.
				if (preserveLineFeeds && word is FOWordLineBreak)
				{
					// Ignore line feeds if we are preserving them
					isWs = false;
				}
				// Only whitespace that directly follows whitespace and has collapse set is
				// removed. After a removal the index stays put and the next word is compared
				// against the same flag.
				if (ancestor && isWs)
				{
					bool collapse = word.getWhitespaceCollapse();
					if (collapse)
					{
						words.RemoveAt(index);
					}
					else
					{
						index++;
					}
				}
				else
				{
					index++;
				}
				ancestor = isWs;
			}

		}

		private void  applyWhiteSpaceTreatment(GenericList words, bool preserveLineFeeds)
		{
			FOWord ancestor = null;
			for (int index = 0; index < words.Count;)
			{
				FOWord word = (FOWord) words[index];
				bool isWs = word.isWhiteSpace();
				if (preserveLineFeeds && word is FOWordLineBreak)
				{
					// Ignore line feeds if we are preserving them
					isWs = false;
				}
				if (isWs)
				{
					string wst = word.get(eProperty.WHITE_SPACE_TREATMENT).getString(word);
					if ("preserve".Equals(wst))
					{
						ancestor = word;
						index++;
					}
					else if ("ignore-if-before-linefeed".Equals(wst))
					{
						if (index + 1 < words.Count && ((FOWord) words[index + 1]).isLineBreak())
						{
							words.RemoveAt(index);
						}
						else
						{
							ancestor = word;
							index++;
						}
					}
					else if ("ignore-if-after-linefeed".Equals(wst))
					{
						// ancestor is the last word that was kept. index > 0 guarantees it is set,
						// because the first word is always kept or removed only by the
						// before-linefeed test.
						if (index > 0 && ancestor.isLineBreak())
						{
							words.RemoveAt(index);
						}
						else
						{
							ancestor = word;
							index++;
						}
					}
					else if ("ignore-if-surrounding-linefeed".Equals(wst))
					{
						if (index > 0 && ancestor.isLineBreak())
						{
							words.RemoveAt(index);
						}
						else if (index + 1 < words.Count && ((FOWord) words[index + 1]).isLineBreak())
						{
							words.RemoveAt(index);
						}
						else
						{
							ancestor = word;
							index++;
						}
					}
					else
					{
						Logger.getLogger().warning("No implementation for " + eProperty.WHITE_SPACE_TREATMENT + " value '" + wst + "'");
						ancestor = word;
						index++;
					}
				}
				else
				{
					ancestor = word;
					index++;
				}
			}
		}


		private FOLine makeNewFirstLine(RenderingContext rc, LineSet lineset, int applicableTextIndent)
		{
			FOLine l = new FOLine(rc);
			l.appendAttributes(lineset);
			// Only the first line gets the text-indent. makeNewLine does not set one for later
			// lines.
			l.traits_rtl = lineset.traits_rtl;
			l.area_zOrder = lineset.area_zOrder;
			l.traits_orientation = lineset.traits_orientation;
			l.setTextIndent(applicableTextIndent);

			return l;
		}

		private FOLine makeNewLine(RenderingContext rc, LineSet container, LineSet attributeSource)
		{
			FOLine l = new FOLine(rc);
			l.appendAttributes(attributeSource);
			l.traits_rtl = attributeSource.traits_rtl;
			l.area_zOrder = attributeSource.area_zOrder;

			l.traits_orientation = container.traits_orientation;
			return l;
		}

		private void  updateAndCalculateWidth(RenderingContext rc, LineSet container, FOWord word)
		{
			if (word is FOWordGraphic)
			{
				word.calcTraits(container.traits_orientation);
			}

			// Add page number and recalculate word width
			if (word.getHasDynamicContent())
			{
				word.updateDynamicContent(rc);
			}

			word.calculateWidth(rc, null);
		}

		private void  shrinkToFit(int inlineProgressionDimension, FOLine pendingLine, FOWord word)
		{
			// Shrink to fit
			// Words with a width greater than the line width are reduced to the line width.
			if (word.area_inlineProgressionDimension >= inlineProgressionDimension - pendingLine.getTextIndent() && word is IShrinkableWidth)
			{
				IShrinkableWidth ShrinkableWidth = word as IShrinkableWidth;
				ShrinkableWidth.reduceWidthTo(inlineProgressionDimension - pendingLine.getTextIndent(), true);
			}
		}

		private FOLine doLineBreak(RenderingContext rc, LineSet container, FOLine pendingLine)
		{
			container.addFormattedLine(pendingLine);
			pendingLine = makeNewLine(rc, container, container);
			return pendingLine;
		}

		private FOLine addWord(RenderingContext rc, LineSet lineset, GenericList words, int inlineProgressionDimension, bool noWrap, InlineSpaceResolver resolver, FOLine pendingLine, FOWord previousWord, FOWord word, FOWord firstWord)
		{
			// What are the effects of margins, borders and padding
			int widthSoFar = pendingLine.area_inlineProgressionDimension;
			// Calc previous width
			int proposedWidth = widthSoFar + word.area_inlineProgressionDimension;

			// Calculate our extra space cause of this inline - its a jostle thing
			// This accomodates space added by 
			// <fo:inline marginleft="1em">J</fo:inline>ohn Smith
			int currInlineMarginStart = word.textarea_raw_margin_left;
			int prevInlineMarginEnd = 0;
			if (previousWord != null)
			{
				prevInlineMarginEnd = previousWord.textarea_raw_margin_right;
			}

			if (currInlineMarginStart != 0 || (prevInlineMarginEnd != 0 && previousWord != null))
			{
				// The space before the word is resolved only when a margin is involved, from the
				// previous word's end margin and this word's start margin. The last argument tells
				// the resolver the line is still empty.
				SpaceSpecifier spaceSpecifier = resolver.resolve(previousWord, word, widthSoFar == 0);
				word.textarea_resolvedSpaceStart = spaceSpecifier.getRange().getOptimum();

			}
			// resolvedSpaceStart is added even when it is not resolved here, so a value left on
			// the word from an earlier pass still counts.
			proposedWidth += word.textarea_resolvedSpaceStart;

			proposedWidth = shrinkIfLeader(inlineProgressionDimension, widthSoFar, proposedWidth, noWrap, pendingLine, word);

			// If this is a period use 1 point less for a shrink to fit
			// This makes    subjunctive          . Mood
			//instead of    subjunctive         . Mood
			proposedWidth = shrinkIfTrailingPeriod(inlineProgressionDimension, widthSoFar, proposedWidth, noWrap, pendingLine, word);


			// Do we have room to add this word to our currentlyPendingLine
			if (proposedWidth <= inlineProgressionDimension - pendingLine.getTextIndent())
			{
				addWordWhichFits(rc, pendingLine, word);
				return pendingLine;
			}


			// Adds a word to the pendingLine by either no-wrapping it or 
			// splitting going onto a new line.
			if (noWrap)
			{
				addWordNoWrap(words, inlineProgressionDimension, widthSoFar, pendingLine, word);
			}
			else
			{
				// The line is evaluated as empty while pendingLine.area_inlineProgressionDimension
				// has not grown past the text indent.
				bool emptyLine = false;
				int currInlineIndent = pendingLine.getTextIndent();
				if (currInlineIndent >= 0)
				{
					if (widthSoFar <= 0)
						emptyLine = true;
				}
				else
				{
					if (widthSoFar < -currInlineIndent)
						emptyLine = true;
				}

				// Adding a word that exceeds the width of pendingLine by itself
				// e.g. LONGWORD1 LONGWORD2
				// Continuous writing support for splitting words e.g. English-Thai mix
				if (emptyLine)
				{
					pendingLine = addWithSplitting_EmptyLine(rc, lineset, words, inlineProgressionDimension, widthSoFar, pendingLine, word, firstWord);
				}
				else
				{
					// move to next line and continue processing
					pendingLine = addWithSplitting_NotEmptyLine(rc, lineset, words, inlineProgressionDimension, widthSoFar, pendingLine, word);
				}

			}
			return pendingLine;
		}


		/// <summary>
		/// If the word to add is a Leader then check if we can shrinking it's width by itself so that
		/// it will fit on a line.
		/// </summary>
		/// <param name="widthSoFar"></param>
		/// <param name="proposedWidth"></param>
		/// <returns></returns>
		private int shrinkIfLeader(int inlineProgressionDimension, int widthSoFar, int proposedWidth, bool noWrap, FOLine pendingLine, FOWord word)
		{
			Property maxLeader = null;
			if (proposedWidth > inlineProgressionDimension - pendingLine.getTextIndent() && false == pendingLine.hasNoWords() && false == noWrap)
			{
				if (word is FOWordLeader)
				{
					// Reduce our size to fit max leader width
					int finalWidth = inlineProgressionDimension - pendingLine.getTextIndent();
					maxLeader = word.get(eProperty.INLINE_PROGRESSION_DIMENSION);
					if (maxLeader is ACompoundProperty)
					{
						maxLeader = maxLeader.get(eProperty.MAXIMUM);
					}
					int max = 0;
					if (false == maxLeader.isAuto())
					{
						max = maxLeader.getMps(pendingLine, 0);
					}
					// A leader is shrunk only when its maximum, with auto counting as 0, fits in
					// the space left. Either way, the proposed width is recalculated from the
					// leader's current width.
					if (max <= finalWidth - widthSoFar)
					{
						IShrinkableWidth sw = word as IShrinkableWidth;
						sw.reduceWidthTo(finalWidth - widthSoFar, true);

					}
					proposedWidth = widthSoFar + word.area_inlineProgressionDimension;
				}
			}
			return proposedWidth;

		}

		/// <summary>
		/// If we are at the end of sentence, and the period will not fit, and this is not a word
		/// which must be rendered then see if squeezing the line helps. This makes
		///subjunctive           . Mood
		///
		///look like
		///
		///subjunctive          . Mood
		/// </summary>
		/// <param name="proposedWidth"></param>
		/// <param name="inlineProgressionDimension"></param>
		/// <param name="pendingLine"></param>
		/// <param name="noWrap"></param>
		/// <param name="word"></param>
		/// <returns></returns>
		private int shrinkIfTrailingPeriod(int inlineProgressionDimension, int widthSoFar, int proposedWidth, bool noWrap, FOLine pendingLine, FOWord word)
		{
			// A single period that overflows a line with words can be pulled in by narrowing each
			// space word equally. This is allowed only while each space shrinks by less than 45%
			// of a space width. For example, 600 over with 3 spaces of 2500 takes 200 from each
			// space, a ratio of 0.08.
			if (proposedWidth > (inlineProgressionDimension - pendingLine.getTextIndent()) && false == pendingLine.hasNoWords() && !word.isWhiteSpace() && word.getLetterCount() == 1 && false == noWrap && word.isPeriod())
			{
				int spaceToGainFromPeriod = proposedWidth - (inlineProgressionDimension - pendingLine.getTextIndent());

				int numSpaceWords = pendingLine.getCountOfWhiteSpaceWords();
				if (numSpaceWords > 0)
				{
					// Integer division can leave up to numSpaceWords-1 millipoints unremoved, but
					// the full overflow is still taken off proposedWidth.
					int reduceEachSpaceByThis = spaceToGainFromPeriod / numSpaceWords;

					ILogicalFont f = word.getFont();
					if (f != null)
					{
						int spaceWidth = f.getWidthOf(' ', word.getCachedFontSize());
						if (spaceWidth > 0)
						{
							float ratio = ((float) reduceEachSpaceByThis) / (((float) spaceWidth));
							if (ratio < 0.45)
							{
								pendingLine.reduceWidthOfEachSpaceWordBy(reduceEachSpaceByThis);
								proposedWidth -= spaceToGainFromPeriod;
							}
						}

					}

				}
			}
			return proposedWidth;

		}




		private void  addWordWhichFits(RenderingContext rc, FOLine pendingLine, FOWord word)
		{
			// A text word placed after another word gets its width measured again with the
			// previous word as context.
			if (false == (word.isAWordWhichIsNotText()) && false == pendingLine.hasNoWords())
			{
				FOWord lastWord = (FOWord) pendingLine.getLastWord();
				word.calculateWidth(rc, lastWord);
			}

			pendingLine.push_back(word); // Add a word to the line and continue processing
		}



		private void  addWordNoWrap(GenericList words, int inlineProgressionDimension, int widthSoFar, FOLine pendingLine, FOWord word)
		{
			int extendBy = inlineProgressionDimension - pendingLine.getTextIndent() - widthSoFar;
			// In no-wrap mode, characters are cut from the end until the word fits in the rest of
			// the line. The word is added only if it ends up strictly narrower than that space.
			// Everything up to the next line break is then thrown away.
			while (word.area_inlineProgressionDimension > extendBy && word.getLetterCount() > 0)
			{
				word.deleteLastchar();
				word.recalculateWidth();
			}
			if (word.area_inlineProgressionDimension < extendBy)
			{
				pendingLine.push_back(word);
			}
			while (words.Count > 0)
			{
				FOWord w = (FOWord) words.first();
				if (w.isLineBreak())
				{
					return ;
				}
				words.RemoveFirst();
			}
		}

		/// <summary>
		/// Add this word to the pendingLine then finalize pendingLine and return a new pendingFOLine
		/// </summary>
		/// <param name="rc"></param>
		/// <param name="container"></param>
		/// <param name="words"></param>
		/// <param name="inlineProgressionDimension"></param>
		/// <param name="widthSoFar"></param>
		/// <param name="pendingLine"></param>
		/// <param name="word"></param>
		/// <returns></returns>
		private FOLine addWithSplitting_NotEmptyLine(RenderingContext rc, LineSet container, GenericList words, int inlineProgressionDimension, int widthSoFar, FOLine pendingLine, FOWord word)
		{
			// Split each glyph into its own word (FOWord)
			bool addedWord = false;  // One of the words was added to the line so don't do any finalize
			bool chineseMode = false;
			BidiTypeResolver resolver = rc.getBidiTypeResolver();
			char[] glyphs = word.getCharactersInArray();
			if (glyphs != null && glyphs.Length > 0)
			{
				char glyph = glyphs[0];
				if (resolver.isChinese(glyph))
				{
					// use one char at a time
					chineseMode = true;
				}
			}

			// Put back in the remainder of what we couldn't handle
			if (!chineseMode)
			{
				// Words that do not start with a Chinese character go back whole onto the front of
				// the list and are placed on the next line.
				words.Insert(0, word);
			}
			else
			{
				// Chinese text is split at the space left: the part that fits is retried on this
				// line and the overflow after it. In that case the line is not closed, because the
				// next pass places the part that fits.
				FOWord tempWord = word.shrinkAndReturnOverflow(rc, inlineProgressionDimension - pendingLine.getTextIndent() - widthSoFar, true);
				if (tempWord.getLetterCount() > 0 && word.getLetterCount() > 0)
				{
					addedWord = true;
					words.Insert(0, tempWord);
					words.Insert(0, word); // Recursion
				}
				else if (tempWord.getLetterCount() > 0)
				{
					words.Insert(0, tempWord);
				}
				else
				{
					// No room to shrink
					words.Insert(0, word); // Recursion
				}

			}
			if (false == addedWord)
			{
				// Finalize the output, commit all of the changes

				// Pass to finalizeLastWord
				handleKeepWithNextWhenMovingWordToNextLine(words, pendingLine, word);

				// Add this line to our finalized ones
				container.addFormattedLine(pendingLine);

				// Create the new pendingFOLine
				pendingLine = makeNewLine(rc, container, container);
			}
			return pendingLine;
		}



		/// <summary>
		/// Split the word so that its first part fits on the line; if nothing fits, log a warning.
		/// </summary>
		/// <param name="rc"></param>
		/// <param name="container"></param>
		/// <param name="words"></param>
		/// <param name="inlineProgressionDimension"></param>
		/// <param name="widthSoFar"></param>
		/// <param name="pendingLine"></param>
		/// <param name="word"></param>
		/// <param name="firstWord"></param>
		/// <returns></returns>
		private FOLine addWithSplitting_EmptyLine(RenderingContext rc, LineSet container, GenericList words, int inlineProgressionDimension, int widthSoFar, FOLine pendingLine, FOWord word, FOWord firstWord)
		{
			int tryAvail = inlineProgressionDimension - pendingLine.getTextIndent() - widthSoFar;
			// If not even part of the word fits on an empty line, the word is dropped and a
			// warning is logged for text words. If part fits, it is split and both parts are
			// queued again.
			if (false == word.willAnyContentFitIn(tryAvail))
			{
				if (false == word.isAWordWhichIsNotText())
				{
					StringBuilder sb = new StringBuilder("Column width is too small for any text, first word in column is ");
					sb.Append(firstWord.ToString());
					if (word.getParentBlock() != null)
						sb.Append(", block is from ").Append(word.getParentBlock().getXMLLocation());
					Logger.getLogger().warning(sb.ToString());
				}
				// No room to shrink...loop to next pendingLine
				return pendingLine;
			}
			else
			{
				FOWord tempWord =
					word.shrinkAndReturnOverflow(rc, tryAvail, true);
				words.Insert(0, tempWord);
				words.Insert(0, word);
				return pendingLine;
			}
		}

		private void  handleKeepWithNextWhenMovingWordToNextLine(GenericList words, FOLine pendingLine, FOWord word)
		{
			int reduceNumBy = 0; // How many chars to remove from the end of this.pendingFOLine
			GenericList pendingWords = pendingLine.getWords();

			if (pendingWords != null && pendingWords.size() > 0)
			{

				int endIndex = pendingWords.size();

				// We write the rest of this incomplete line and then the next complete line.
				bool keepAsOnePair = word.keepWithPreviousOnLine();

				// Going back from the end of the line, words with keep-with-next, or a
				// keep-with-previous pair with the incoming word, are counted to move down
				// together. A word that also keeps with the one before it counts one extra.
				for (int i = endIndex - 1 - reduceNumBy; i >= 0; i--)
				{
					FOWord x = (FOWord) pendingWords.getAt(i);

					if (x.keepWithNextWithinLine())
					{
						reduceNumBy++;
						if (x.keepWithPreviousOnLine())
						{
							reduceNumBy++;
						}
					}
					else if (0 == reduceNumBy && true == keepAsOnePair)
					{
						reduceNumBy++;

						// The keepAsOnePair applies to the next line as well.
						if (true == x.keepWithPreviousOnLine())
						{
							reduceNumBy++;
						}
					}
					else
					{
						break;
					}
				}
				// All of the words on the line keeptogether with or with the following line
				if (reduceNumBy >= endIndex)
				{
					Logger.getLogger().info("all words on a line have keep-with-next/keep-with-previous");

					return ;
				}
				else if (reduceNumBy == 0)
				{
					return ;
				}

				// Move the words out to the front of the remaining words
				for (int i = 0; i < reduceNumBy; i++)
				{
					// Words are taken from the end of the line and pushed to the front one at a
					// time, so they keep their order.
					words.push_front(pendingWords.RemoveLast());
				}
			}
		}

		private void  applyTextTransform(RenderingContext rc, GenericList words)
		{
			string en;
			foreach (FOWord w in words)
			{
				en = w.get(eProperty.TEXT_TRANSFORM).getString(w);
				if (false == "none".Equals(en))
				{
					if ("capitalize".Equals(en))
					{
						w.transform(eTextTransform.capitalize);
					}
					else if ("uppercase".Equals(en))
					{
						w.transform(eTextTransform.uppercase);
					}
					// This test is not part of the else-if chain, but at most one of the three
					// values can match, so the result is the same.
					if ("lowercase".Equals(en))
					{
						w.transform(eTextTransform.lowercase);
					}
				}
			}
		}

	}
}
