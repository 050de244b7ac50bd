/*
 * Holds one formatted line as an ordered list of inline nodes: words, spaces, leaders, markers and
 * images. It keeps the line's widths, alignment and word positions in step with that list. Words
 * enter through push_back or push_back_suppressing, which re-parent them and carry over the
 * dynamic-content flag. The trimming methods remove leading or trailing whitespace and subtract
 * its width from allocation_inline_progression_dimension. expandLeadersThenAlignThenPositionWords
 * chooses an alignment and lets the RenderingContext's Justifier set _alignment_offset.
 * positionWords then lays the children out from left to right starting at start_encroachment plus
 * that offset.
 */
using System;
using System.Collections;
using ibex4.collections;
using ibex4.constants;
using ibex4.destinations.pdf.writers;
using ibex4.formattingobjects.inline;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.logical;
using ibex4.renderer;
using ibex4.stackers;
using ibex4.utils;

namespace ibex4.formattingobjects
{
	internal class FOLine : FONodeWithDynamicContent
		, System.ICloneable
		, IPDFWritable
		, IVisitable
		, IFormattedLineOrBlock
		, IEnumerable
	{
		/// <summary>
		/// Cleared by every non-null push_back, so its entries remain only while no word has been
		/// added that way; insertAt does not clear it.
		/// </summary>
		public GenericList place_if_empty_list = new GenericList();
		/// <summary>
		/// Inline children in line order; nearly every method reads this as the line's content, and
		/// removeAllMarkers swaps in a new list.
		/// </summary>
		protected GListBase<InlineLevelNode> _children = new GListBase<InlineLevelNode>();
		
		public FOLine(RenderingContext rc) : base(rc){}	
		/// <summary>
		/// The child list is cloned separately, and the helper ties the cloned entries to the new
		/// line, so the clone does not share its list object with this line.
		/// </summary>
		public override Object Clone() 
		{
			var clone = (FOLine)base.Clone();
			if (_children != null) 
			{
				clone._children = (GListBase<InlineLevelNode>)(_children.Clone());
				FormattingHelper.setParentOfAllChildrenInCollection(clone, clone._children);
			}
			return clone;
		}
		
		public int cached_top_offset;
		
		bool _is_last_line_in_para;
		public bool getIsLastLineInPara() { return _is_last_line_in_para;}
		public void setIsLastLineInPara(bool is_last){_is_last_line_in_para = is_last;}
		
		
		/// <summary>
		/// A null word is ignored. The first word added supplies the line's XML location. The
		/// dynamic-content flag only ever turns on here, never off. calcTraits runs while the word
		/// still has its old parent, before it is re-parented to this line.
		/// </summary>
		public void push_back(InlineLevelNode word)
		{
			if (word == null) return;
			place_if_empty_list.clear();
			
			if (_children.empty()) setXMLLocation(word.getXMLLocationLine(), word.getXMLLocationPos());
			
			_children.push_back(word);
			
			bool has_dynamic_content = getHasDynamicContent();
			if (!has_dynamic_content)
			{
				setHasDynamicContent(word.getHasDynamicContent());
			}
			
			if (word.getParent() != null)
			{
				word.calcTraits();
			}
			word.setParent(this);
		}

		/// <summary>
		/// Example: mps 10000, text indent 500, words 7000 and encroachments 300 and 200 give 2000.
		/// A negative result means the words overrun the line.
		/// </summary>
		public int getSpaceOnLine(int mps){
			int lineWidth = mps - _text_indent;
			int spaceOnLine = lineWidth - getSumOfWords() - start_encroachment - end_encroachment;
			return spaceOnLine;
		}
		/// <summary>
		/// Works from the line's own allocated width rather than a passed width, and does not
		/// subtract the words.
		/// </summary>
		public int getWidthForWords()
		{
			return allocation_inline_progression_dimension - _text_indent - start_encroachment - end_encroachment;
		}

		bool _aligned;
		int _alignment_offset;
		
		/// <summary>
		/// The last line loses the block's last-line end indent from its width. A non-last line
		/// uses the text alignment. A last line uses the last-line alignment, except that
		/// "relative" maps to the normal alignment, with "justify" turned into "start". Example:
		/// "justify" with "relative" on the last line resolves to "start", so that line is not
		/// stretched. Left alignment sets the offset directly; the other cases are left to the
		/// Justifier.
		/// </summary>
		void expandLeaderAndSetAlignmentOffset(RenderingContext rc, int mps, bool is_last_line_in_block)
		{
			_aligned = true;
			_alignment_offset = 0;
			int maxLineWidth = mps - _text_indent;
			if (is_last_line_in_block)
			{
				maxLineWidth -= _block_last_line_end_indent;
			}

			Justifier j = rc.getJustifier();

			// when a line is the last line in a block, it takes on its own distinct values.
			String value = "left";
			String align = getTextAlignConsideringWritingMode();
			if (!is_last_line_in_block) 
			{
				value = align;
			} 
			else 
			{
				String alast = getTextAlignLastConsideringWritingMode();
				if ("relative".Equals(alast)) 
				{
					if ("justify".Equals(align)) 
					{
						value = "start";
					} 
					else 
					{
						value = align;
					}
				} 
				else 
				{
					value = alast;
				}
			}

			eHorizontal e = HorizontalAlignment.translate(rc, this, value);
			if (e == eHorizontal.left)
			{
				if (getLeftToRight()) setAlignmentOffset(getTextIndent()); else setAlignmentOffset(0);
			} else if (e == eHorizontal.right)
			{
				j.expandLeaderAndSetAlignmentOffset_Right(rc, maxLineWidth, this);
			} else if (e == eHorizontal.center)
			{
				j.expandLeaderAndSetAlignmentOffset_Center(rc, maxLineWidth, this);
			} else if (e == eHorizontal.justified)
			{
				j.expandLeaderAndSetAlignmentOffset_Justify(rc, maxLineWidth, this);
			}
		}

		public void setAlignmentOffset(int amount)
		{
			_alignment_offset = amount;
		}

		public bool getHasNoWords()
		{
			return _children == null || _children.size() == 0;
		}

		/// <summary>
		/// Removes at most one leading whitespace word break. It subtracts that node's width so the
		/// line's allocation stays consistent, and returns this for chaining.
		/// </summary>
		public FOLine deleteLeadingSpace()
		{
			if (!empty())
			{
				InlineLevelNode word = _children.first();
				if (word is PCDATA_WordBreakBase && word.getIsWhitespace())
				{
					this.allocation_inline_progression_dimension -= word.allocation_inline_progression_dimension;
					_children.remove_at(0);
				}
			}
			return this;
		}
		
		/// <summary>
		/// An empty line falls back to the line's own property 66 in points. Otherwise the last
		/// child must be a PCDATA, because it is cast.
		/// </summary>
		public float getFontSizeOfLastWord()
		{
			if (GenericList.empty(_children))
			{
				return this.@get(66).getPts(this);
			}
			PCDATA pd = (PCDATA)_children.last();
			return pd.getFontSize();
		}

		/// <summary>
		/// Resets the line width and rebuilds it from each child's freshly recalculated width.
		/// Unlike getSumOfWords, it adds no space_before and no encroachments.
		/// </summary>
		public int recalculateWidth()
		{
			this.allocation_inline_progression_dimension = 0;
			foreach (InlineLevelNode word in _children) 
			{
				this.allocation_inline_progression_dimension += word.recalculateWidth();
			}
			return this.allocation_inline_progression_dimension;
		}

		/// <summary>
		/// Counts every child, including markers, leaders and spaces.
		/// </summary>
		public int CountWords()
		{
			if (_children == null) return 0;
			return _children.Count;
		}
		
		public PCDATA getLastWord()
		{
			if (_children == null || _children.Count == 0) return null;
			return (PCDATA)_children.last();
		}

		public bool getContainsDeferringWords()
		{
			if (_children.empty()) return false;
			int count = _children.Count;
			for (int i = 0; i < count; i++) 
			{
				if (_children[i] is IsWordWhichShouldBeDeferred)
					return true;
			}
			return false;
		}
		
		public bool getContainsAnImage()
		{
			if (_children.empty()) return false;
			int count = _children.Count;
			for (int i = 0; i < count; i++) 
			{
				if (_children[i] is FOExternalGraphic)
					return true;
			}
			return false;
		}
		
		/// <summary>
		/// Every child must be a PCDATA, since the foreach casts each one.
		/// </summary>
		public int getCountOfWhiteSpaceWords()
		{
			int count = 0;
			foreach (PCDATA word in _children) 
			{
				if (word.getIsWhitespace()) count += 1;
			}
			return count;
		}
		
		public void reduceWidthOfEachSpaceWordBy(int amount)
		{
			foreach (PCDATA word in _children) 
			{
				if (word.getIsWhitespace()) word.reduceWidthBy(amount);
			}
		}

		public bool getCanBeSplit(GetAreaContext context)
		{
			return false;
		}

		/// <summary>
		/// Every leader on the line receives the same horizontal offset of the given reference
		/// area.
		/// </summary>
		public void setContainingReferenceAreaOffsetForLeaders(ObjectWithAttributes refArea)
		{
			if ( ! GenericList.empty(_children))
			{
				foreach (InlineLevelNode node in _children)
				{
					if (node is FOLeader)
					{
						FOLeader leader = (FOLeader)node;
						leader.setContainingRefAreaStartEdge(refArea.getCumulativeOffsetFromReferenceAreaH(null));
					}
				}
			}
		}

		public void setDeferrmentAdjustment(int adjustment)
		{
			if ( ! GenericList.empty(_children))
			{
				foreach (InlineLevelNode node in _children)
				{
					if (node is FOLeader)
					{
						FOLeader leader = (FOLeader)node;
						leader.setDeferrmentAdjustment(adjustment);
					}
				}
			}
		}

		public void performPostLayoutExpansionAndAlignmentOfChildren(RenderingContext rc)
		{
		}

		/// <summary>
		/// A rough width estimate: each word counts as letter count × font size × 1000. Example: 5
		/// letters at 12 give 60000. The line total raises contentWidth; minWidth rises only when
		/// property 114 is "no-wrap". Every child must be a PCDATA.
		/// </summary>
		public void getLengthOfLongestLineForTableAutoFormat(MinContent mc)
		{
			bool no_wrap = false;
			if ("no-wrap".Equals(this.@get(114).getString(this))) no_wrap = true;

			if (_children != null && _children.size() > 0)
			{
				int count = 0;
				foreach (PCDATA word in _children)
				{
					float fontSize = word.getFontSize();
					int widthOfWord = (int)(word.getLetterCount() * fontSize * 1000);
					count += widthOfWord;
				}

				mc.contentWidth = System.Math.Max(mc.contentWidth, count);
				if (no_wrap) mc.minWidth = System.Math.Max(mc.minWidth, count);
			}
		}

		public IPDFWriter getWriter()
		{
			return PDFLineWriter.instance();
		}
		/// <summary>
		/// push and pop always bracket the visit. Children are visited only when the visitor is not
		/// finished and asks for inline content.
		/// </summary>
		public override void accept(IVisitor visitor)
		{
			visitor.push(this);
			visitor.visit(this);
			if ( ! visitor.getFinished())
			{
				if (visitor.getVisitInlineContent())
				{
					if (_children != null) _children.accept(visitor);
				}
			}
			visitor.pop();
		}

		bool _isDeferred;
		public bool getIsDeferred()
		{
			return _isDeferred;
		}
		public void setDeferred(bool defer)
		{
			_isDeferred = defer;
		}

		int _text_indent;
		
		public FOLine setTextIndent(int indent)
		{
			_text_indent = indent;
			return this;
		}

		public int getTextIndent()
		{
			return _text_indent;
		}

		int _block_last_line_end_indent;

		public int getBlockLastLineEndIndent()
		{
			return _block_last_line_end_indent;
		}
		public void setBlockLastLineEndIndent(int value)
		{
			_block_last_line_end_indent = value;
		}

		/// <summary>
		/// The parent must be an FOBlock. Stacking runs before spacing out, because spaceOut works
		/// on the stacked result.
		/// </summary>
		public void spaceoutAndCheckOverflow(RenderingContext rc, bool treat_as_last_line)
		{
			FOBlock block = (FOBlock)this.getParent();
			LineStacker ls = LineStacker4Factory.make(rc, this);
			ls.stack(rc, block, this);
			ls.spaceOut(rc, block, this, treat_as_last_line);
		}

		/// <summary>
		/// True for an empty line, or when no child reports that it makes marks.
		/// </summary>
		public bool getMakesNoMarks()
		{
			if (GenericList.empty(_children)) return true;

			for(int i = 0; i < _children.Count; i++)
			{
				InlineLevelNode node = _children[i];
				if (node.getMakesMarks()) return false;
			}
			return true;
		}

		/// <summary>
		/// Counts space_before and the allocated width of each child, but not space_after or edges,
		/// which positionWord does include.
		/// </summary>
		public int getSumOfWords()
		{
			int s = 0;
			foreach (InlineLevelNode word in _children)
			{
				s += word.space_before;
				s += word.allocation_inline_progression_dimension;
			}
			return s;
		}

		public int getSumOfActiveEdges()
		{
			int x = 0;
			foreach (InlineLevelNode word in _children)
			{
				x += word.getSumOfActiveEdges();
			}
			return x;
		}

		public int getSumOfWordsAndIntrusion()
		{
			int s = start_encroachment + end_encroachment;
			foreach (InlineLevelNode word in _children)
			{
				s += word.space_before;
				s += word.allocation_inline_progression_dimension;
			}
			return s;
		}
		

		
		bool _termiatedByBlockLevelNode;
		public void setTerminatedByBlockLevelNode(bool term)
		{
			_termiatedByBlockLevelNode = term;
		}

		public bool getTerminatedByBlockLevelNode()
		{
			return _termiatedByBlockLevelNode;
		}

		public bool getTerminatedByLineFeed()
		{
			if (empty()) return false;
			InlineLevelNode last = this.last();
			if (last is PCDATA_LineBreak)
			{
				return true;
			}
			return false;
		}

		public bool getAligned()
		{
			return _aligned;
		}

		/// <summary>
		/// Shrink available from single-space word breaks. The threshold is 7/9 of a normal space
		/// in the given word's font: a space width of 900 gives 700, so a space now 1000 wide can
		/// give up 300. Each break is recalculated first so its widths are current. A null word or
		/// an unknown font gives 0.
		/// </summary>
		public int getSpaceWeCouldReduceLineBy(RenderingContext rc, InlineLevelNode word)
		{
			int result = 0;
			if (word == null) return result;
			ILogicalFont font = rc.getFont(word.getFontHandle());
			if (font == null) return result;

			int normal_word_break_width = font.getWidthOf(' ', 0, word.getFontSize());
			int threshold = (int)(normal_word_break_width * 7f / 9f);
			
			foreach (InlineLevelNode n in _children) 
			{
				if (n is PCDATA_WordBreak)
				{
					PCDATA_WordBreak wb = (PCDATA_WordBreak)n;
					wb.recalculateWidth();
					if (wb.getLetterCount() == 1)
					{
						Letter letter = wb.first();
						if (letter.code_point == ' ')
						{
							int width = letter.getWidth();
							if (width > threshold)
							{
								result += width - threshold;
							}
						}
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Splits the reduction evenly over word breaks holding one space, using integer division.
		/// Example: 1000 over 3 spaces takes 333 from each. The line's width still drops by the
		/// full 1000. The early return when there are no such spaces also keeps the division from
		/// running with zero.
		/// </summary>
		public void reduce(int reduction)
		{
			if (empty()) return;
			
			IReadOnlyList list = _children.subset(new SelectorWordBreaksContainingOneSpace());
			if (GenericList.empty(list)) return;
			int each_space_reduction = reduction / list.size();
			
			foreach (PCDATA_WordBreak word in list)
			{
				word.allocation_inline_progression_dimension -= each_space_reduction;
				word.content_inline_progression_dimension -= each_space_reduction;
				if (!word.empty())
				{
					Letter l = (Letter)word.first();
					l.compression -= each_space_reduction;
				}
			}
			this.allocation_inline_progression_dimension -= reduction;
		}


		public override string getDescriptionForErrorMessages()
		{
			return "line";
		}
		
		public override bool getCanContainInlineLevelChildren()
		{
			return true;
		}

		public bool emptyOrOnlyContainsInlineStartOrContinuationMarkers()
		{
			return GenericList.empty(_children);
		}

		public bool getRequiresBidiOrShaping()
		{
			if (empty()) return false;

			foreach (InlineLevelNode node in _children) 
			{
				if (node.getRequiresBidiOrShaping()) 
				{
					return true;
				}
			}
			return false;
		}

		public bool getContainsOnlyLineFeedsOrEmpty()
		{
			if (empty()) return true;
			foreach (InlineLevelNode node in this) 
			{
				if ( ! (node is PCDATA_LineBreak)) return false;
			}
			return true;
		}

		public void expandLeadersThenAlignThenPositionWords(RenderingContext rc, int content_ipd, bool treat_as_last_line)
		{
			this.expandLeaderAndSetAlignmentOffset(rc, 
						this.content_inline_progression_dimension, 
						treat_as_last_line);
			this.positionWords(rc, content_ipd);		
		}

		/// <summary>
		/// Each word's previous left and top offsets are captured before it moves, so
		/// OnRepositioned can compare them with the new position.
		/// </summary>
		public void positionWords(RenderingContext rc, int content_ipd)
		{
			int inline_position = start_encroachment + _alignment_offset;
			foreach (InlineLevelNode word in this) 
			{
				int prev_loc = word.allocation_offset_left_edge;
				int prev_age = word.allocation_offset_top_edge;
				inline_position = positionWord(word, inline_position);
				word.OnRepositioned(prev_loc, prev_age);
			}
		}

		/// <summary>
		/// Example: cumulative 1000, space_before 100, leading edges 50, width 2000, space_after 0
		/// and trailing edges 30 give a left edge of 1150 and return 3180. Unless the word
		/// calculates its own height, it takes the line's block-progression height.
		/// </summary>
		protected int positionWord(InlineLevelNode word, int cumulative_inline_dimension)
		{
			int sum_of_word_leading_edges = word.getSumOfLeadingEdges();
			int sum_of_word_trailing_edges = word.getSumOfTrailingEdges();
			word.allocation_offset_left_edge = cumulative_inline_dimension + word.space_before + sum_of_word_leading_edges;
			cumulative_inline_dimension +=	word.space_before + word.allocation_inline_progression_dimension + 
				word.space_after + sum_of_word_leading_edges + sum_of_word_trailing_edges;

			if (word.getHeightSource() != height_source.calculate)
			{
				word.allocation_block_progression_dimension = word.content_block_progression_dimension = this.allocation_block_progression_dimension;	
			}
			return cumulative_inline_dimension;
		}

		/// <summary>
		/// Only the exact specified value "lr-tb" counts as left-to-right.
		/// </summary>
		public bool getLeftToRight()
		{
			string value = this.@get(214).getSpecifiedWithUnits();
			if ("lr-tb".Equals(value))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Acts only when the last child is an InlineEndMarker. It walks back from the
		/// second-to-last child down to index 1, so index 0 is never examined. It removes
		/// whitespace word breaks, subtracts their widths, and stops at the first child that is not
		/// one.
		/// </summary>
		public FOLine deleteTrailingSpacesInsideLastEndOfInlineMarker_works()
		{
			if (GenericList.size(_children) < 2)
			{
				return this;
			}
			else
			{
				InlineLevelNode last_child = _children.last();
				if (last_child is InlineEndMarker)
				{
					for (int i = _children.size() - 2; i > 0; i--)
					{
						InlineLevelNode child = _children.getAt(i);
						if ((child is PCDATA_WordBreakBase) && child.getIsWhitespace())
						{
							this.allocation_inline_progression_dimension -= child.allocation_inline_progression_dimension;
							_children.remove_at(i);
						}
						else
						{
							break;
						}
					}
				}
			}
			return this;
		}

		/// <summary>
		/// Walks back from the last child toward index 1. It steps over end markers that have no
		/// borders and removes any whitespace child. It stops at a bordered end marker or at
		/// non-whitespace content. The line's allocation_inline_progression_dimension is not
		/// adjusted here.
		/// </summary>
		public FOLine deleteTrailingSpacesInsideLastEndOfInlineMarker()
		{
			if (GenericList.size(_children) < 2)
			{
				return this;
			}
			else
			{
				int i = _children.size() - 1;
				while(i > 0 && i < _children.size())
				{
					InlineLevelNode child = _children.getAt(i);
					if (child is InlineEndMarker)
					{
						if (child.getHasAnyBorders())
						{
							break;
						}
						else
						{
							i--;
						}
					}
					else if (child.getIsWhitespace())
					{
						_children.remove_at(i);
						i--;
					}
					else
					{
						break;
					}
				}
			}
			return this;
		}

		/// <summary>
		/// Each trailing whitespace break removed hands its activated trailing edges to the new
		/// last child, so those edges stay on the line. Its width is also subtracted from the line.
		/// </summary>
		public FOLine deleteTrailingSpaces()
		{
			while (GenericList.empty(_children) == false)
			{
				InlineLevelNode last_node = _children.last();
				if ((last_node is PCDATA_WordBreakBase) && last_node.getIsWhitespace())
				{
					this.allocation_inline_progression_dimension -= last_node.allocation_inline_progression_dimension;
					_children.remove_last();
					if ( ! _children.empty())
					{
						InlineLevelNode new_last = _children.last();
						foreach (Edge edge in last_node.trailing_edges) 
						{
							if (edge.activated)
							{
								new_last.addTrailingEdge(edge);
							}
						}
					}
				}
				else
				{
					break;
				}
			}
			return this;
		}

		/// <summary>
		/// Sums widths from the right until it reaches the rightmost occurrence of code_point.
		/// Example: in "12.50" with '.' and 500 per digit, the result is 1000. Both "not found" and
		/// "character is last" return 0.
		/// </summary>
		public int getXOffsetOfLastCharFromRight(int code_point)
		{
			if (GenericList.empty(_children)) return 0;
			int count = 0;
			foreach (InlineLevelNode node in _children.reversed()) 
			{
				if (node is PCDATA) 
				{
					PCDATA pd = (PCDATA)node;
					foreach (Letter letter in pd.reversed()) 
					{
						if (letter.code_point == code_point) return count;
						count += letter.getWidth();
					}
				} 
				else 
				{
					count += node.allocation_inline_progression_dimension;
				}
			}
			return 0;
		}

		public int getXOffsetOfEnd()
		{
			if (_children == null || _children.size() == 0) return 0;
			int count = 0;
			foreach (InlineLevelNode node in _children.reversed()) 
			{
				if (node is PCDATA) 
				{
					PCDATA pd = (PCDATA)node;
					foreach (Letter letter in pd.reversed()) 
					{
						count += letter.getWidth();
					}
				} 
				else 
				{
					count += node.allocation_inline_progression_dimension;
				}
			}
			return count;
		}

		/// <summary>
		/// x is the align character's distance from the right end. When the character is absent, x
		/// becomes minus its width in the last word's font, as if it were appended. The line then
		/// shifts left by max_offset_from_right − x, but only if _alignment_offset stays
		/// non-negative. Example: max 1500 and x 1000 shift the line by 500. When x exceeds the
		/// maximum, nothing changes.
		/// </summary>
		public void alignOnSingleCharacterFromRight(RenderingContext rc, char align_char, int max_offset_from_right)
		{
			int x = getXOffsetOfLastCharFromRight(align_char);
			if (x == max_offset_from_right)
			{
				// nothing to do
			}
			else if (x == 0)
			{
				// there were no instances of that character. Add a new character from start_encroachment, that way it can be aligned further right.
				int width_of_align_char = 0;
				if (empty() == false)
				{
					InlineLevelNode last = this.last();
					if (last != null)
					{
						ILogicalFont font = rc.getFont(last.getFontHandle());
						if (font != null)
						{
							width_of_align_char = font.getWidthOf(align_char, 0, last.getFontSize());
						}
					}
				}
				x = -(width_of_align_char);
				
				int alignment_period = max_offset_from_right - x;
				if (_alignment_offset - alignment_period >= 0)
				{
					_alignment_offset -= alignment_period;
					positionWords(rc, this.allocation_inline_progression_dimension);
					return;
				}
			}
			else if (x < max_offset_from_right)
			{
				int alignment_period = max_offset_from_right - x;
				if (_alignment_offset - alignment_period >= 0)
				{
					_alignment_offset -= alignment_period;
					positionWords(rc, this.allocation_inline_progression_dimension);
				}
			}
		}

		/// <summary>
		/// An index at or past the end appends. Unlike push_back, this sets no parent, location or
		/// dynamic-content flag.
		/// </summary>
		public void insertAt(int index, InlineLevelNode word)
		{
			if (index < _children.size())
			{
				_children.Insert(index, word);
			}
			else
			{
				_children.push_back(word);
			}
		}
		
		public int size()
		{
			return _children == null ? 0 : _children.size();
		}
		
		public InlineLevelNode first()
		{
			return GenericList.empty(_children) ? null : _children.first();
		}
		
		public InlineLevelNode last()
		{
			return GenericList.empty(_children) ? null : _children.last();
		}

		public override bool empty()
		{
			return GenericList.empty(_children);
		}

		public IEnumerator GetEnumerator()
		{
			if (_children == null)
			{
				return new GenericList().GetEnumerator();
			}
			return _children.GetEnumerator();
		}

		/// <summary>
		/// Throws for a missing list or an index past the end. Other indexes are handed to the
		/// list.
		/// </summary>
		public object getAt(int index)
		{
			if (_children == null || index >= _children.size())
			{
				throw new IndexOutOfRangeException();
			}
			return _children.getAt(index);
		}

		public void truncate(int size)
		{
			if (_children != null)
			{
				_children.truncate(size);
			}
		}

		public GenericList getLeaders()
		{
			GenericList l = new GenericList();
			if (_children != null)
			{
				foreach (InlineLevelNode n in _children)
				{
					if (n is FOLeader)
					{
						l.push_back(n);
					}
				}
			}
			return l;
		}

		public GenericList getInlineContainers()
		{
			GenericList l = new GenericList();
			if (_children != null)
			{
				foreach (InlineLevelNode n in _children)
				{
					if (n is FOInlineContainer)
					{
						l.push_back(n);
					}
				}
			}
			return l;
		}

		public void trimBasedOnAlignment(RenderingContext rc)
		{
			Justifier j = rc.getJustifier();
			String value = this.getTextAlignConsideringWritingMode();
			eHorizontal x = HorizontalAlignment.translate(rc, this, value);
			if (x == eHorizontal.left)
			{
				if (getLeftToRight())
				{
					this.setAlignmentOffset(getTextIndent());
				}
				else
				{
					this.setAlignmentOffset(0);
				}
				j.trimBasedOnAlignment_Left(rc, this);
			} 
			else if (x == eHorizontal.right)
			{
				j.trimBasedOnAlignment_Right(rc, this);
			}
			else if (x == eHorizontal.center)
			{
				j.trimBasedOnAlignment_Center(rc, this);
			}
			else if (x == eHorizontal.justified)
			{
				j.trimBasedOnAlignment_Justify(rc, this);
			}
		}

		public int getOffsetFromLastElementToEndOfLine()
		{
			if (empty()) return 0;
			InlineLevelNode last = this.last();
			if (last == null) return 0;
			return this.allocation_inline_progression_dimension - last.allocation_offset_left_edge - last.allocation_inline_progression_dimension;
		}

		public bool contains(InlineLevelNode node)
		{
			if (empty()) return false;
			return _children.contains(node);
		}

		public void replace(InlineLevelNode existing, InlineLevelNode replacement)
		{
			if (empty()) return;
			int index = _children.find(existing);
			if (index >= 0 && index < _children.size())
			{
				_children.setAt(index, replacement);
			}
		}

		public void recalcWidthOfEachChild()
		{
			if ( ! empty())
			{
				foreach (InlineLevelNode child in this) 
				{
					child.recalculateWidth();
				}
			}
		}

		/// <summary>
		/// Strips InlineMarker nodes and records each run of them against the next real node.
		/// Example: [M1, A, M2, M3, B, M4] records (A,[M1]), (B,[M2,M3]) and (null,[M4]), leaving
		/// [A, B]. A run is copied because new_markers is cleared afterwards; the trailing run is
		/// not reused, so it is stored directly.
		/// </summary>
		public void removeAllMarkers(GenericList marker_positions)
		{
			if (empty()) return;
			GListBase<InlineLevelNode> new_list = new GListBase<InlineLevelNode>();
			GenericList new_markers = new GenericList();

			for (int i = 0; i < _children.size(); i++)
			{
				InlineLevelNode node = _children.getAt(i);
				if (node is InlineMarker)
				{
					new_markers.push_back(node);
				}
				else
				{
					new_list.push_back(node);
					if (!GenericList.empty(new_markers))
					{
						MarkerPosition position_record = new MarkerPosition();
						position_record.word = node;
						position_record.precedding_markers = new GenericList(new_markers);
						marker_positions.push_back(position_record);
						new_markers.clear();
					}
				}
			}

			// trailing markers
			if (!GenericList.empty(new_markers))
			{
				MarkerPosition position_record = new MarkerPosition();
				position_record.word = null;
				position_record.precedding_markers = new_markers;
				marker_positions.push_back(position_record);
			}
			this._children = new_list;
		}

		/// <summary>
		/// Each activated edge's start_marker is inserted into the list. Leading markers sit
		/// leftward from the node's left edge, each one further out by the widths already placed.
		/// Trailing markers sit rightward from its right edge. The i++ steps keep i on the node, or
		/// move it past the inserted markers.
		/// </summary>
		public void promoteEdges()
		{
			if (empty()) return;

			for (int i = 0; i < _children.size(); i++)
			{
				InlineLevelNode node = _children.getAt(i);
				int position = 0;
				foreach (Edge edge in node.leading_edges.reversed()) 
				{
					if (edge.activated)
					{
						edge.start_marker.allocation_block_progression_dimension = node.allocation_block_progression_dimension;
						edge.start_marker.allocation_offset_left_edge = node.allocation_offset_left_edge - edge.start_marker.allocation_inline_progression_dimension - position;
						this.insertAt(i, edge.start_marker);
						position += edge.start_marker.allocation_inline_progression_dimension;
						i++;
					}
				}
				position = 0;
				foreach (Edge edge in node.trailing_edges.reversed()) 
				{
					if (edge.activated)
					{
						edge.start_marker.allocation_offset_left_edge = node.allocation_offset_left_edge + node.allocation_inline_progression_dimension + position;
						this.insertAt(i + 1, edge.start_marker);
						position += edge.start_marker.allocation_inline_progression_dimension;
						i++;
					}
				}

			}
		}

		public bool getContainsActivatedLeadingInline(FOInline inline)
		{
			if (GenericList.empty(_children)) return false;
			foreach (InlineLevelNode node in _children) 
			{
				if (node.getContainsActivatedLeadingInline(inline))
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Before appending, the word that will precede the new one drops trailing edges matching
		/// the new word's trailing edges. On an empty line, that word is the last word of the
		/// block's previous line, and the call's flag is true in that case.
		/// </summary>
		public void push_back_suppressing(FOBlock block, InlineLevelNode word)
		{
			if (word == null) return;
			if (!_children.empty())
			{
				InlineLevelNode last_word = _children.last();
				last_word.deactivateTheseTrailingEdges(word.trailing_edges, false);
			}
			else
			{
				FOLine prev_line = block.getLineBefore(this);
				if (prev_line != null && !prev_line.empty())
				{
					InlineLevelNode prev_word = prev_line.last();
					prev_word.deactivateTheseTrailingEdges(word.trailing_edges, true);
				}
			}
			this.push_back(word);
		}
		
		public void removeInactiveEdges()
		{
			if (empty()) return;
			foreach (InlineLevelNode word in _children) 
			{
				word.removeInactiveEdges();
			}
		}

		/// <summary>
		/// index advances only when nothing was removed, so consecutive markers are all removed.
		/// </summary>
		public void removeMarkers()
		{
			if (empty()) return;
			int index = 0;
			while (index < _children.size())
			{
				object node = _children.getAt(index);
				if (node is InlineMarker)
				{
					_children.remove_at(index);
				}
				else
				{
					index++;
				}
			}
		}
	}
}
