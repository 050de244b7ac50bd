/*
 * Models a run of character data as a list of Letter children and measures it for inline layout.
 * calculateWidth sets each letter's glyph width, kerning and letter spacing from the resolved
 * font, then recalculateWidth sums them. When every letter has bidi type AL or AN,
 * recalculateWidth measures again through a temporary block so that shaping can change the width.
 * Line breaking calls the shrinkAndReturnOverflow methods, which keep the letters that fit in this
 * node and move the rest to a fresh copy. Bidi queries, whitespace, transform and justification
 * helpers all work on the same letter list, and subclasses add scaled word breaks, zero-width
 * elements and float anchors.
 */
using System;
using ibex4;
using ibex4.bidi;
using ibex4.collections;
using ibex4.constants;
using ibex4.destinations.pdf;
using ibex4.formattingobjects;
using ibex4.fonts;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils.columnwidthcalcs;

namespace ibex4.formattingobjects
{
	using System.Text;

	using ibex4;
	using ibex4.bidi;
	using ibex4.collections;
	using ibex4.constants;
	using ibex4.destinations.pdf;
	using ibex4.destinations.pdf.writers;
	using ibex4.formattingobjects;
	using ibex4.fonts;
	using ibex4.interfaces;
	using ibex4.logging;
	using ibex4.logical;
	using ibex4.properties;
	using ibex4.renderer;
	using ibex4.utils.columnwidthcalcs;

	/// <summary>
	/// A text run whose children are Letter objects. Most methods treat a null or empty child list
	/// as "no letters" and return false, zero or do nothing.
	/// </summary>
	internal class PCDATA : WordBase, ICloneable, AnObjectWithBorders, IPDFWritable, IVisitable, IExtractable
	{
		/// <summary>
		/// Set by calculateWidth. It starts true only when neither BIDI nor BIDI shaping is
		/// disabled, and stays true only if every letter resolves to bidi type AL or AN.
		/// recalculateWidth reads it to decide whether to measure through the shaping pass.
		/// </summary>
		private bool _apply_character_shaping;
		/// <summary>
		/// True only on the temporary copy that recalculateWidth builds. It stops that copy from
		/// starting another shaping pass of its own, which would recurse without end.
		/// </summary>
		private bool _in_shaping_recalculation = false;
		/// <summary>
		/// Cache for getWhitespaceTreatmentIsPreserve. It stays uninited until the first call reads
		/// the property.
		/// </summary>
		private TriState _white_space_treatment_is_preserve;

		public PCDATA(RenderingContext rc, float fs, LogicalPage page) : base(rc)
		{
			setFontSize(fs);
		}
		public PCDATA(RenderingContext rc) : base(rc)
		{
		}

		/// <summary>
		/// Turns off child cloning so the base clone skips the children, then adds this node's
		/// letters to the clone's child list. Child cloning is turned back on for both nodes before
		/// returning.
		/// </summary>
		public override object clone(int min_y)
		{
			setCloneChildren(false);
			InlineLevelNode pcdata = (InlineLevelNode)base.clone(min_y);
			pcdata.getChildren().add_range(this._children);
			setCloneChildren(true);
			pcdata.setCloneChildren(true);
			return pcdata;
		}

		public override int getLetterCount()
		{
			if (_children == null)
			{
				return 0;
			}
			return _children.size();
		}

		public override bool getHasAnyLetters()
		{
			if (_children == null)
			{
				return false;
			}
			return !_children.empty();
		}

		/// <summary>
		/// Fills in per-letter metrics and then totals them. previousOnLine only matters for the
		/// first letter: if it is a word break, that letter is kerned against a space.
		/// </summary>
		public override void calculateWidth(RenderingContext rc, InlineLevelNode previousOnLine)
		{
			// An empty run skips all font work, but recalculateWidth still runs so the stored
			// width is reset to zero.
			if (empty())
			{
				recalculateWidth();
				return ;
			}

			bool doKerning = !rc.Settings.DisableKerning;

			short handle = getFontHandle();
			ILogicalFont font = rc.getFont(handle);

			if (font == null && rc != null)
			{
				font = rc.getFontFactory().getFont((PCDATA) this);
			}

			// Letter spacing is applied only when the property is not "normal" and its measured
			// value is nonzero. Otherwise each letter's letterspacing is left unchanged.
			Property property_la = (get((short) 116));
			bool handle_letterspacing = false;
			int letter_spacingmps = 0;
			if (!property_la.getIsNormal())
			{
				letter_spacingmps = property_la.get(282).getMps((ObjectWithAttributes) this);
				if (letter_spacingmps != 0)
				{
					handle_letterspacing = true;
				}
			}

			Property property_stretch = get((short) 67);
			bool handle_stretch = false;
			float stretch = 1.0f;
			string s;
			if (!property_stretch.getIsAuto(this) && !property_stretch.getIsNormal()) //since is inherited, there is no FOPropertyList.auto applied to child nodes
			{
				s = property_stretch.getString((ObjectWithAttributes) this);
				if ("semi-condensed".Equals(s))
				{
					stretch = 0.85f;
				}
			}

			Letter previous = null;

			float fs = getFontSize();

			// Shaping starts enabled only if both settings allow it. The loop below turns it off
			// at the first letter whose type is not AL or AN, so a run with any Latin letter or
			// space is never shaped.
			_apply_character_shaping = !rc.Settings.DisableBIDI && !rc.Settings.DisableBIDIShaping;
			BidiTypeResolver resolver = rc.getBidiTypeResolver();
			int child_count = GenericList.size(_children);
			for (int i = 0;i < child_count;i++)
			{
				Letter ch = (Letter) _children.getAt(i);
				if (_apply_character_shaping)
				{
					ch.bidi_type = resolver.getType(ch.code_point);
					if (ch.bidi_type != BidiType.AL && ch.bidi_type != BidiType.AN)
					{
						_apply_character_shaping = false;
					}
				}

				// Note: the following shouldn't error
				int _glyph_width = font.getWidthOf(ch.code_point, ch.glyphIndex, fs);
				// A glyph the font reports as zero width is given the width of a space instead, so
				// an unknown character still takes up room.
				if (_glyph_width == 0)
				{
					_glyph_width = font.getWidthOf(' ', 0, fs);
				}
				// Bidi control codes never take up width, even after the space fallback above.
				if (BidiControlCodes.getIsControlCode(ch.code_point))
				{
					_glyph_width = 0;
				}
				ch.glyphwidth = _glyph_width;

				if (doKerning)
				{
					float kern = 0;

					// The first letter of the run has no previous letter here. It is kerned
					// against a space only when the preceding inline node is a word break;
					// otherwise its kerning stays 0.
					if (previous == null)
					{
						if (previousOnLine != null && (previousOnLine is PCDATA_WordBreakBase))
						{
							kern = font.getKerningX(' ', ch.code_point);
						}
					}
					else
					{
						kern = font.getKerningX(previous.code_point, ch.code_point);
					}
					// The font's kerning value is scaled by the font size and truncated toward
					// zero. For example, -0.05 at size 12 gives -0.6, which is stored as 0.
					ch.kerning = (int) (kern * fs);
				}

				if (handle_letterspacing)
				{
					ch.letterspacing = letter_spacingmps;
				}

				if (handle_stretch)
				{
					ch.stretch = stretch;
				}
				previous = ch;
			}

			// Totals the widths just set. If shaping stayed enabled, this also triggers the
			// temporary shaping measurement.
			recalculateWidth();
		}

		/// <summary>
		/// True only when the last letter is code point 160, the no-break space.
		/// </summary>
		public bool getEndsWithNBPS()
		{
			if (empty())
			{
				return false;
			}
			Letter last = (Letter) _children.last();
			if (last.code_point == 160)
			{
				return true;
			}
			return false;
		}

		public virtual bool getContainsHyphens()
		{
			if (empty())
			{
				return false;
			}
			foreach (Letter ch in _children)
			{
				if (ch.getTreatAsHyphen())
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns true at the first letter whose type is R, AL, RLE, RLO or AN. A run made only of
		/// left-to-right and neutral letters returns false.
		/// </summary>
		public override bool getNeedsBidi(RenderingContext rc)
		{
			if (GenericList.empty(_children))
			{
				return false;
			}
			BidiTypeResolver brt = rc.getBidiTypeResolver();
			foreach (Letter ch in _children)
			{
				switch (brt.getType(ch.code_point))
				{
					case BidiType.R:
					case BidiType.AL:
					case BidiType.RLE:
					case BidiType.RLO:
					case BidiType.AN:
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Appends one bidi type and one code point per letter, in order, so the two lists stay the
		/// same length and aligned. The types are resolved fresh here and are not stored on the
		/// letters.
		/// </summary>
		public override void appendBidiTypes(RenderingContext rc, GenericList types, GenericList chars)
		{
			if (GenericList.empty(_children))
			{
				return ;
			}
			BidiTypeResolver resolver = rc.getBidiTypeResolver();
			foreach (Letter ch in _children)
			{
				//if you have another enhanced property (e.g. small-caps) you push the appropriate property to the api here
				BidiType bt = resolver.getType(ch.code_point);
				types.push_back(bt);
				chars.push_back(ch.code_point);
			}
		}

		/// <summary>
		/// Wraps the char in a new Letter with default metrics. Nothing is added when the child
		/// list is null.
		/// </summary>
		public void push_back(char ch)
		{
			Letter l = new Letter();
			l.code_point = ch;

			if (this._children != null)
			{
				_children.push_back(l);
			}
		}

		public void add_range(GenericList letters)
		{
			this._children.add_range(letters);
		}

		public void push_front(char ch)
		{
			Letter l = new Letter();
			l.code_point = ch;

			if (_children != null)
			{
				_children.push_front(l);
			}
		}

		public void push_back(Letter other)
		{
			if (_children != null)
			{
				_children.push_back(other);
			}
		}

		public void push_front(Letter other)
		{
			if (_children != null)
			{
				_children.push_front(other);
			}
		}

		/// <summary>
		/// True if any letter carries a nonzero alignment adjustment, that is, if one of the expand
		/// or increase methods has changed it.
		/// </summary>
		public bool getJustified()
		{
			if (GenericList.empty(_children))
			{
				return false;
			}
			foreach (Letter l in _children)
			{
				if (l.alignment != 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Resets the width and adds each letter's getWidth, which covers glyph width plus any
		/// adjustments stored on the letter. After final bidi processing has begun, the plain sum
		/// is returned with no shaping pass.
		/// </summary>
		public override int recalculateWidth()
		{
			allocation_inline_progression_dimension = 0;
			if (GenericList.empty(_children))
			{
				return allocation_inline_progression_dimension;
			}
			foreach (Letter letter in _children)
			{
				allocation_inline_progression_dimension += letter.getWidth();
			}

			RenderingContext rc = getRC();
			if (rc != null && !rc.getInFinalBidiProcessing())
			{
				// Builds a throwaway block, line and PCDATA under this node's containing block,
				// with copies of the letters, the same font and the same size. Running
				// applyBidiToBlock on that block lets the shaper resize the copy without touching
				// this node's own letters.
				if (_apply_character_shaping && !_in_shaping_recalculation)
				{
					FOBlock para = new FOBlock(rc);
					FOLine line = new FOLine(rc);
					PCDATA pcdata = new PCDATA(rc);
					para.setParent(getContainingBlockLevelNode());
					line.setParent(para);
					pcdata.setParent(line);
					pcdata.setFontSize(this.getFontSize());
					// Flagged before any letters are pushed, so that width recalculations on the
					// copy return the plain sum.
					pcdata._in_shaping_recalculation = true;
					foreach (Letter ch in _children)
					{
						Letter let = new Letter(ch);
						pcdata.push_back(let);
					}
					pcdata.setFontHandle(getFontHandle());
					line.push_back(pcdata);
					para.getFormattedLinesAndBlocks().push_back(line);
					line.setParent(para);
					para.applyBidiToBlock(rc);
					// Due to ArabicShaping this value may change, so change my own
					if (pcdata.allocation_inline_progression_dimension > 0)
					{
						// A zero width from the copy is ignored, and the plain sum computed above
						// is kept.
						allocation_inline_progression_dimension = pcdata.allocation_inline_progression_dimension;
					}
				}
			}
			return allocation_inline_progression_dimension;
		}

		/// <summary>
		/// Replaces this word's letters with shaped glyphs. This works only for composite fonts;
		/// any other font leaves the word unchanged. The characters are reversed before shaping,
		/// Shape fills the unshaped list with glyph numbers, and each number becomes a new Letter.
		/// Exceptions are logged, not thrown.
		/// </summary>
		public void shapeOneWord(RenderingContext rc, eBaseEmbeddingLevel base_embedding_level)
		{
			ILogicalFont logical_font = rc.getFont(getFontHandle());
			if (logical_font == null)
			{
				Logger.getLogger().warning("no font found shaping word");
			}
			GenericList chars = getLetters();

			try
			{
				if (logical_font != null && logical_font is LogicalCompositeFont)
				{
					string windows_name = logical_font.getWindowsName();
					GenericList unshaped = new GenericList();
					try
					{
						ShapingWrapper wrapper = rc.getShapingWrapper();

						char[] word_chars = new char[chars.size()];
						Letter[] letter_refs = new Letter[chars.size()];
						int idx = 0;
						foreach (Letter ch in chars)
						{
							word_chars[idx] = ch.code_point;
							letter_refs[idx] = ch;
							idx++;
						}

						{
							{
								StringBuilder chs = new StringBuilder(new string(word_chars, 0, word_chars.Length));
								{
									{
										StringBuilder chsrev = new StringBuilder();
										int ii;
										for (ii = chs.Length - 1; ii >= 0; ii--)
										{
											chsrev.Append(chs[ii]);
										}

										// provisionally reverse the string, so it can be shaped
										bool shaped = wrapper.Shape(base_embedding_level, windows_name, chsrev, unshaped);
										// If the shaper declines, return before the letters are
										// cleared, so the original text and widths remain.
										if (!shaped)
										{
											return ;
										}
										// From here the word holds only shaped glyphs, in the
										// order the shaper produced them.
										clearchars();
										GenericList shiftedkids = new GenericList();
										{
											{
												LogicalCompositeFont composite = (LogicalCompositeFont) logical_font;
												GenericList unique_seqno = new GenericList();
												idx = 0;
												foreach (object oseqno in unshaped)
												{
													int seqno = Convert.ToInt32(oseqno);
													Letter let = new Letter();
													let.font_handle = getFontHandle();
													// Maps the glyph number back to a character through
													// the composite font. When no character is found
													// (0), the raw glyph number is kept in glyphIndex so
													// the width lookup can still find the glyph.
													let.code_point = (char) composite.getGlyphForIndex(seqno, true);
													if (let.code_point == 0)
													{
														let.glyphIndex = seqno;
													}
													let.alignment = 0;
													let.original_word = this;
													push_back(let);
													idx++;
												}
												// Measured with no previous node, so the first glyph
												// gets no word-break kerning.
												calculateWidth(rc, null);
												recalculateWidth();
											}
										}
									}
								}
							}
						}
					}
					catch (Exception ex)
					{
						Logger.getLogger().warning(ex);
					}
				}
			}
			catch (Exception ex)
			{
				Logger.getLogger().warning("exception in shaping " + ex.Message, ex);
			}
		}

		protected virtual bool getKeepTextObjects()
		{
			return getInsideABasicLink();
		}

		/// <summary>
		/// The float is truncated to int before it is added to each letter's alignment, so 2.7 adds
		/// 2.
		/// </summary>
		public virtual void expandNonSpacesBy(float increase)
		{
			if (_children != null)
			{
				foreach (Letter letter in _children)
				{
					letter.alignment += (int) increase;
				}
			}
		}

		/// <summary>
		/// Widens only the first letter and the run's stored width by the same amount, and returns
		/// the amount, or 0 when there are no letters.
		/// </summary>
		public override int expandFirstCharBy(int increase)
		{
			if (_children != null && _children.size() > 0)
			{
				Letter p = (Letter) _children.first();
				p.alignment += increase;
				allocation_inline_progression_dimension += increase;
				return increase;
			}
			return 0;
		}

		public void clearchars()
		{
			if (_children != null)
			{
				_children.clear();
			}
		}

		public override string ToString()
		{
			char[] letters = getCharactersInArray();
			return new string(letters, 0, letters.Length);
		}

		/// <summary>
		/// Clones without cloning the children, then gives the copy a new empty child list. The
		/// result keeps this node's attributes and source but has no letters, ready to receive
		/// overflow.
		/// </summary>
		public PCDATA getCopyWithSameSourceAndAttributes()
		{
			setCloneChildren(false);
			PCDATA newpcdata = (PCDATA) this.Clone();
			setCloneChildren(true);
			newpcdata._children = new GenericList(); //has to use generic list, or the clone method in the next line does not work
			newpcdata.setCloneChildren(true);
			return newpcdata;
		}

		/// <returns>
		/// the overflow
		/// </returns>
		public virtual PCDATA shrinkAndReturnOverflow_NoHyphens(RenderingContext rc, int mps, bool forced)
		{
			// Keeps the letters that fit strictly inside mps and moves the rest into the returned
			// copy. A letter that would bring the remaining width to exactly zero also overflows.
			// Example with widths 10, 10, 10 and mps 25: 25-10=15 keeps one, 15-10=5 keeps two,
			// 5-10 stops, so two letters stay and one overflows.
			PCDATA container = getCopyWithSameSourceAndAttributes();
			int remaining = mps;
			int to_index = 0;
			if (GenericList.empty(_children))
			{
				container.recalculateWidth();
			}
			else
			{
				int letter_width;

				foreach (Letter letter in _children)
				{
					letter_width = letter.getWidth();
					if (remaining - letter_width <= 0)
					{
						break;
					}
					remaining -= letter_width;
					to_index++;
				}

				// _children becomes the first to_index letters. The old list then has those
				// removed, leaving only the overflow to hand to the container.
				GenericList overflows = _children;
				_children = overflows.subset(new ListSelectorFirstN(to_index));
				overflows.RemoveRange(0, to_index);

				container.add_range(overflows);
				container.recalculateWidth();
			}
			// Re-measures this node with its shortened letter list and no previous node.
			calculateWidth(rc, null); //updates this and container widths
			return container;
		}

		public void append(string s)
		{
			if (s == null)
				return ;

			for (int i = 0;i < s.Length;i++)
			{
				push_back(s[i]);
			}
		}

		public void append(char ch)
		{
			push_back(ch);
		}

		public void deleteLastchar()
		{
			if (_children != null)
			{
				_children.remove_last();
			}
		}

		/// <summary>
		/// Adds the increase to every letter's alignment except the first, and to the stored width.
		/// Example with four letters and increase 2: three letters change, so 6 is added and
		/// returned.
		/// </summary>
		public override int increaseWidthOfEachCharExceptFirst(int increase)
		{
			if (_children == null || _children.size() < 1)
			{
				return 0;
			}
			int add = 0;
			bool first = true;
			foreach (Letter l in _children)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					l.alignment += increase;
					add += increase;
				}
			}
			allocation_inline_progression_dimension += add;
			return add;
		}

		/// <summary>
		/// Changes only the letters' alignments, not the stored width. It returns increase times
		/// the letter count, for example 3 letters at 2 gives 6.
		/// </summary>
		public int increaseWidthOfEachChar(int increase)
		{
			if (_children == null || _children.size() < 1)
			{
				return 0;
			}
			int add = 0;
			foreach (Letter l in _children)
			{
				l.alignment += increase;
				add += increase;
			}
			return add;
		}

		/// <summary>
		/// Also true for an empty run, because there is no non-whitespace letter to disprove it.
		/// </summary>
		public override bool getIsWhitespace()
		{
			if (_children != null && _children.size() > 0)
			{
				foreach (Letter l in _children)
				{
					if (! l.getIsWhiteSpace())
					{
						return false;
					}
				}
			}
			return true;
		}

		public virtual bool mustBeRendered()
		{
			return false;
		}

		/// <summary>
		/// True only for a run of exactly one letter that is '.'.
		/// </summary>
		public bool isPeriod()
		{
			if (_children == null || _children.size() != 1)
			{
				return false;
			}
			Letter letter = (Letter) _children.first();
			if (letter.code_point == '.')
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Text objects are collected only while getKeepTextObjects is true, which here means the
		/// word is inside a basic link. The list is created on first use.
		/// </summary>
		public void addTextObjectIfKeeping(TextObject text_object)
		{
			if (! getKeepTextObjects())
			{
				return ;
			}
			if (_text_objects_created_by_this_word == null)
			{
				_text_objects_created_by_this_word = new GenericList();
			}
			_text_objects_created_by_this_word.push_back(text_object);
		}

		public GenericList getTextObjects()
		{
			return _text_objects_created_by_this_word;
		}

		/// <summary>
		/// The clone gets its own list object holding this node's letters. It also gets a fresh
		/// empty text-object list when this node has one, so recorded text objects are not shared.
		/// </summary>
		public override object Clone()
		{
			setCloneChildren(false);
			PCDATA clone = (PCDATA) base.Clone();
			setCloneChildren(true);
			if (_text_objects_created_by_this_word != null)
			{
				clone._text_objects_created_by_this_word = new GenericList();
			}
			clone._children = new GenericList(_children);
			return clone;
		}

		/// <summary>
		/// Unlike the overload above, this stores each resolved type on its letter, which
		/// getBidiTypes later reads. It returns true only if some letter is AL.
		/// </summary>
		public bool appendBidiTypes(RenderingContext rc)
		{
			// This does not take into account any embeddings that may occur
			if (_children == null || _children.size() == 0)
			{
				return false;
			}

			bool has_bidiness = false;
			BidiTypeResolver resolver = rc.getBidiTypeResolver();
			foreach (Letter l in _children)
			{
				l.bidi_type = resolver.getType(l.code_point);
				if (l.bidi_type == BidiType.AL)
				{
					has_bidiness = true;
				}
			}
			return has_bidiness;
		}

		private bool _needsShaping;

		public void setNeedsShaping(bool v)
		{
			_needsShaping = v;
		}

		public bool getNeedsShaping()
		{
			return this._needsShaping;
		}

		/// <summary>
		/// The whole reduction is charged to the first letter's compression and to the stored
		/// width. For example, amount 5 lowers both by 5.
		/// </summary>
		public void reduceWidthBy(int amount)
		{
			if (_children != null && _children.size() > 0)
			{
				Letter p = (Letter) _children.first();
				p.compression -= amount;
				allocation_inline_progression_dimension -= amount;
			}
		}

		public char[] getCharactersInArray()
		{
			if (_children == null)
			{
				return new char[0];
			}
			int length = _children.size();
			char[] chars = new char[length];
			int idx = 0;
			foreach (Letter l in _children)
			{
				chars[idx++] = l.code_point;
			}
			return chars;
		}

		/// <returns> a linked list
		/// </returns>
		public GenericList getLetters()
		{
			return _children;
		}

		/// <summary>
		/// Writes the bidi types already stored on the letters, together with their characters,
		/// starting at index, and returns the next free index. The caller must size both arrays to
		/// hold every letter.
		/// </summary>
		public int getBidiTypes(BidiType[] ar, char[] characters, int index)
		{
			if (_children != null)
			{
				foreach (Letter ch in _children)
				{
					ar[index] = ch.bidi_type;
					characters[index] = ch.code_point;
					index++;
				}
			}
			return index;
		}

		private eWhitespaceCollapse _whiteSpaceCollapse = eWhitespaceCollapse.unknown;

		/// <summary>
		/// Resolved once from a boolean property, true giving collapse and false giving preserve,
		/// then cached for later calls.
		/// </summary>
		public eWhitespaceCollapse getWhitespaceCollapse()
		{
			if (_whiteSpaceCollapse == eWhitespaceCollapse.unknown)
			{
				if (this.get((short) 113).getBool())
				{
					_whiteSpaceCollapse = eWhitespaceCollapse.collapse;
				}
				else
				{
					_whiteSpaceCollapse = eWhitespaceCollapse.preserve;
				}
			}
			return _whiteSpaceCollapse;
		}

		/// <summary>
		/// Cached after the first call. Only the exact string "preserve" counts; any other value
		/// gives false.
		/// </summary>
		public bool getWhitespaceTreatmentIsPreserve()
		{
			if (_white_space_treatment_is_preserve == TriState.uninited)
			{
				string s = this.get((short) 109).getString(this);
				if ("preserve".Equals(s))
				{
					_white_space_treatment_is_preserve = TriState.tru;
				}
				else
				{
					_white_space_treatment_is_preserve = TriState.flse;
				}
			}
			return _white_space_treatment_is_preserve == TriState.tru;
		}

		public override void accept(IVisitor visitor)
		{
			visitor.push(this);
			visitor.visit(this);
			visitor.pop();
		}

		/// <summary>
		/// Capitalize uppercases only the first letter of the run. Uppercase and lowercase apply to
		/// every letter, and any other effect changes nothing.
		/// </summary>
		public void transform(eTextTransform effect)
		{
			if (_children == null || _children.empty())
			{
				return ;
			}

			Letter l;
			switch (effect)
			{
				default:
					return ;

				case eTextTransform.capitalize:
					l = (Letter) _children.first();
					l.transform(eTextTransform.uppercase);
					break;

				case eTextTransform.uppercase:
				case eTextTransform.lowercase:
					foreach (Letter letter in _children)
					{
						letter.transform(effect);
					}
					break;
			}
		}

		public override bool empty()
		{
			return GenericList.empty(_children);
		}

		public void translateUnicodeCharsToAscii(RenderingContext rc)
		{
			if (GenericList.empty(_children))
			{
				return ;
			}
			ILogicalFont font = rc.getFont(getFontHandle());
			foreach (Letter letter in _children)
			{
				// Only code points above 256 are translated. A translated result of 0 means there
				// is no equivalent, and the letter is left as 0 after the warning.
				if (letter.code_point > 256)
				{
					char unicode = letter.code_point;
					letter.code_point = UnicodeToAnsiTranslator.translate(letter.code_point);
					if (letter.code_point == 0)
					{
						Logger.getLogger().warning("Cannot find ansi equivalent for unicode character '0x" + Convert.ToString((int) unicode, 16) + "' in font '" + font.getBaseFont() + "'");
					}
					else
					{
						int width = font.getWidthOf(letter.code_point, 0, 12.0f);
						// When the translated character has no width in this font and the original
						// was code point 8226, code point 183 is used instead.
						if (width == 0 && unicode == 8226)
						{
							letter.code_point = ((char) 183);
						}
					}
				}
			}
		}

		public override string getDescriptionForErrorMessages()
		{
			// override for descriptive exceptions where this pcdata has no property source
			return "pcdata";
		}

		public virtual string extractTextFromChildElements()
		{
			StringBuilder str = new StringBuilder();
			if (!empty())
			{
				foreach (Letter l in _children)
				{
					str.Append(l.code_point);
				}
			}
			return str.ToString();
		}

		/// <summary>
		/// A run that is exactly one of the characters ".)]}!," reports true, so such a single
		/// punctuation mark asks to be forced onto the current line.
		/// </summary>
		public override bool getTryAndForceOntoLine()
		{
			if (empty())
			{
				return false;
			}
			if (_children.size() != 1)
			{
				return false;
			}
			if (_children.first() is Letter)
			{
				Letter l = (Letter) _children.first();
				string forceCharacters = ".)]}!,";
				if (forceCharacters.IndexOf(l.code_point) >= 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <returns>
		/// the overflow
		/// </returns>
		public virtual PCDATA shrinkAndReturnOverflow_Hyphenate(RenderingContext rc, int mps, bool forced)
		{
			// Like the no-hyphen split, but the cut is moved back to just after the last hyphen
			// among the letters that fit. Example: "ab-cd" with widths of 10 and mps 45 fits four
			// letters, the hyphen is at index 2, so the cut becomes min(3, 4)=3, keeping "ab-" and
			// overflowing "cd".
			PCDATA container = getCopyWithSameSourceAndAttributes();
			int remaining = mps;
			int to_index = 0;
			int to_hyphenate_index = 0;
			if (GenericList.empty(_children))
			{
				container.recalculateWidth();
			}
			else
			{
				int letter_width;
				int to_index_t = 0;
				foreach (Letter letter in _children)
				{
					letter_width = letter.getWidth();
					if (remaining - letter_width <= 0)
					{
						break;
					}
					remaining -= letter_width;
					to_index++;
					if (letter.getTreatAsHyphen())
					{
						// Records the index of the latest hyphen-like letter that fits. A hyphen
						// at index 0 cannot be told apart from "none" by the check below, so it
						// never moves the cut.
						to_hyphenate_index = to_index_t;
					}
					to_index_t++;
				}

				if (to_hyphenate_index > 0)
				{
					to_index = Math.Min(to_hyphenate_index + 1, to_index);
				}
				GenericList overflows = _children;
				_children = overflows.subset(new ListSelectorFirstN(to_index));
				overflows.RemoveRange(0, to_index);


				container.add_range(overflows); // just reference not clone
				container.recalculateWidth();
			}
			calculateWidth(rc, null); //updates this and container widths
			return container;
		}

		/// <summary>
		/// Sums unkerned glyph widths at the font size, falling back to a property's point size
		/// when the size is still 0. Explicitly specified widths take priority, and an empty run
		/// yields default AutoData.
		/// </summary>
		public override AutoData getCalculateAutoDataImpl(RenderingContext rc, int depth)
		{
			AutoData ad = new AutoData();
			if (checkForSpecifiedWidths(ad))
			{
				return ad;
			}

			if (empty())
			{
				return ad;
			}

			int count = _children.size();
			ILogicalFont font = rc.getFont(getFontHandle());
			if (font == null && this._rc != null)
			{
				IFontFactory ifact = this._rc.getFontFactory();
				font = ifact.getFont(this);
			}

			float fontsize = getFontSize();
			if (fontsize == 0.0f)
			{
				fontsize = get((short) 66).getPts(this);
			}

			float s = 0;
			if (font != null && ! GenericList.empty(_children))
			{
				foreach (Letter val in _children)
				{
					s += font.getWidthOf(val.code_point, 0, fontsize);
				}
			}

			// The whole run counts as a single word, so the total width and the longest-word width
			// get the same sum, truncated to int.
			ad.all_words_mps = (int) s;
			ad.longest_word_mps = (int) s;
			return ad;
		}

		/// <summary>
		/// Needs the node's stored rendering context. Without one it returns false even if the
		/// letters would need bidi.
		/// </summary>
		public override bool getRequiresBidi()
		{
			if (empty())
			{
				return false;
			}
			if (_rc == null)
			{
				return false;
			}
			BidiTypeResolver bidi_type_resolver = _rc.getBidiTypeResolver();
			foreach (Letter letter in _children)
			{
				if (bidi_type_resolver.requiresBidi(letter.code_point))
				{
					return true;
				}
			}
			return false;
		}
	}

	//------------------------------------

	/// <summary>
	/// PCDATA children that all have the same style
	/// </summary>
	internal class FOCharacter : PCDATA
	{
		public FOCharacter(RenderingContext rc) : base(rc)
		{
		}
	}

	//------------------------

	/// <summary>
	/// mimics the output of dom.document.removeChild(child), to allow for obtaining undefined style properties from parents, whilst introducing a new node
	/// </summary>
	internal class FOWrapper_InlineLevel : FOInline
	{
		public FOWrapper_InlineLevel(RenderingContext rc) : base(rc)
		{
		}
		/// <summary>
		/// this is for when an SVG has to import a foreign object
		/// </summary>
		public override bool getRenderEvenIfEmpty()
		{
			//the only instance where an object cannot render any content, yet has height/width (yes I know you can display an empty box, but nobody uses it). Images cannot have children, svg _image definitions have a single member to allow for the inclusion of itself, and has a height and width). For consistency we must make it impossible to remove an empty replaced object 
			if (getHasProperty(215) || getHasProperty(224))
			{
				return true;
			}
			return base.getRenderEvenIfEmpty();
		}
	}


	//--------------

	/// <summary>
	/// Inline anchor for a footnote, carrying the footnote number
	/// </summary>
	internal class FOInlineFootnoteAnchor : FOInline
	{
		/// <summary>
		/// Set only by the constructor and exposed read-only.
		/// </summary>
		private int _footnoteNumber;
		public FOInlineFootnoteAnchor(RenderingContext rc, int number): base (rc)
		{
			_footnoteNumber = number;
		}

		public override bool getRenderEvenIfEmpty()
		{
			return true;
		}

		public int getFootnoteNumber()
		{
			return _footnoteNumber;
		}
	}

	//--------------

	/// <summary>
	/// A FOInline that is left empty, but needed for some innovative page number references which can only be resolved after pagination. This is a single text object because all its children will have the same bookmark-ref name.
	/// </summary>
	internal class FOInlineIdAnchor : FOInline
	{
		public FOInlineIdAnchor(RenderingContext rc): base (rc)
		{
		}
	}

	//---------------

	internal abstract class PCDATA_WordBreakBase : PCDATA, IPDFWritable
	{
		public PCDATA_WordBreakBase(RenderingContext rc, float fontSize, LogicalPage page) : base(rc, fontSize, page)
		{
		}

		public PCDATA_WordBreakBase(RenderingContext rc) : base(rc)
		{
		}

		/// <summary>
		/// Word breaks always count as whitespace and ignore non-space expansion, whatever letters
		/// they hold.
		/// </summary>
		public override bool getIsWhitespace()
		{
			return true;
		}

		public override void expandNonSpacesBy(float increase)
		{
		}

		public override IPDFWriter getWriter()
		{
			return WriterFactory.wordBreakWriter;
		}
	}

	//---------------------

	internal class PCDATA_WordBreak : PCDATA_WordBreakBase, IExtractable
	{
		/// <summary>
		/// Multiplier applied by recalculateWidth below. It defaults to one space.
		/// </summary>
		public int space_count = 1;
		public PCDATA_WordBreak(RenderingContext rc, float _fs, LogicalPage page) : base(rc, _fs, page)
		{
		}

		/// <summary>
		/// Cache for getShouldCreateTextObject. It stays uninited until the first call.
		/// </summary>
		private TriState _needsToBeWritten;

		public PCDATA_WordBreak(RenderingContext rc) : base(rc)
		{
		}

		/// <summary>
		/// edge conditions are rendered onto these items, and they may need to be simulated (and become visible) where there are word breaks
		/// </summary>
		public override bool getShouldCreateTextObject()
		{
			// True when any of the three decoration properties holds underline, overline or
			// line-through, so a decoration can continue across the gap. The properties are
			// checked in that order and the answer is cached.
			if (_needsToBeWritten == TriState.uninited)
			{
				string s = get((short) 118).getString(this);
				if ("underline".Equals(s))
				{
					_needsToBeWritten = TriState.tru;
				}
				else
				{
					s = get((short) 119).getString(this);
					if ("overline".Equals(s))
					{
						_needsToBeWritten = TriState.tru;
					}
					else
					{
						s = get((short) 120).getString(this);
						if ("line-through".Equals(s))
						{
							_needsToBeWritten = TriState.tru;
						}
						else
						{
							_needsToBeWritten = TriState.flse;
						}
					}
				}
			}
			return _needsToBeWritten == TriState.tru;
		}

		public override int recalculateWidth()
		{
			base.recalculateWidth();
			// Multiplies the summed letter width by space_count. For example, a space of width 250
			// with space_count 3 gives 750.
			allocation_inline_progression_dimension *= space_count;
			return allocation_inline_progression_dimension;
		}
	}

	//------------------ 

	/// <summary>
	/// some PCDATA_WordBreak subclasses render characters that would otherwise return the width of a whitespace in the current font
	/// </summary>
	internal class PCDATA_ZeroWidthElement : PCDATA_WordBreak
	{
		public PCDATA_ZeroWidthElement(RenderingContext rc) : base(rc)
		{
		}

		/// <summary>
		/// we don't want kerning effecting breaks inside words
		/// </summary>
		public override int recalculateWidth()
		{
			// The width is always 0 and no letter is summed, so kerning and glyph widths never
			// reach the line.
			allocation_inline_progression_dimension = 0;
			return allocation_inline_progression_dimension;
		}

		public override bool getShouldCreateTextObject()
		{
			return false;
		}

		public override string extractTextFromChildElements()
		{
			return "";
		}
	}
	//---------------

	/// <summary>
	/// These float anchors can only exist on inline level, otherwise they cannot know wether they are underlined, etc...
	/// </summary>
	internal class FOFloatAnchor_InlineLevel : PCDATA_ZeroWidthElement, IFloatAnchor, IPDFWritable, AZeroHeightElement
	{
		/// <summary>
		/// The float this anchor carries. It stays null until setFloat is called, and
		/// addAssociatedFloatToContainingNRA does nothing while it is null.
		/// </summary>
		private FOFloatBase _float;
		private bool _isPlaced;

		public FOFloatAnchor_InlineLevel(RenderingContext rc) : base(rc)
		{
		}

		public FOFloatBase getFloat()
		{
			return _float;
		}

		public override bool getIsWhitespace()
		{
			return false;
		}

		public bool getIsPlaced()
		{
			return _isPlaced;
		}

		public void setIsPlaced(bool placed)
		{
			this._isPlaced = placed;
		}

		public override bool getAllowsText()
		{
			return false;
		}

		public override bool getShouldCreateTextObject()
		{
			return false; // This is in place of PCBDATA_WordBreak's version, which may return true, we do not want to create a text object for this element
		}

		public override bool getCanContainInlineLevelChildren()
		{
			return true;
		}

		public void setFloat(FOFloatBase flot)
		{
			_float = flot;
		}

		public override void calculateWidth(RenderingContext rc, InlineLevelNode previousOnLine)
		{
			// Both the allocation and content widths are forced to 0, and the letters are never
			// measured.
			allocation_inline_progression_dimension = content_inline_progression_dimension = 0;
		}

		/// <summary>
		/// Offers the float to the stack's current reference area. It returns that area's answer,
		/// or false when there is no area or no float.
		/// </summary>
		public override bool addAssociatedFloatToContainingNRA(AreaStack stack)
		{
			ObjectWithAttributes owa = stack.getReferenceArea();
			if (owa != null && _float != null)
			{
				bool floats_allowed = owa.addFloatToReferenceArea(_float);
				return floats_allowed;
			}
			return false;
		}

		public override IPDFWriter getWriter()
		{
			// Writes nothing when output is produced.
			return NullWriter.getInstance();
		}
	}

	//--------------

	/// <summary>
	/// A float anchor that exists on block level - these can be underlined, but not surrounded by a border element, because they don't know which border context they are in - inline or block.
	/// </summary>
	internal class FOFloatAnchor_BlockLevel : FOBlock, IFloatAnchor
	{
		private FOFloatBase _float;
		private bool _isPlaced;

		public FOFloatAnchor_BlockLevel(RenderingContext rc) : base(rc)
		{
		}


		public bool getIsPlaced()
		{
			return _isPlaced;
		}

		public void setIsPlaced(bool placed)
		{
			this._isPlaced = placed;
		}

		public void setFloat(FOFloatBase flot)
		{
			_float = flot;
		}

		public FOFloatBase getFloat()
		{
			return _float;
		}

		public override bool getAllowsText()
		{
			return false;
		}

		public override bool getCanContainInlineLevelChildren()
		{
			return false;
		}

		public override bool getCanContainBlockLevelChildren()
		{
			return false;
		}
	}

	internal class SizingMPS
	{
		/// <summary>
		/// Sizes are in the same units as the mps widths used above. min and optimum start at 0 and
		/// max starts at int.MaxValue.
		/// </summary>
		public int min;
		public int max;
		public int optimum;
		public int raw_value;
	 
		public SizingMPS()
		{
			min = 0;
			optimum = 0;
			max = int.MaxValue; //rquired for defaulting largest column size
		}

		/// <summary>
		/// Pins min, optimum and max to one value. raw_value is left unchanged.
		/// </summary>
		public void setAll(int mps)
		{
			min = optimum = max = mps;
		}
	}

	internal class SizingMPS_Width : SizingMPS
	{
		public SizingMPS_Width()
		{
		}
	}

	internal class SizingMPS_Height : SizingMPS
	{
		public SizingMPS_Height()
		{
		}
	}

}
