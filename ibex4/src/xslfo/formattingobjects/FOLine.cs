/*
 * Represents one line of formatted text as two ordered lists, inlines and words. Adding inlines or
 * words adds their inline-progression widths into area_inlineProgressionDimension and merges their
 * dynamic-content flags into the line's flag; words are also reparented to the line and get traits
 * from the line's orientation. The trimming methods subtract the widths of the word breaks they
 * remove, and recalculateWidth rebuilds the total from the words alone. align compares that total
 * with the width left after text indent and hands any spare space to the rendering context's
 * Justifier; the flags set by setFirstLastFlags decide whether text-align or text-align-last is
 * used.
 */
using System;
using pml.colors;
using torbera.constants;
using xslfo.collections;
using xslfo.constants;
using xslfo.destinations.pdf.writers;
using xslfo.interfaces;
using xslfo.logical;
using xslfo.renderer;
using xslfo.utils;
using xslfo.utils.traits;
using xsltdotnet;
using xsltdotnet.xpath;

namespace xslfo.formattingobjects
{
	internal class FOLine : ObjectWithContent, ACompositeChild, Estimateable, ICloneable, IPDFWritable, IVisitable
	{
		public FOLine(RenderingContext rc) : base(rc)
		{
		}

		public GenericList getWords()
		{
			return _words;
		}

		public void setWords(GenericList words)
		{
			_words = words;
		}

		public override object Clone()
		{
			// base.Clone supplies the copy, and its list references are then replaced with clones
			// of this line's lists, so the two lines do not hold the same list objects.
			FOLine o = (FOLine) base.Clone();
			if (_inlines != null)
			{
				o._inlines = (GenericList) _inlines.Clone();
			}
			if (_words != null)
			{
				o._words = (GenericList) _words.Clone();
			}
			return o;
		}

		public bool isAbsolutelyPositioned()
		{
			return false;
		}

		public void setFirstLastFlags(bool isFirst, bool isLast)
		{
			_isFirstInParagraph = isFirst;
			_isLastInParagraph = isLast;
		}

		public void append(FOInline inline)
		{
			if (inline != null)
			{
				_inlines.Add(inline);
				// The width is added whatever its sign, unlike push_back and push_front, which
				// skip widths that are zero or negative.
				area_inlineProgressionDimension += inline.area_inlineProgressionDimension;
				setHasDynamicContent(getHasDynamicContent() || inline.getHasDynamicContent());
			}
		}

		public void push_back(FOWord word)
		{
			if (word != null)
			{
				word.setParent(this);
				_words.push_back(word);
				// Only positive widths grow the line; a word of width 0 or less is stored but
				// leaves the total unchanged.
				if (word.area_inlineProgressionDimension > 0)
				{
					area_inlineProgressionDimension += word.area_inlineProgressionDimension;
				}
				// Once the line is marked dynamic it stays so; the flag is only read from the word
				// while it is still false, which gives the same result as an OR.
				bool hdc = getHasDynamicContent();
				if (!hdc)
				{
					setHasDynamicContent(word.getHasDynamicContent());
				}
				// Traits are computed after the word is parented, using this line's current
				// orientation; a later orientation change needs calculateTraitsRecursively.
				word.calcTraits(this.traits_orientation);
			}
		}

		public void push_front(FOWord word)
		{
			if (word != null)
			{
				word.setParent(this);
				_words.push_front(word);
				if (word.area_inlineProgressionDimension > 0)
				{
					area_inlineProgressionDimension += word.area_inlineProgressionDimension;
				}
				bool hdc = getHasDynamicContent();
				if (!hdc)
				{
					setHasDynamicContent(word.getHasDynamicContent());
				}
				word.calcTraits(this.traits_orientation);
			}
		}

		public void prepend(FOWord word)
		{
			if (word != null)
			{
				word.setParent(this);
				// Same as push_front except the width is added even when it is zero or negative.
				_words.Insert(0, word);
				area_inlineProgressionDimension += word.area_inlineProgressionDimension;
				setHasDynamicContent(getHasDynamicContent() || word.getHasDynamicContent());
				word.calcTraits(this.traits_orientation);
			}
		}

		public void addInlineAtStart(FOInline inline)
		{
			if (inline != null)
			{
				_inlines.Insert(0, inline);
				area_inlineProgressionDimension += inline.area_inlineProgressionDimension;
				setHasDynamicContent(getHasDynamicContent() || inline.getHasDynamicContent());
			}
		}

		public FOLine addText(string s)
		{
			if (s != null)
			{
				var inline = new FOInline(_r);
				inline.setText(s);
				append(inline);
			}

			return this;
		}

		public GenericList getInlines()
		{
			return _inlines;
		}

		public void align(RenderingContext rc, int mps)
		{
			string textAlign = getTextAlignConsideringWritingMode();
			eHorizontal halign = HorizontalAlignment.translate(this, textAlign);
			// Example: mps 100000 and text indent 5000 give 95000 available; with a line width of
			// 90000, extra is 5000 and alignment goes ahead.
			int maximumLineWidth = mps - _textIndent;

			int extra = maximumLineWidth - area_inlineProgressionDimension;

			// A line that is full or overflowing (extra 0 or less) is left exactly as laid out.
			if (extra <= 0)
				return; // no alignment required

			Justifier j = rc.getJustifier();

			// For lines other than the paragraph's last, only right, center and justified move
			// anything; any other alignment leaves words at the start edge.
			if (! _isLastInParagraph)
			{
				if (halign == eHorizontal.right)
				{
					j.rightAlign(rc, maximumLineWidth, this);
				}
				else if (halign == eHorizontal.center)
				{
					j.centerAlign(rc, maximumLineWidth, this);
				}
				else if (halign == eHorizontal.justified)
				{
					j.justify(rc, maximumLineWidth, _isFirstInParagraph, this);
				}
			}
			else
			{
				// The last line follows text-align-last instead; "relative" copies text-align,
				// except that justify becomes start so the final line is not stretched.
				string tla = get(eAreaAttributeCodes.area_text_align_last).getString(this);
				if ("relative".Equals(tla))
				{
					string ta = getTextAlignConsideringWritingMode();
					if ("justify".Equals(ta))
					{
						tla = "start";
					}
					else
					{
						tla = ta;
					}
				}
				// Start and left need no change because words are already placed from the start
				// edge.
				if ("start".Equals(tla) || "left".Equals(tla))
				{
					// do nothing
				}
				else if ("center".Equals(tla))
				{
					j.centerAlign(rc, maximumLineWidth, this);
				}
				else if ("end".Equals(tla) || "right".Equals(tla))
				{
					j.rightAlign(rc, maximumLineWidth, this);
				}
				else if ("justify".Equals(tla))
				{
					j.justify(rc, maximumLineWidth, _isFirstInParagraph, this);
				}
			}
		}

		public bool isEmpty()
		{
			return _inlines.isEmpty();
		}

		public bool hasNoWords()
		{
			return _words == null || _words.size() == 0;
		}

		public void deleteTrailingSpace()
		{
			// At most one word is removed, and only when the last word is a word break.
			if (_words.isEmpty() || _words.Count == 0)
				return;
			deleteWordIfWordBreak(_words.Count - 1);
		}

		private void deleteWordIfWordBreak(int index)
		{
			if (_words.isEmpty() || index >= _words.Count)
				return;
			// The cast assumes every entry in _words is an FOWord.
			var fw = (FOWord) _words[index];
			if (fw is FOWordBreakBase)
			{
				// The removed width is subtracted so the line width stays the sum of the remaining
				// words.
				area_inlineProgressionDimension -= fw.area_inlineProgressionDimension;
				_words.RemoveAt(index);
			}
		}

		public void deleteLeadingSpace()
		{
			deleteWordIfWordBreak(0);
		}

		public float getFontSizeOfLastWord()
		{
			// An empty line has no word to ask, so the line's own font-size attribute is used.
			if (_words.isEmpty() || _words.Count == 0)
			{
				return get(eAreaAttributeCodes.area_font_size_in_pts).getPts(this);
			}
			var w = (FOWord) _words.last();
			return w.getCachedFontSize();
		}

		public void setWriteDeferredObjects(bool _arg)
		{
			_writeDeferredObjects = _arg;
		}

		public int recalculateWidth()
		{
			// The total is rebuilt from each word's freshly calculated width; inlines do not
			// contribute here.
			area_inlineProgressionDimension = 0;
			foreach (FOWord w in _words)
			{
				int rw = w.recalculateWidth();
				area_inlineProgressionDimension += rw;
			}
			return area_inlineProgressionDimension;
		}

		public void removeLeadingSpaces()
		{
			if (_inlines.isEmpty())
				return;

			// Only the first inline is trimmed; spaces inside later inlines are kept.
			var first = (FOInline) _inlines.first();
			first.removeLeadingSpaces();
		}

		public void removeTrailingLineBreaks()
		{
			// The Count > 1 test keeps at least one inline, so a line made only of line breaks
			// keeps its last one.
			while (_inlines.Count > 1 && _inlines.last() is FOInlineLineBreak)
			{
				_inlines.RemoveAt(_inlines.Count - 1);
			}
		}

		public void deleteTrailingSpaces()
		{
			//first find a space from the end
			while (_words != null && !_words.isEmpty())
			{
				var last = (FOWord) _words.last();
				if (last is FOWordBreakBase)
				{
					area_inlineProgressionDimension -= last.area_inlineProgressionDimension;
					_words.RemoveAt(_words.Count - 1);
				}
				else
				{
					return;
				}
			}
		}

		public bool getWriteDeferredObjects()
		{
			return _writeDeferredObjects;
		}

		public int CountInlines()
		{
			return _inlines == null ? 0 : _inlines.Count;
		}

		public int CountWords()
		{
			return _words == null ? 0 : _words.Count;
		}

		public FOWord getLastWord()
		{
			return (_words == null || _words.Count == 0) ? null : (FOWord) _words.last();
		}

		#region Estimateable

		public void calculateTraitsRecursively(RenderingContext rc, eReferenceOrientation orientation)
		{
			calcTraits(orientation);

			foreach (FOInline i in _inlines)
			{
				// Inlines only get their rotation here; full traits are computed for the line and
				// its words.
				i.traits_orientation = i.calculateRotation(orientation);
			}

			if (_words == null)
				return;
			foreach (FOWord w in _words)
			{
				w.calcTraits(orientation);
			}
		}

		public bool containsDeferringWords()
		{
			if (_words.isEmpty())
			{
				return false;
			}

			for (int i = 0; i < _words.Count; i++)
			{
				// Returns on the first word that implements IsWordWhichShouldBeDeferred.
				if (_words[i] is IsWordWhichShouldBeDeferred)
				{
					return true;
				}
			}
			return false;
		}

		public int getCountOfWhiteSpaceWords()
		{
			int cnt = 0;
			foreach (FOWord o in _words)
			{
				if (o.isWhiteSpace())
					cnt++;
			}
			return cnt;
		}

		/// <summary>
		/// Each whitespace word shrinks by the same amount, so the line narrows by amount times
		/// getCountOfWhiteSpaceWords().
		/// </summary>
		public void reduceWidthOfEachSpaceWordBy(int amount)
		{
			foreach (FOWord o in _words)
			{
				if (o.isWhiteSpace())
					o.reduceWidthBy(amount);
			}
		}

		public override void dumpPosition()
		{
			GenericList words = getWords();
			// Words are dumped when present; inlines are used only for a line with no words.
			if (words != null && words.Count > 0)
			{
				foreach (ObjectWithAttributes o in _words)
				{
					o.dumpPosition();
				}
			}
			else
			{
				GenericList inlines = getInlines();
				if (inlines != null)
				{
					foreach (ObjectWithAttributes o in _inlines)
					{
						o.dumpPosition();
					}
				}
			}
		}

		public bool willAnyContentFitInWithoutForcing(int mps)
		{
			// Only the line's block-progression height is compared with mps.
			return(area_blockProgressionDimension <= mps);
		}

		public override void offsetChildren(int x, int y)
		{
			foreach (FOWord w in _words)
			{
				w.offsetObjectAndChildren(x, y);
			}
		}

		public int getEstimatedDepth()
		{
			// The depth estimate is the font size converted with getMps, not a measured line
			// height.
			return get(eAreaAttributeCodes.area_font_size_in_pts).getMps(this);
		}

		public int getEstimatedCharCount()
		{
			var cnt = 0;
			if (_inlines != null)
			{
				foreach (FOInline i in _inlines)
				{
					cnt += i.getEstimatedCharCount();
				}
			}
			return cnt;
		}

		public bool canBeSplit(GetAreaContext context)
		{
			return false;
		}

		#endregion

		public void setContainingReferenceAreaOfWords(ObjectWithAttributes refArea)
		{
			if (_words != null)
			{
				foreach (FOWord w in _words)
				{
					if (w is FOWordLeader)
					{
						var wl = (FOWordLeader) w;
						wl.setContainingRefAreaStartEdge(refArea.area_content_x);
					}
				}
			}
		}

		public void setDeferrmentAdjustment(int adjustment)
		{
			if (_words != null)
			{
				foreach (FOWord w in _words)
				{
					if (w is FOWordLeader)
					{
						var wl = (FOWordLeader) w;
						wl.setDeferrmentAdjustment(adjustment);
					}
				}
			}
		}

		public void performPostLayoutExpansionAndAlignmentOfChildren(RenderingContext rc)
		{
		}

		/*applies to tables*/

		public void getLengthOfLongestLineForTableAutoFormat(MinContent mc)
		{
			// Under white-space no-wrap the line cannot break, so its whole length also becomes a
			// minimum column width.
			bool no_wrap = false;
			if ("no-wrap".Equals(get(eAreaAttributeCodes.area_white_space).getString(this)))
			{
				no_wrap = true;
			}
			if (_words != null && _words.size() > 0)
			{
				var len = 0;
				foreach (FOWord w in _words)
				{
					float size = w.getCachedFontSize();
					// Rough width is letters times font size times 1000; for example, 10 letters
					// at 12 pt give 120000.
					var width = (int) (w.getLetterCount()*size*1000f);
					len += width;
				}
				// contentWidth keeps the longest line seen across all calls with the same
				// MinContent.
				mc.contentWidth = Math.Max(mc.contentWidth, len);
				if (no_wrap)
				{
					mc.minWidth = Math.Max(mc.minWidth, len);
				}
			}
			else if (_inlines != null && _inlines.size() > 0)
			{
				var len = 0;
				foreach (FOInline i in _inlines)
				{
					float size = i.get(eAreaAttributeCodes.area_font_size_in_pts).getPts(i);
					var width = (int) (i.getLetterCount()*size*1000f);
					len += width;
				}
				mc.contentWidth = Math.Max(mc.contentWidth, len);
				if (no_wrap)
				{
					mc.minWidth = Math.Max(mc.minWidth, len);
				}
			}
		}

		public void getNestedFootnoteAnchorIds(GenericList here)
		{
			if (_words != null)
			{
				foreach (FOWord w in _words)
				{
					if (w is FOWordFootnoteAnchor)
					{
						var fa = (FOWordFootnoteAnchor) w;
						here.push_back(fa.getFootnoteNumber());
					}
				}
			}
		}

		public IPDFWriter getWriter()
		{
			return PDFLineWriter.instance();
		}

		public void setDeferredOffsetOnWords()
		{
			if (_words == null)
				return;
			foreach (FOWord word in _words)
			{
				// Each word records the line's current x and y as its deferred parent offset, so
				// these should be final before this is called.
				word.textarea_deferredParentX = area_x;
				word.textarea_deferredParentY = area_y;
				word.textarea_isdeferred = true;
			}
		}

		public int getImpliedIPD()
		{
			var max = 0;
			if (_words != null)
			{
				foreach (FOWord w in _words)
				{
					// The implied width is the widest single word, not the sum of the words.
					max = Math.Max(max, w.getImpliedIPD());
				}
			}
			return max;
		}

		public void accept(IVisitor visitor)
		{
			visitor.visit(this);
			// The line itself is always visited; its words are visited only by visitors that
			// implement IVisitInlineElements.
			IVisitInlineElements vfo = visitor as IVisitInlineElements;
			if (vfo != null && _words != null)
				_words.accept(visitor);
		}

		public bool isDeferred()
		{
			return _isDeferred;
		}

		public void setDeferred(bool defer)
		{
			_isDeferred = defer;
		}

		public void setTextIndent(int indent)
		{
			_textIndent = indent;
		}

		public int getTextIndent()
		{
			return _textIndent;
		}

		/// <summary>
		/// Subtracted from the available width in align.
		/// </summary>
		private int _textIndent;
		private bool _isDeferred = false;
		/// <summary>
		/// Both flags are set together by setFirstLastFlags and choose between text-align and
		/// text-align-last in align.
		/// </summary>
		private bool _isFirstInParagraph;
		private bool _isLastInParagraph;

		///<summary> should we write deferred objects to destination</summary>
		protected bool _writeDeferredObjects;

		/// <summary>
		/// Both lists start empty so that adding works without null checks; setWords can replace
		/// _words with null, which is why many methods test for null.
		/// </summary>
		private GenericList _inlines = new GenericList();
		private GenericList _words = new GenericList();
	}
}
