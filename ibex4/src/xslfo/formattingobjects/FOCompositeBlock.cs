/*
 * Holds the children of a block as an ordered list of nested blocks, line sets and floats. It
 * breaks that list into page-sized pieces and positions the children inside the block's area. Text
 * arrives through append, prepend, addLineFeed and addText into one pending FOLine. Adding a block
 * flushes that line into the child list, and compact later groups runs of loose lines into
 * LineSets. getAreaImpl takes the leading children that fit the remaining space, along with their
 * footnotes, into a new block of the same class. This block keeps the rest. positionChildBlocks
 * stacks the children, and when floats are present it merges line sets and reflows the following
 * content around each float.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

using torbera.logging;

using xslfo.collections;
using xslfo.constants;
using xslfo.destinations.pdf.writers;
using xslfo.interfaces;
using xslfo.layout;
using xslfo.logical;
using xslfo.regions;
using xslfo.renderer;
using xslfo.utils;
using xslfo.utils.helpers;

namespace xslfo.formattingobjects
{
	/// <summary>
	/// Represents a block built of other block or lines
	/// </summary>
	internal class FOCompositeBlock : FOBlock,
		IContainBlocks,
		IContainFootnotes,
		ITextDestination,
		IVisitable,
		IContainBlocksForSpaceResolution,
		IContainChildren,
		ABlockWithSubordinateObjects,
		IPDFWritable
	{

		/// <summary>
		/// These three fields cache the enumerated forms of the linefeed-treatment,
		/// white-space-treatment and white-space-collapse properties. Only updateAfterAttributesSet
		/// writes them and the getters only read them, so until that call they hold their type
		/// defaults.
		/// </summary>
		private eWhitespaceTreatment _whitespaceTreatment;
		private eLinefeedTreatment _linefeedTreatment;
		private bool _collapseWhitespace;

		/// <summary>
		/// Object number of the first FOBlock passed to add(FOBlock), compared by isYourFirstChild.
		/// Zero means nothing has been recorded yet, so it is set by the first non-null block
		/// added. addFirst never updates it.
		/// </summary>
		private long _objectNumberOfFirstChild = 0;

		/// <summary>
		/// Contains unformatted lines or inline objects that have not been formatted
		/// into lines yet.
		/// </summary>
		private FOLine _unformattedInlines = null;

		/// <summary>
		/// Children in document order: nested FOBlocks, LineSets, floats and, until compact runs,
		/// loose FOLines flushed from pending text. getAreaImpl consumes entries from the front, so
		/// after a split this list holds only what is left for the next area.
		/// </summary>
		private GenericList _children = new GenericList();

		/// <summary>
		/// Created lazily by addFootnote and kept apart from _children. A split moves the footnotes
		/// whose anchors went into the formatted part over to that part.
		/// </summary>
		private GenericList _footnotes = null;

		/// <summary>
		/// True when _children needs no grouping, meaning no loose FOLine is waiting to be put into
		/// a LineSet. add(ACompositeChild) clears it for any child that is neither a LineSet nor an
		/// FOBlock. The layout entry points call compact whenever it is false.
		/// </summary>
		private bool _compacted;

		// PUBLIC

		/// <summary>
		/// constructor
		/// </summary>
		public FOCompositeBlock(RenderingContext rc)
			: base(rc)
		{

		}

		/// <summary>
		/// constructor
		/// </summary>
		public FOCompositeBlock(RenderingContext rc, LineSet lineSet)
			: base(rc)
		{
			// A block made from a single LineSet is already grouped, so compact has nothing to do.
			_compacted = true;
			_children.Add(lineSet);
			lineSet.setParent(this);
		}

		public override object Clone()
		{
			// compact runs first, so an uncompacted block flushes its pending inlines and groups
			// its loose lines before the copy is taken. The clone then receives the same LineSet
			// structure as the original.
			compact();
			FOCompositeBlock newObj = (FOCompositeBlock)base.Clone();

			if (_children != null)
			{
				// Replaces the child list that base.Clone produced with the result of
				// _children.Clone().
				newObj._children = (GenericList)(this._children.Clone());
			}

			return newObj;
		}

		public void append(FOInline inline)
		{
			// The pending line is created on first use and takes this block's attributes. Every
			// later append and prepend goes into the same FOLine until flushUnformattedLines turns
			// it into a child.
			if (_unformattedInlines == null)
			{
				_unformattedInlines = new FOLine(_r);
				_unformattedInlines.appendAttributes(this);
				_unformattedInlines.setParent(this);
			}

			// An inline without a parent is adopted by this block. An inline that already has a
			// parent instead collects attributes from its chain of wrappers and inlines, so
			// inherited formatting survives when it moves into the line.
			ObjectWithAttributes inlineParent = inline.getParent();
			if (inlineParent == null)
				inline.setParent(this);
			else
				inline.appendAttributesFromAllWrappersAndInlines(inlineParent);

			_unformattedInlines.append(inline);
		}

		public void prepend(FOInline inline)
		{
			if (_unformattedInlines == null)
			{
				_unformattedInlines = new FOLine(_r);
				_unformattedInlines.appendAttributes(this);
				_unformattedInlines.setParent(this);
			}

			// Unlike append, an inline that already has a parent is left as it is and gets no
			// extra attributes before it goes to the start of the line.
			ObjectWithAttributes inlineParent = inline.getParent();
			if (inlineParent == null)
				inline.setParent(this);

			_unformattedInlines.addInlineAtStart(inline);
		}

		/// <summary>
		/// Turns a linefeed character into a break inline according to the linefeed-treatment
		/// property, then appends it to the pending line like any other inline.
		/// </summary>
		public void addLineFeed(ObjectWithAttributes parent, char ch)
		{
			string lfTreatment = this.fo_linefeedTreatment.getString(this);

			FOInline lineFeed = null;
			// Only "preserve" yields a hard break, with the Unicode line-break character getting
			// its own hard-break type. Every other value, including "ignore", yields a soft break.
			if ("preserve".Equals(lfTreatment))
			{
				if (ch == ControlCodes.UNICODE_LINE_BREAK)
				{
					lineFeed = new FOInlineUnicodeHardLineBreak(_r);
				}
				else
				{
					lineFeed = new FOInlineHardLineBreak(_r);
				}
			}
			else
			{
				lineFeed = new FOInlineSoftLineBreak(_r);
			}

			lineFeed.appendAttributes(parent);

			this.append(lineFeed);

		}

		/// <summary>
		/// Inherited attributes from the parent are applied before append, so the inline is already
		/// styled when append decides whether it needs a parent.
		/// </summary>
		public void addText(FOInline inline, ObjectWithAttributes parent)
		{
			inline.appendInheritedAttributes(parent);

			append(inline);
		}

		public GenericList getChildren()
		{
			return _children;
		}

		protected override System.Collections.IList getChildrenForSplitting()
		{
			return _children;
		}

		public void add(FOBlock child)
		{
			// Only the first non-null block ever added is recorded. Later calls, and blocks
			// inserted with addFirst, leave the recorded number unchanged.
			if (_objectNumberOfFirstChild == 0 && child != null)
			{
				_objectNumberOfFirstChild = child.getObjectNumber();
			}

			// Pending text is flushed before the block is added, so text that came earlier in the
			// source stays ahead of the block. A null or footnote child still causes this flush.
			flushUnformattedLines();

			// Footnotes are rejected here with a log entry and never enter _children. They belong
			// in _footnotes through addFootnote.
			if (child is FOFootnote)
			{
				Logger.getLogger().severe("child of composite block is footnote and should not be (1)");
			}
			else if (child != null)
			{
				_children.Add(child);
				child.setIsContainedInBlock(true);
				child.setParent(this);
			}
		}

		/// <summary>
		/// The flushed text line goes to the end of the list while the block goes to the front.
		/// After this call the pending text therefore ends up after every existing child.
		/// </summary>
		protected void addFirst(FOBlock child)
		{
			flushUnformattedLines();

			if (child is FOFootnote)
			{
				Logger.getLogger().severe("child of composite block is footnote and should not be (2)");
			}
			else if (child != null)
			{
				_children.Insert(0, child);
				child.setIsContainedInBlock(true);
				child.setParent(this);
			}
		}

		/// <summary>
		/// Used by the widow and orphan handling in getAreaImpl to push a LineSet back to the front
		/// of the remaining children, so it moves to the next area.
		/// </summary>
		private void insertLineset(LineSet child)
		{
			if (child != null)
			{
				_children.Insert(0, child);
				child.setParent(this);
			}
		}

		/// <summary>
		/// No flush happens here. flushUnformattedLines itself calls this overload with the pending
		/// FOLine, which is the usual way _compacted becomes false.
		/// </summary>
		public void add(ACompositeChild child)
		{
			if (child is FOFootnote)
			{
				Logger.getLogger().severe("child of composite block is footnote and should not be (3)");
			}
			else if (child != null)
			{
				_children.Add(child);
				child.setParent(this);
				if (_compacted && !(child is LineSet) && !(child is FOBlock))
					_compacted = false;
			}
		}

		/// <summary>
		/// This insert at the front leaves _compacted unchanged whatever type the child has.
		/// </summary>
		public void addFirst(ACompositeChild child)
		{
			if (child is FOFootnote)
			{
				Logger.getLogger().severe("child of composite block is footnote and should not be (3)");
			}
			else if (child != null)
			{
				_children.Insert(0, child);
				child.setParent(this);
			}
		}


		public void addFootnote(FOFootnote fnote)
		{
			if (fnote != null)
			{
				if (_footnotes == null)
				{
					_footnotes = new GenericList();
				}
				// The same footnote is stored only once, even when it is registered repeatedly.
				if (!_footnotes.Contains(fnote))
				{
					_footnotes.Add(fnote);
				}
			}
		}

		/// <summary>
		/// An empty pending line is kept rather than added, so a block that only ever received
		/// empty lines gets no text child.
		/// </summary>
		public void flushUnformattedLines()
		{
			if (_unformattedInlines != null && _unformattedInlines.CountInlines() > 0)
			{
				add ((ACompositeChild)_unformattedInlines);
				_unformattedInlines = null;
			}
		}

		/// <summary>
		/// Groups each run of consecutive FOLines into one LineSet, breaking the run at any other
		/// child. For example, [L1, L2, B, L3] becomes [LineSet(L1, L2), B, LineSet(L3)]. Children
		/// that are neither lines, blocks nor LineSets are dropped. Returns at once when already
		/// compacted.
		/// </summary>
		protected void compact()
		{
			if (_compacted)
				return;
			flushUnformattedLines();
			// concatenate all "loose" lines into lineSets
			// the lineset is broken when another child object intervenes
			GenericList newChildren = new GenericList();
			LineSet currentLineSet = null;
			while (_children.size() > 0)
			{
				// Removing from the front drains the old list entirely, and it is replaced by
				// newChildren at the end.
				ACompositeChild child = (ACompositeChild)_children.RemoveFirst();
				if (child is FOLine)
				{
					if (currentLineSet == null)
					{
						// A new LineSet takes its parent from the first line in the run and copies
						// this block's z-order.
						currentLineSet = new LineSet(_r, this);
						currentLineSet.setParent(((FOLine)child).getParent());
						currentLineSet.area_zOrder = area_zOrder;
					}
					currentLineSet.addUnformattedLine((FOLine)child);
				}
				else
				{
					if (currentLineSet != null
						&& currentLineSet.getUnformattedLineCount() > 0)
					{
						newChildren.Add(currentLineSet);
						currentLineSet = null;
					}

					// Any other child type, floats included, is not carried into the new list.
					if (child is FOBlock || child is LineSet)
						newChildren.Add(child);
				}
			}
			// Closes a run of lines that reaches the end of the list.
			if (currentLineSet != null
						&& currentLineSet.getUnformattedLineCount() > 0)
			{
				newChildren.Add(currentLineSet);
			}

			_children = newChildren;
			_compacted = true;
		}


		/// <summary>
		/// Builds an empty instance of the runtime type, so a subclass split by getAreaImpl or
		/// tearOffLastChildren stays the same subclass.
		/// </summary>
		private FOCompositeBlock createObjectOfSameClass()
		{
			Type ownType = this.GetType();
			Type[] argumentTypes = new Type[1];
			argumentTypes[0] = typeof(RenderingContext);
			ConstructorInfo ci = ownType.GetConstructor(argumentTypes);
			// The type must have a public constructor taking exactly one RenderingContext,
			// otherwise this throws.
			if (ci == null)
			{
				throw new Exception("public error type '" + ownType.Name + "' does not have a no-argument constructor");
			}

			Object[] args = new object[1];
			args[0] = _r;

			FOCompositeBlock newBlock = (FOCompositeBlock)ci.Invoke(args);

			return newBlock;
		}



		/// <summary>
		/// Only a block with exactly one child can be held together by widows and orphans. The
		/// decision is delegated to that LineSet or nested composite block. Any other shape returns
		/// false.
		/// </summary>
		protected override bool widowsAndOrphansPreventSplit(int widows, int orphans)
		{
			if (_children.size() == 1)
			{
				ObjectWithAttributes child = (ObjectWithAttributes)_children.first();
				if (child is LineSet)
				{
					LineSet ls = (LineSet)child;
					return ls.widowsAndOrphansPreventSplit(widows, orphans);
				}
				else if (child is FOCompositeBlock)
				{
					FOCompositeBlock cb = (FOCompositeBlock)child;
					return cb.widowsAndOrphansPreventSplit(widows, orphans);
				}

			}
			return false;
		}

		/// <summary>
		/// Takes as many leading children as fit into context.mps and moves them into a new block
		/// of the same class, splitting the first child that does not fit when possible. Children
		/// taken are removed from this block, which keeps the remainder. Null means nothing could
		/// be placed, so the caller should move the whole block on.
		/// </summary>
		public override FOBlock getAreaImpl(GetAreaContext context)
		{
			if (!_compacted)
				compact();
			// When clipping, both limits become zero, so widow and orphan rules never block or
			// reshape a clipped split.
			int orphans = this.fo_orphans.getInteger();
			int widows = this.fo_widows.getInteger();
			if (context.clipping)
				orphans = widows = 0;

			if (this.widowsAndOrphansPreventSplit(widows, orphans))
			{
				return null;
			}

			// Saved because context.atTopOfPage is cleared inside the loop, while the orphan and
			// widow steps need the value from entry.
			bool wasAtTopOfPage = context.atTopOfPage;

			FOCompositeBlock formatted = this.createObjectOfSameClass();
			formatted.initialiseHead(this);
			// An empty block yields an empty head rather than null.
			if (_children.size() == 0)
				return formatted;


			// minProgress is the space still free in the area. Each non-float child that is passed
			// over subtracts its height including spaces.
			int minProgress = context.mps;
			ACompositeChild child = null;
			bool stopBecauseOfPageBreak = false;
			// Counts of children at the front that fit but are held back, because each keeps with
			// the next. Indexing skips over them, and they are moved only when a later child gives
			// a split point or a partial child is found.
			int numRemaining = 0;
			int numFloatsRemaining = 0;
			// Height of the latest float including its spaces. Following children shorter than
			// what is left of it are held beside it, and their height is taken off this value.
			int firstFloatsResolvedSpaceBefore = 0;
			while (_children.size() - (numRemaining + numFloatsRemaining) > 0 && minProgress > 0)
			{
				ePageBreak pageBreak = ePageBreak.auto;
				bool pageBreakAfter = false;

				child = (ACompositeChild)_children[numRemaining + numFloatsRemaining];

				int blockProgressionDimension = child.getBlockProgressionDimension();

				bool childIsFloat = child is FOFloat;
				FOBlock childBlock = null;

				if (childIsFloat)
				{
					FOBlock childFloat = (FOBlock)child;

					blockProgressionDimension += childFloat.area_resolvedSpaceBefore;
					blockProgressionDimension += childFloat.area_resolvedSpaceAfter;

					pageBreak = ePageBreak.auto;
					pageBreakAfter = false;

					firstFloatsResolvedSpaceBefore = blockProgressionDimension;
				}
				else if (child is FOBlock)
				{
					childBlock = (FOBlock)child;
					blockProgressionDimension += childBlock.area_resolvedSpaceBefore;
					blockProgressionDimension += childBlock.area_resolvedSpaceAfter;

					pageBreak = childBlock.getPageBreakBefore();
					pageBreakAfter = childBlock.getPageBreakAfter();
					// In multi-column layout a column break-before turns an auto break into a
					// column break, and a column break-after is treated as a forced break after.
					if (context.multiColumn)
					{
						if (pageBreak == ePageBreak.auto && childBlock.getColumnBreakBefore() == ePageBreak.column)
							pageBreak = ePageBreak.column;
						if (!pageBreakAfter && childBlock.getColumnBreakAfter() == ePageBreak.column)
							pageBreakAfter = true;
					}
				}

				// A forced break before a child stops the loop unless we are still at the top,
				// where the break is already met.
				if (pageBreak != ePageBreak.auto
					&& !context.atTopOfPage)
				{
					stopBecauseOfPageBreak = true;
				}

				// The first child taller than the remaining space ends the loop. The code after
				// the loop may still place part of it.
				if (stopBecauseOfPageBreak
					|| blockProgressionDimension > minProgress)
				{
					break;
				}

				// At the top of the a page then we split here.
				bool splitHerePlease = false;

				// If the child has 'keep-t' and the parent doesn't (half-obviously)
				if (childIsFloat)
				{
					splitHerePlease = false;
				}
				else if (firstFloatsResolvedSpaceBefore > 0
					&& blockProgressionDimension < firstFloatsResolvedSpaceBefore)
				{
					splitHerePlease = false;
					firstFloatsResolvedSpaceBefore -= blockProgressionDimension;
				}
				else if (context.atTopOfPage)
				{
					// At the top of a page a non-float child is always taken, so progress is
					// guaranteed.
					splitHerePlease = true;
				}
				else if (child is LineSet && numRemaining > 0)
				{
					// A LineSet that follows held children does not close the group. It is held
					// too.
					splitHerePlease = false;
				}
				else if (!child.keepWithNextWithinPage())
				{
					// A child without keep-with-next is a valid break point, so everything held up
					// to and including it is committed.
					splitHerePlease = true;
				}

				if (splitHerePlease)
				{
					// Held children are moved in their original order. They sit at the front of
					// _children, so RemoveFirst takes them in sequence.
					while (numRemaining > 0)
					{
						formatted.add((ACompositeChild)_children.RemoveFirst());
						numRemaining--;
					}

					while (numFloatsRemaining > 0)
					{
						formatted.add((ACompositeChild)_children.RemoveFirst());
						numFloatsRemaining--;
					}

					firstFloatsResolvedSpaceBefore = 0;

					bool doVisitorStyleNaryRecursionSplitForFormatting = true;
					if (child is FOBlock)
					{
						FOBlock childBlockHasBreaks = (FOBlock)child;

						// A child with forced breaks inside is laid out recursively in the
						// remaining space. Its piece is added, and the loop ends because a break
						// has been reached.
						if (childBlockHasBreaks.containsChildrenWithPageBreaks(context.atTopOfPage))
						{
							// NARY-RECURSION COMPOSITE!
							GetAreaContext lcontext = new GetAreaContext(context);
							lcontext.mps = minProgress;
							// The child counts as being at the top only if nothing has been
							// committed to the formatted block yet.
							lcontext.atTopOfPage = context.atTopOfPage && formatted._children.size() == 0;
							FOBlock a = childBlockHasBreaks.getArea(lcontext);
							formatted.add(a);
							stopBecauseOfPageBreak = true;
							doVisitorStyleNaryRecursionSplitForFormatting = false;
						}
					}

					if (doVisitorStyleNaryRecursionSplitForFormatting)
					{
						formatted.add((ACompositeChild)_children.RemoveFirst());
					}
				}
				else
				{
					if (childIsFloat)
						numFloatsRemaining++;
					else
						numRemaining++;
				}

				// After the first child is considered, later children are no longer at the top of
				// the page.
				context.atTopOfPage = false;
				if (!childIsFloat)
					minProgress -= blockProgressionDimension;

				if (pageBreakAfter)
				{
					stopBecauseOfPageBreak = true;
				}

			}

			// Every child fitted, so nothing remains for a later area.
			if (_children.size() == 0)
				return formatted;

			// With no forced break, the first child that did not fit is tried for a partial layout
			// in the space left over.
			if (!stopBecauseOfPageBreak)
			{
				// The candidate sits just after the held children, or is null when all remaining
				// children are held.
				child = (numRemaining + numFloatsRemaining < _children.size())
					? (ACompositeChild)_children[numRemaining + numFloatsRemaining] : null;
				// try to format the 'next' child
				bool nextChild_doesNotFit = true;

				if (child is FOFloat)
				{
					// floats are not split here
				}
				else if (child is FOBlock)
				{
					FOBlock childBlock = (FOBlock)child;

					GetAreaContext lcontext = new GetAreaContext(context);
					lcontext.mps = minProgress;
					lcontext.atTopOfPage = context.atTopOfPage && formatted._children.size() == 0;
					// For a nested block, a non-null result is its head that fits into
					// minProgress. The held children are committed first so the order is
					// preserved.
					FOBlock childBlockAtMaxLength = childBlock.getArea(lcontext);
					if (childBlockAtMaxLength != null)
					{
						// partial layout of the child is possible
						nextChild_doesNotFit = false;
						// first copy the completely laid out parts into the 
						// block we are building up to the adequate length

						while (numRemaining > 0)
						{
							formatted.add((ACompositeChild)_children.RemoveFirst());
							numRemaining--;
						}

						while (numFloatsRemaining > 0)
						{
							formatted.add((ACompositeChild)_children.RemoveFirst());
							numFloatsRemaining--;
						}

						// add the partially laid out parts of the next child
						formatted.add(childBlockAtMaxLength);

						context.atTopOfPage = false;
					}
				}
				else if (child is LineSet)
				{
					LineSet childLines = (LineSet)child;
					// A LineSet is split with the same widow and orphan limits as this block, and
					// is at the top only when nothing has been committed yet.
					LineSet childLinesAtMaxLength = childLines.getArea(context.rc, (FOBlock)formatted,
						minProgress, context.atTopOfPage && formatted._children.size() == 0, widows, orphans);
					if (childLinesAtMaxLength != null)
					{
						// partial layout of the child is possible
						nextChild_doesNotFit = false;

						while (numRemaining > 0)
						{
							formatted.add((ACompositeChild)_children.RemoveFirst());
							numRemaining--;
						}

						while (numFloatsRemaining > 0)
						{
							formatted.add((ACompositeChild)_children.RemoveFirst());
							numFloatsRemaining--;
						}


						// add the partially laid out parts of the next child
						formatted.add((ACompositeChild)childLinesAtMaxLength);

						context.atTopOfPage = false;
					}
				}
				// returning null is the conservative solution
				if (formatted._children.size() == 0)
				{
					// Nothing committed and no partial child means nothing fits, so the whole
					// block moves on.
					if (nextChild_doesNotFit)
					{
						return null;
					}
				}

				// orphans
				// if we need split, and the following LineSet has less lines than orphans
				// then remove the line set, place it in the children of the next page
				// - don't do this if we are at the top of the page
				if (orphans > 1 && formatted != null && formatted._children.size() > 0)
				{
					ACompositeChild xchild = (ACompositeChild)formatted._children.last();
					if (xchild is LineSet)
					{
						LineSet cs = xchild as LineSet;
						if (cs.getFormattedLineCount() < orphans)
						{
							if (!wasAtTopOfPage || formatted._children.size() != 1)
							{
								formatted._children.RemoveLast();
								insertLineset(cs);
							}
						}
					}

				}

				// Moving the orphaned lines back may leave nothing to place.
				if (formatted._children.size() == 0)
				{
					return null;
				}

				// widows
				// if we need split, and the following LineSet has less lines than widows
				// then move lines over from the last formatted line set
				// - don't do this if we are at the top of the page
				if (widows > 1 && _children.size() > 0)
				{
					ACompositeChild xchild = (ACompositeChild)_children.first();
					if (xchild is LineSet)
					{
						LineSet cs = xchild as LineSet;
						if (cs.getFormattedLineCount() < widows
							&& formatted != null && formatted._children.size() > 0)
						{
							ACompositeChild lastformattedchild = (ACompositeChild)formatted._children.last();
							if (lastformattedchild is LineSet)
							{
								LineSet theirlines = lastformattedchild as LineSet;

								// Lines are taken from the end of the formatted LineSet and
								// inserted at position 0 one by one, so their order is kept.
								int numberOfOurOwnLinesWeWouldNeedToGrabFromTheirLinesToMakeOurselvesMoreLikeAnOrphan
									= widows - cs.getFormattedLineCount();

								// if their lineset would have enough left if they donated
								// lines to us, then we move the lines 
								if ((theirlines.getFormattedLineCount() - numberOfOurOwnLinesWeWouldNeedToGrabFromTheirLinesToMakeOurselvesMoreLikeAnOrphan)
									>= orphans
									)
								{
									// move lines into current lineset, from the end
									for (int i = 0; i < numberOfOurOwnLinesWeWouldNeedToGrabFromTheirLinesToMakeOurselvesMoreLikeAnOrphan; i++)
									{
										FOLine lastSignificantLineOfLastLineset = theirlines.removeLastFormattedLine();
										cs.insertFormattedLine(0, lastSignificantLineOfLastLineset);
									}
								}
								else if (!wasAtTopOfPage)
								{
									// The donor LineSet is too short to give lines away, so all of
									// it is sent to the next area instead.
									formatted._children.RemoveLast();
									insertLineset((LineSet)theirlines);
								}
							}
						}
					}
					// Moving the donor set back may leave nothing to place.
					if (formatted != null && formatted._children.size() == 0)
					{
						return null;
					}

					// SET FOOTNOTES
					if (_footnotes != null && _footnotes.size() >= 0)
					{
						formatted._footnotes = new GenericList();
						GenericList footnoteSequence = new GenericList();
						formatted.getNestedFootnoteAnchorIds(footnoteSequence);
						if (footnoteSequence.size() > 0)
						{
							// The index advances only when nothing is removed, because RemoveAt
							// shifts the next footnote into position i.
							for (int i = 0; i < _footnotes.size(); )
							{
								FOFootnote fn = (FOFootnote)_footnotes[i];
								if (footnoteSequence.Contains(fn.getFootnoteNumber()))
								{
									formatted._footnotes.push_back(fn);
									_footnotes.RemoveAt(i);
								}
								else
								{
									i++;
								}
							}
						}
					}

				}

			}
			return formatted;
		}


		/// <summary>
		/// Compacts first so that the last element is a grouped child. Returns null when that
		/// element is not a block, a LineSet for example.
		/// </summary>
		public FOBlock getLastChild()
		{
			if (_children != null && _children.size() > 0)
			{
				compact();
				ACompositeChild child = (ACompositeChild)_children.last();
				if (child is FOBlock)
					return (FOBlock)child;
			}

			return null;
		}

		/// <summary>
		/// Looks one step past a single trailing LineSet to the block before it, without
		/// compacting. This is the neighbour used for space resolution.
		/// </summary>
		public FOBlock getLastChildExcludingLineSets()
		{
			if (_children != null && _children.size() > 0)
			{
				ACompositeChild child = (ACompositeChild)_children.last();
				if (child is FOBlock)
					return (FOBlock)child;
				else if (child is LineSet)
				{
					int count = _children.size();
					if (count > 1)
					{
						int indx = count - 2;
						ObjectWithAttributes owa = (ObjectWithAttributes)_children.getAt(indx);
						if (owa is FOBlock)
							return (FOBlock)owa;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// A leading LineSet triggers removal of formatted, empty LineSets. If a block then comes
		/// first it is returned, but a LineSet that still has lines gives null.
		/// </summary>
		public FOBlock getFirstChild()
		{
			if (_children != null && _children.size() > 0)
			{
				ACompositeChild child = (ACompositeChild)_children.first();
				if (child is FOBlock)
					return (FOBlock)child;
				else if (child is LineSet)
				{
					cullEmptyLinesets();
					child = (ACompositeChild)_children.first();
					if (child is FOBlock)
						return (FOBlock)child;
				}
			}
			return null;
		}

		/// <summary>
		/// Skips at most one leading LineSet, without changing the children.
		/// </summary>
		public FOBlock getFirstChildExcludingLineSets()
		{
			if (_children != null && _children.size() > 0)
			{
				ACompositeChild child = (ACompositeChild)_children.first();
				if (child is FOBlock)
					return (FOBlock)child;
				else if (child is LineSet)
				{
					if (_children.size() > 1)
					{
						ObjectWithAttributes owa = (ObjectWithAttributes)_children.getAt(1);
						if (owa is FOBlock)
							return (FOBlock)owa;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Each child dumps its own position one Trace indent level deeper than this block.
		/// </summary>
		public override void dumpPosition()
		{
			if (!_compacted)
				compact();

			string id = this.fo_id.getString(this);
			if (id.StartsWith("#"))
			{
				id = "";
			}
			else
			{
				id = " id-att=\"" + id + "\"";
			}
			string parent = "nil";
			if (this.getParent() != null)
				parent = "" + this.getParent().getObjectNumber();
			Trace.IndentLevel++;
			foreach (ObjectWithAttributes obj in this._children)
			{
				obj.dumpPosition();
			}
			Trace.IndentLevel--;
		}

		/// <summary>
		/// Walks up the parent chain and reports whether any ancestor is an FORegion.
		/// </summary>
		protected bool connectedToRegion()
		{
			ObjectWithAttributes parent = this.getParent();
			while (parent != null)
			{
				if (parent is FORegion)
				{
					return true;
				}

				parent = parent.getParent();
			}
			return false;
		}

		/// <summary>
		/// True when a block child has a forced break after it, or a break-before that causes a
		/// break while not at the top, at any depth. Only the first block child can have its
		/// break-before excused by being at the top, because the flag is cleared after it. LineSets
		/// neither count nor clear the flag.
		/// </summary>
		public override bool containsChildrenWithPageBreaks(bool currentlyAtTopOfPage)
		{
			if (!_compacted)
				compact();
			if (_children.size() > 0)
			{
				foreach (ObjectWithAttributes child in this._children)
				{
					if (child is FOBlock)
					{
						FOBlock childBlock = (FOBlock)child;

						ePageBreak pageBreak = childBlock.getPageBreakBefore();
						bool pageBreakAfter = childBlock.getPageBreakAfter();

						if (pageBreakAfter || (PageBreakHelper.causesBreak(pageBreak) && !currentlyAtTopOfPage))
						{
							return true;
						}

						if (childBlock.containsChildrenWithPageBreaks(currentlyAtTopOfPage))
							return true;

						currentlyAtTopOfPage = false;
					}
				}
			}
			return false;
		}



		#region ITextDestination Members

		public override bool isTextDestination()
		{
			return true;
		}

		#endregion

		#region IContainBlocksForSpaceResolution Members


		/// <summary>
		/// Space resolution looks past a trailing LineSet to the last real block.
		/// </summary>
		public virtual FOBlock getLastChildForSpaceResolution()
		{
			return getLastChildExcludingLineSets();
		}

		#endregion

		#region IContainBlocksForSpaceResolution Members


		/// <summary>
		/// Same as above for the leading block, skipping one LineSet.
		/// </summary>
		public virtual FOBlock getFirstChildForSpaceResolution()
		{
			return getFirstChildExcludingLineSets();
		}

		#endregion

		/// <summary>
		/// Compacts, computes this block's traits, then recurses into children and footnotes. A
		/// reference area computes its own rotation and passes its own orientation down. Other
		/// blocks pass the parent's orientation through unchanged.
		/// </summary>
		public override void calculateTraitsRecursively(RenderingContext rc, eReferenceOrientation orientationOfParent)
		{
			if (!_compacted)
				compact();

			this.calcTraits(orientationOfParent);

			foreach (ACompositeChild child in this._children)
			{
				if (this is AReferenceArea)
				{
					this.calculateRotation(orientationOfParent);
					child.calculateTraitsRecursively(rc, this.traits_orientation);
				}
				else
				{
					child.calculateTraitsRecursively(rc, orientationOfParent);
				}
			}

			if (_footnotes != null)
			{
				foreach (FOFootnote fnote in _footnotes)
				{
					if (this is AReferenceArea)
					{
						this.calculateRotation(orientationOfParent);
						fnote.calculateTraitsRecursively(rc, this.traits_orientation);
					}
					else
					{
						fnote.calculateTraitsRecursively(rc, orientationOfParent);
					}
				}
			}
		}


	
		/// <summary>
		/// A column or page keep on this block wins. Otherwise a last child that is a block
		/// supplies the result, marked keepIsOnChild. A last LineSet leaves this block's own result
		/// in place.
		/// </summary>
		override public KWNResult getKeepWithNext()
		{
			KWNResult result = base.getKeepWithNext();
			if (result.column || result.page)
				return result;

			if (_children != null && _children.size() > 0)
			{
				ACompositeChild child = (ACompositeChild)_children.last();
				if (child != null)
				{
					if (child is FOBlock)
					{
						FOBlock fob = child as FOBlock;
						result = fob.getKeepWithNext();
						result.keepIsOnChild = true;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Pending inlines that have not been flushed do not count. hasAtLastOneUnformattedLine
		/// reports those separately.
		/// </summary>
		public override bool isEmpty()
		{
			return _children == null || _children.size() == 0;
		}

		public bool hasAtLastOneUnformattedLine()
		{
			if (_unformattedInlines == null)
			{
				return false;
			}
			if (_unformattedInlines.CountInlines() > 0)
			{
				return true;
			}
			return false;
		}

		public bool hasAnyChildren()
		{
			return !this.isEmpty();
		}

		/// <summary>
		/// Positions the children, recalculates the block's own height, and repeats passes when the
		/// orientation needs two-pass layout. Spacing is cloned before the first pass because each
		/// pass mutates it. The second pass then starts from fresh spacing with line heights known
		/// from the first. Reference areas get a third pass after the height is recomputed.
		/// </summary>
		public override void positionChildBlocks(PositioningContext pc, ObjectWithAttributes controllingReferenceArea,
			int blockProgressionDimensionLimit, bool discardOverflow, Spacing spacing)
		{
			bool isRefArea = (this is AReferenceArea);
			bool twoPass = OrientationHelper.needsTwoPassLayout(this);

			Spacing spacingPass1 = null;
			Spacing spacingPass2 = null;

			// keep deep copies of spacing for the later passes
			if (twoPass)
			{
				spacingPass1 = (Spacing)(spacing.Clone());
				if(isRefArea)
					spacingPass2 = (Spacing)(spacing.Clone());
			}

			this.positionChildBlocksImpl(pc, controllingReferenceArea,
				blockProgressionDimensionLimit, discardOverflow, spacing);

			if (twoPass)
			{
				// do a 2nd pass which positions blocks relative to actual height of lines
				this.positionChildBlocksImpl(pc, controllingReferenceArea,
					blockProgressionDimensionLimit, discardOverflow, spacingPass1);
			}
			// A locked height, such as a vertical container sized from its parent's width, is not
			// recomputed from the children.
			if (!this.area_bpdLocked)
			{
				this.recalcOwnBPD(pc.rc);
			}

			if (twoPass)
			{
				if(isRefArea)
					this.positionChildBlocksImpl(pc, controllingReferenceArea,
						blockProgressionDimensionLimit, discardOverflow, spacingPass2);
			}

		}


		/// <summary>
		/// Positions a float at the current offset and lays out its children. It returns the offset
		/// increased by the float's height and resolved space before, unless the float is
		/// absolutely positioned. With discardOverflow and too little room, only the clipped head's
		/// height is added.
		/// </summary>
		public int positionChildFloatBlock(PositioningContext pc, ObjectWithAttributes controllingReferenceArea,
			int blockProgressionDimensionLimit, bool discardOverflow,
			FOFloat block, Spacing spacing, int cumulativeBlockProgressionDimension)
		{
			FOBlock lastPositionedBlock = null;
			eReferenceOrientation orientationPrincipal = this.traits_orientation;


			// No previous block is given, so spacing resolves the float's space-before as if
			// nothing came before it.
			spacing.update(lastPositionedBlock, block);

			int resolvedAdjustmentToReferenceArea = spacing.resolvedSpace;
			block.area_resolvedSpaceBefore = resolvedAdjustmentToReferenceArea;
			ObjectWithAttributes relativeToReferenceArea = controllingReferenceArea;
			if (this is AReferenceArea)
				relativeToReferenceArea = this;
				
			AbstractRegionLayoutManager.positionChildBlock(pc,
				orientationPrincipal,
				relativeToReferenceArea,
				this,
				block,
				cumulativeBlockProgressionDimension,
				1);
			

			Spacing spacingChild = spacing.spawnChild(block);
			block.positionChildBlocks(pc, relativeToReferenceArea,
				block.blockProgressionDimensionLimit(), block.discardOverflow(pc.rc), spacingChild);
			spacing.absorbSpaceAfterFromLastChild(pc.rc, spacingChild, block);

			if (!block.isAbsolutelyPositioned())
			{
				int blockBPDIncSpace = block.area_blockProgressionDimension;
				blockBPDIncSpace += resolvedAdjustmentToReferenceArea;
				if (cumulativeBlockProgressionDimension + blockBPDIncSpace <= blockProgressionDimensionLimit)
				{
					cumulativeBlockProgressionDimension += blockBPDIncSpace;

				}
				else if (!discardOverflow)
				{
					cumulativeBlockProgressionDimension += blockBPDIncSpace;

				}
				else
				{
					// discard overflow
					GetAreaContext gac = new GetAreaContext();
					gac.mps = blockProgressionDimensionLimit - cumulativeBlockProgressionDimension;
					gac.atTopOfPage = true;
					gac.clipping = true;
					gac.rc = pc.rc;
					// Re-lays the float out in the remaining space with clipping on. A null result
					// adds nothing to the offset.
					FOBlock formattedChild_ = block.getArea(gac);
					if (formattedChild_ != null)
					{
						formattedChild_.recalcOwnBPD(pc.rc);
						cumulativeBlockProgressionDimension += formattedChild_.area_blockProgressionDimension;
					}
				}
			}

			return cumulativeBlockProgressionDimension;
		}

		/// <summary>
		/// Only block and LineSet children take part. Floats and other child types are skipped
		/// here.
		/// </summary>
		public void performPostLayoutExpansionAndAlignmentOfChildren(RenderingContext rc)
		{
			foreach (ObjectWithAttributes obj in this._children)
			{
				if (obj is FOBlock)
				{
					FOBlock block = (FOBlock)obj;
					block.performPostLayoutExpansionAndAlignment(rc);
				}
				else if (obj is LineSet)
				{
					LineSet ls = (LineSet)obj;
					ls.performPostLayoutExpansionAndAlignment(rc);
				}
			}
		}

		/// <summary>
		/// Each child is moved and then asked to move its own descendants, so the whole subtree
		/// shifts by (x, y).
		/// </summary>
		public override void offsetChildren(int x, int y)
		{
			foreach (ObjectWithAttributes obj in this._children)
			{
				obj.offsetObject(x, y);
				obj.offsetChildren(x, y);
			}
		}

		/// <summary>
		/// The estimate is the sum of the children's estimates, cached in area_estimate and
		/// returned. An empty block gives 0.
		/// </summary>
		public override int getEstimatedDepth()
		{
			area_estimate = 0;
			foreach (ACompositeChild child in this._children)
			{
				area_estimate += child.getEstimatedDepth();
			}

			return area_estimate;
		}

		/// <summary>
		/// Moves the last child into a new tail block, then keeps moving earlier children while
		/// each keeps with the next, preserving order through addFirst. For example [A, B(keep), C]
		/// leaves [A] here and returns a tail [B, C]. An empty block returns null.
		/// </summary>
		public FOBlock tearOffLastChildren()
		{
			if (_children.size() > 0)
			{
				FOCompositeBlock newBlock = createObjectOfSameClass();
				newBlock.initialiseTail(this);
				newBlock.setOriginalBlock(this);
				newBlock.setParent(this.getParent());

				while (_children.size() > 0)
				{
					if (newBlock._children.size() == 0)
					{
						// always move at least one
						newBlock.add((ACompositeChild)_children.RemoveLast());
					}
					else
					{
						// move if necessary following a KWN
						ACompositeChild last = (ACompositeChild)_children.last();
						if (!last.keepWithNextWithinPage())
							break;
						newBlock.addFirst((ACompositeChild)_children.RemoveLast());
					}
				}
				return newBlock;
			}
			return null;
		}

		/// <summary>
		/// An empty block returns true, since no child lacks a keep.
		/// </summary>
		public bool allChildrenHaveKeepWithNext()
		{
			foreach (ObjectWithAttributes obj in this._children)
			{
				if (!obj.keepWithNextWithinPage())
					return false;
			}
			return true;
		}

		public bool onlyOneChild()
		{
			return _children.size() == 1;
		}

		/// <summary>
		/// Only the first child is reported, because only the first child's height can be changed
		/// when this block splits.
		/// </summary>
		protected override GenericList getChildrenWhichWouldNeedToSplitForThisToSplit()
		{
			if (this._children.size() == 0)
				return null;
			else
			{
				GenericList al = new GenericList();
				// only look at first child - because to be completely 
				// consistent - and to work successfully with LineSets was
				// can only modify the bpd of the first child!
				al.Add(this._children.first());
				return al;
			}
		}


		/// <summary>
		/// Height is borders and padding plus each in-flow child's height and resolved spaces. A
		/// perpendicular block adds its inline dimension instead. Floats do not add: each sets a
		/// floor at the running total plus its own size. For example, borders 10, a block of 50, a
		/// float of 80 and lines of 30 give a floor of 140 and a sum of 90, so the result is 140.
		/// </summary>
		public override void recalcOwnBPDAfterLockCheck(RenderingContext rc)
		{
			// NOTE
			// we will recalculate the block progression dimension according to the size of it's children
			// the side effect of this is that the size of the block will shrink (thats actually fine)
			int bpdBordersAndPadding = amountOfBlockPDBordersAndPadding();



			area_blockProgressionDimension = bpdBordersAndPadding;
			int floatBPD = 0;
			foreach (ACompositeChild child in this._children)
			{
				if (!child.isAbsolutelyPositioned())
				{
					if (child is FOFloat)
					{
						FOFloat childFloat = (FOFloat)child;
						if (OrientationHelper.areParallel(this, childFloat))
						{
							floatBPD = System.Math.Max(floatBPD, area_blockProgressionDimension +
								(childFloat.area_blockProgressionDimension +
									childFloat.area_resolvedSpaceBefore +
									childFloat.area_resolvedSpaceAfter));
						}
						else
						{
							floatBPD = System.Math.Max(floatBPD, area_blockProgressionDimension + childFloat.area_inlineProgressionDimension);
						}
					}
					else if (child is FOBlock)
					{
						FOBlock childBlock = (FOBlock)child;
						if (OrientationHelper.areParallel(this, childBlock))
						{
							this.area_blockProgressionDimension +=
								childBlock.area_blockProgressionDimension +
								childBlock.area_resolvedSpaceBefore +
								childBlock.area_resolvedSpaceAfter;
						}
						else
						{
							area_blockProgressionDimension += childBlock.area_inlineProgressionDimension;
						}
					}
					else if (child is LineSet)
					{
						LineSet childLines = (LineSet)child;

						area_blockProgressionDimension +=
							childLines.area_blockProgressionDimension +
							childLines.area_resolvedSpaceBefore +
							childLines.area_resolvedSpaceAfter;
					}
				}
			}

			// The deepest float bottom wins over the summed height, so a float is never cut off by
			// its container.
			area_blockProgressionDimension = System.Math.Max(area_blockProgressionDimension, floatBPD);

			// A specified height may override the computed one. The content height is then derived
			// from whatever value results.
			this.setBlockProgressionDimensionIfSpecified(rc);

			area_content_blockProgressionDimension = area_blockProgressionDimension - bpdBordersAndPadding;
		}


		/// <summary>
		/// Reference areas first apply any vertical alignment helper, then relative positioning is
		/// applied, then the children do their own expansion and alignment.
		/// </summary>
		public override void performPostLayoutExpansionAndAlignment(RenderingContext rc)
		{
			if (this is AReferenceArea)
			{
				VerticalAlignmentHelperForCompositeBlock valign = rc.getVerticalAlignmentHelper(this);
				if (valign != null)
					valign.align(rc, this);
			}

			applyAnyRelativePositioning();
			this.performPostLayoutExpansionAndAlignmentOfChildren(rc);
		}


		public override bool canContainCharacterData()
		{
			return true;
		}

		/// <summary>
		/// Compares object numbers, so the answer depends on the number recorded by add(FOBlock).
		/// Null returns false.
		/// </summary>
		public bool isYourFirstChild(FOBlock child)
		{
			if (child == null)
			{
				return false;
			}
			long i = child.getObjectNumber();
			return (i == this._objectNumberOfFirstChild);

		}

		/// <summary>
		/// The height is recalculated straight away so that the new space-after on the last child
		/// is counted.
		/// </summary>
		public override void setSpaceAfterOnLastChild(RenderingContext rc, int requestedSpaceAfter)
		{
			if (_children == null || _children.size() < 1)
			{
				return;
			}
			ObjectWithAttributes child = (ObjectWithAttributes)_children.last();
			child.area_resolvedSpaceAfter = requestedSpaceAfter;
			recalcOwnBPD(rc);
		}

		/// <summary>
		/// Each child contributes to the shared MinContent measurement in turn.
		/// </summary>
		public override void getLengthOfLongestLineForTableAutoFormat(MinContent mc)
		{
			if (_children == null || _children.size() < 1)
			{
				return;
			}

			foreach (ACompositeChild acc in _children)
			{
				acc.getLengthOfLongestLineForTableAutoFormat(mc);
			}

		}

		public void clearFootnotes()
		{
			if (this._footnotes != null)
			{
				this._footnotes.Clear();
			}
		}

		/// <summary>
		/// Adds this block's own footnotes to the page's footnote region, skipping ones already
		/// there. Nested blocks' footnotes are not gathered here.
		/// </summary>
		public void getFootnotes(PositioningContext pc)
		{
			if (pc == null || pc.footnoteRegion == null || _footnotes == null)
				return;

			foreach (FOFootnote note in this._footnotes)
			{
				pc.footnoteRegion.addBlockNoDuplicates(note);
			}
		}


		/// <summary>
		/// Collects this block's footnotes and recurses into block children. LineSets are not
		/// searched.
		/// </summary>
		public override void getNestedFootnotes(GenericList here)
		{
			if (_footnotes != null)
				here.AddRange(_footnotes);
			if (_children != null)
			{

				foreach (ACompositeChild acc in _children)
				{
					if (acc is FOBlock)
					{
						FOBlock fob = (FOBlock)acc;
						fob.getNestedFootnotes(here);
					}
				}
			}
		}

		/// <summary>
		/// Unlike footnote collection, anchor ids are gathered from LineSets as well as blocks.
		/// getAreaImpl uses them to choose which footnotes follow a split.
		/// </summary>
		public override void getNestedFootnoteAnchorIds(GenericList here)
		{
			if (_children != null)
			{

				foreach (ACompositeChild acc in _children)
				{
					if (acc is FOBlock)
					{
						FOBlock fob = (FOBlock)acc;
						fob.getNestedFootnoteAnchorIds(here);
					}
					else if (acc is LineSet)
					{
						LineSet fob = (LineSet)acc;
						fob.getNestedFootnoteAnchorIds(here);
					}
				}
			}
		}

		public eWhitespaceTreatment getWhitespaceTreatment()
		{
			return _whitespaceTreatment;
		}

		public eLinefeedTreatment getLinefeedTreatment()
		{
			return _linefeedTreatment;
		}

		/// <summary>
		/// Linefeed treatment defaults to treat_as_space. "ignore" and "preserve" change it,
		/// "treat-as-zero-width-space" logs a warning and keeps the default, and any other value
		/// also keeps the default. White-space treatment defaults to
		/// ignore_if_surrounding_linefeed. Collapse stays true unless the property is exactly
		/// "false".
		/// </summary>
		public override void updateAfterAttributesSet()
		{
			string whiteSpaceTreatment = this.fo_linefeedTreatment.getString(this);

			this._linefeedTreatment = eLinefeedTreatment.treat_as_space;
			if ("ignore".Equals(whiteSpaceTreatment))
			{
				this._linefeedTreatment = eLinefeedTreatment.ignore;
			}
			else if ("preserve".Equals(whiteSpaceTreatment))
			{
				_linefeedTreatment = eLinefeedTreatment.preserve;
			}
			else if ("treat-as-zero-width-space".Equals(whiteSpaceTreatment))
			{
				Logger.getLogger().warning("treat-as-zero-width-space is not supported");
			}

			whiteSpaceTreatment = this.fo_whiteSpaceTreatment.getString(this);

			this._whitespaceTreatment = eWhitespaceTreatment.ignore_if_surrounding_linefeed;
			if ("ignore".Equals(whiteSpaceTreatment))
			{
				this._whitespaceTreatment = eWhitespaceTreatment.ignore;
			}
			else if ("preserve".Equals(whiteSpaceTreatment))
			{
				_whitespaceTreatment = eWhitespaceTreatment.preserve;
			}
			else if ("ignore-if-before-linefeed".Equals(whiteSpaceTreatment))
			{
				_whitespaceTreatment = eWhitespaceTreatment.ignore_if_before_linefeed;
			}
			else if ("ignore-if-after-linefeed".Equals(whiteSpaceTreatment))
			{
				_whitespaceTreatment = eWhitespaceTreatment.ignore_if_after_linefeed;
			}

			this._collapseWhitespace = true;
			whiteSpaceTreatment = this.fo_whiteSpaceCollapse.getString(this);



			if ("false".Equals(whiteSpaceTreatment))
			{
				this._collapseWhitespace = false;
			}

		}

		public bool getWhitespaceCollapse()
		{
			return _collapseWhitespace;
		}

		/// <summary>
		/// Returns the instance supplied by PDFFOCompositeBlockWriter.instance().
		/// </summary>
		public virtual IPDFWriter getWriter()
		{
			return PDFFOCompositeBlockWriter.instance();
		}

		/// <summary>
		/// The widest implied inline dimension among the children. An empty block gives 0.
		/// </summary>
		public override int getImpliedIPDOfChildren()
		{
			int impliedIPD = 0;
			if (this._children != null)
			{
				foreach (ACompositeChild child in this._children)
				{
					impliedIPD = System.Math.Max(impliedIPD, child.getImpliedIPD());
				}
			}
			return impliedIPD;
		}




		/// <summary>
		/// Compacts so that no loose FOLine reaches positioning. The merge and float passes run
		/// only when the normal pass met at least one float.
		/// </summary>
		private void positionChildBlocksImpl(PositioningContext pc, ObjectWithAttributes controllingReferenceArea,
			int blockProgressionDimensionLimit, bool discardOverflow, Spacing spacing)
		{
			if (!_compacted)
				compact();
			bool floatsPresent = positionChildBlocksImpl_Pass1_NormalLayout(pc, controllingReferenceArea,
				blockProgressionDimensionLimit, discardOverflow, spacing);

			if (floatsPresent)
			{
				cullEmptyLinesets();
				positionChildBlocksImpl_Pass2_CombineLinesets(pc, controllingReferenceArea,
				blockProgressionDimensionLimit, discardOverflow, spacing);

				positionChildBlocksImpl_Pass3_InsertLeftFloats(pc, controllingReferenceArea,
				blockProgressionDimensionLimit, discardOverflow, spacing);
			}
		}

		/// <summary>
		/// Drops LineSets that have been formatted but hold no lines. Unformatted LineSets are kept
		/// even when empty.
		/// </summary>
		private void cullEmptyLinesets()
		{
			GenericList old = new GenericList(_children);
			_children = new GenericList();
			foreach (ACompositeChild child in old)
			{
				if (child is LineSet)
				{
					LineSet li = (LineSet)child;
					if (li.hasBeenFormatted()
						&& li.getFormattedLineCount() == 0
						)
						continue;
				}
				_children.push_back(child);
			}
		}

		/// <summary>
		/// Stacks children along the block progression direction, keeping a running offset and
		/// rebuilding _children as it goes. Coordinates decrease down the page: a block at area_y
		/// 700 with 120 already used records 580 as a float's required y.
		/// </summary>
		private bool positionChildBlocksImpl_Pass1_NormalLayout(PositioningContext pc, ObjectWithAttributes controllingReferenceArea,
			int blockProgressionDimensionLimit, bool discardOverflow, Spacing spacing)
		{
			bool floatsPresent = false;
			FOBlock lastPositionedBlock = null;
			int cumulativeBlockProgressionDimension = 0;

			eReferenceOrientation orientationPrincipal = this.traits_orientation;

			GenericList oldChildren = new GenericList(_children);
			_children = new GenericList();
			bool noMoreChildrenRequired = false;
			while (oldChildren.size() > 0)
			{
				ACompositeChild child = (ACompositeChild)oldChildren.RemoveFirst();
				if (noMoreChildrenRequired)
				{
					_children.Add(child);
				}
				else if (child is FOFloat)
				{
					FOFloat floatBlock = (FOFloat)child;
					// The required y is where the float met the flow, and pass 3 later aligns the
					// float against the content at that point.
					floatBlock.setRequiredY(this.area_y - cumulativeBlockProgressionDimension);
					this.positionChildFloatBlock(pc, controllingReferenceArea,
						blockProgressionDimensionLimit, discardOverflow,
						floatBlock, new Spacing(), cumulativeBlockProgressionDimension);

					_children.Add(floatBlock);
					floatsPresent = true;
				}
				else
				{
					if (child is FOBlock)
					{
						bool added = false;
						FOBlock childBlock = (FOBlock)child;
						if (childBlock is FOBlockContainer
							&& OrientationHelper.isHorizontal(this.traits_orientation)
							&& OrientationHelper.isVertical(childBlock.traits_orientation))
						{
							// a vertical block container inside a horizontal parent takes the parent's width as its height
							childBlock.area_blockProgressionDimension = this.area_inlineProgressionDimension;
							childBlock.area_content_blockProgressionDimension =
								childBlock.area_blockProgressionDimension -
								childBlock.amountOfBordersAndPaddingInline();

							childBlock.area_bpdLocked = true;
						}

						// Resets any intrusion left by an earlier float pass and clears cached
						// indents before the child is positioned again.
						childBlock.area_startIntrusion = 0;
						childBlock.invalidateIndentCaches();
						spacing.update(lastPositionedBlock, childBlock);

						childBlock.area_resolvedSpaceBefore = spacing.resolvedSpace;
						ObjectWithAttributes relativeToReferenceArea = controllingReferenceArea;
						if (this is AReferenceArea)
							relativeToReferenceArea = this;
				
						AbstractRegionLayoutManager.positionChildBlock(pc, orientationPrincipal,
							relativeToReferenceArea,
							this, childBlock, cumulativeBlockProgressionDimension, 1);
						Spacing spacingChild = spacing.spawnChild(childBlock);
						childBlock.positionChildBlocks(pc, relativeToReferenceArea,
							childBlock.blockProgressionDimensionLimit(), childBlock.discardOverflow(pc.rc), spacingChild);
						spacing.absorbSpaceAfterFromLastChild(pc.rc, spacingChild, childBlock);

						// Absolutely positioned children stay in the list but add nothing to the
						// offset.
						if (childBlock.isAbsolutelyPositioned())
						{
							// abspos don't take up space in parent
							_children.Add(child);
						}
						else
						{
							int areaBPD = childBlock.area_blockProgressionDimension +
								childBlock.area_resolvedSpaceBefore + childBlock.area_resolvedSpaceAfter;

							// A child that fits, or any child when overflow is kept, is added at
							// full height.
							if ((cumulativeBlockProgressionDimension + areaBPD) <= blockProgressionDimensionLimit)
							{
								_children.Add(child);
								added = true;
								cumulativeBlockProgressionDimension += areaBPD;
							}
							else if (!discardOverflow)
							{
								_children.Add(child);
								added = true;
								cumulativeBlockProgressionDimension += areaBPD;
							}
							else
							{
								// attempt to re-layout child - setting the limit - and discarding overflow
								GetAreaContext gac = new GetAreaContext();
								gac.mps = blockProgressionDimensionLimit - cumulativeBlockProgressionDimension;
								gac.atTopOfPage = true;
								gac.clipping = true;
								gac.rc = pc.rc;
								// Otherwise the child is re-laid out clipped to the remaining
								// space. The loop then ends, so children still in oldChildren are
								// left out of _children, and a null result leaves this child out
								// as well.
								FOBlock formattedChild = childBlock.getArea(gac);
								if (formattedChild == null)
									break;

								formattedChild.recalcOwnBPD(gac.rc);

								formattedChild.area_startIntrusion = 0;
								formattedChild.invalidateIndentCaches();

								formattedChild.positionChildBlocks(pc, relativeToReferenceArea,
									formattedChild.blockProgressionDimensionLimit(),
									formattedChild.discardOverflow(pc.rc), new Spacing());
								cumulativeBlockProgressionDimension += formattedChild.area_blockProgressionDimension;
								added = true;
								_children.Add(formattedChild);
								break;
							}
						}

						if (added)
						{
							// Once later content could not be seen, the remaining children are
							// appended without being positioned. continue skips the spacing
							// updates below.
							if (this.canStopFormattingCosOffPage(blockProgressionDimensionLimit))
							{
								// no point in formatting more - 
								// - for normal block parents, areas after the block progression 
								// limit will be clipped, and not displayed. 
								// - for inline (eg RB) parents, areas NOT after will be clipped - and not displayed
								// we can therefore prevent this child / cause a split / page break / new pot if skipped as required
								noMoreChildrenRequired = true;
								continue;
							}

							lastPositionedBlock = childBlock;
						}
					}
					else if (child is LineSet)
					{
						LineSet childLines = (LineSet)child;
						childLines.area_startIntrusion = 0;
						childLines.invalidateIndentCaches();
						// Horizontal blocks place lines below by lowering y. Vertical blocks
						// advance along x.
						if (OrientationHelper.isHorizontal(this))
						{
							childLines.area_x = this.area_content_x;
							childLines.area_y = childLines.area_content_y = this.area_content_y - cumulativeBlockProgressionDimension;
						}
						else
						{
							childLines.area_x = this.area_content_x + cumulativeBlockProgressionDimension;
							childLines.area_y = childLines.area_content_y = this.area_content_y;
						}
						// The intrusion was just reset to 0, so the lines get the full content
						// width here. Pass 3 narrows them beside floats.
						childLines.area_content_x = childLines.area_x + childLines.area_startIntrusion;
						childLines.area_inlineProgressionDimension = this.area_content_inlineProgressionDimension - childLines.area_startIntrusion;
						childLines.area_content_inlineProgressionDimension = childLines.area_inlineProgressionDimension;
						childLines.positionChildObjects(pc.rc, orientationPrincipal);

						int linesBPD = childLines.area_blockProgressionDimension;
						if ((cumulativeBlockProgressionDimension + linesBPD) <= blockProgressionDimensionLimit)
						{
							_children.Add(child);
							cumulativeBlockProgressionDimension += linesBPD;
						}
						else if (!discardOverflow)
						{
							_children.Add(child);
							cumulativeBlockProgressionDimension += linesBPD;
						}
						else
						{
							// attempt to re-layout the lines - setting the limit - and discarding overflow
							GetAreaContext gac = new GetAreaContext();
							gac.mps = blockProgressionDimensionLimit - cumulativeBlockProgressionDimension;
							gac.atTopOfPage = true;
							gac.clipping = true;
							gac.rc = pc.rc;
							// Clipped lines are split with widows and orphans set to 0.
							LineSet formattedLines = childLines.getArea(pc.rc, (FOBlock)this, gac.mps, gac.atTopOfPage, 0, 0);
							if (formattedLines == null)
								break;

							formattedLines.recalcOwnBPD(pc.rc);
							cumulativeBlockProgressionDimension += formattedLines.area_blockProgressionDimension;
							_children.Add(formattedLines);
							break;
						}
					}
					// After the first in-flow child, spacing no longer treats later children as
					// the first in the reference area.
					spacing.isFirstChildOfReferenceArea = false;
				}

			} // looping over the children of the flow object

			return floatsPresent;
		}

		/// <summary>
		/// When a float sits between a formatted LineSet and another LineSet, the two are merged
		/// into the first and repositioned, and the float follows the merged set. For example [LS1,
		/// F, LS2, B] becomes [LS1+LS2, F, B]. A float at either end of the list is copied
		/// unchanged.
		/// </summary>
		private void positionChildBlocksImpl_Pass2_CombineLinesets(PositioningContext pc, ObjectWithAttributes controllingReferenceArea,
			int blockProgressionDimensionLimit, bool discardOverflow, Spacing spacing)
		{
			GenericList oldChildren = new GenericList(_children);
			_children = new GenericList();

			bool noMoreChildrenRequired = false;
			eReferenceOrientation or = traits_orientation;

			while (oldChildren.size() > 0)
			{
				ACompositeChild child = (ACompositeChild)oldChildren.RemoveFirst();
				if (noMoreChildrenRequired)
				{
					_children.Add(child);
				}
				else if (!(child is FOFloat))
				{
					_children.push_back((ACompositeChild)child);
				}
				else
				{
					if (_children.size() > 0 && oldChildren.size() > 0)
					{
						ACompositeChild lastPositionedChild = (ACompositeChild)_children.last();
						if (lastPositionedChild is LineSet)
						{
							LineSet lastls = (LineSet)lastPositionedChild;
							if (lastls.getFormattedLineCount() > 0)
							{
								// when there are two linesets together - merge them 
								ACompositeChild nextChild = (ACompositeChild)oldChildren.first();
								if (nextChild is LineSet)
								{
									// we have a series of linesets
									LineSet nextls = (LineSet)nextChild;
									lastls.combine(nextls);
									// and re do the lot IMPORTANT !
									lastls.positionChildObjects(pc.rc, or);
									oldChildren.RemoveFirst();
								}
							}
						}
					}

					_children.push_back((ACompositeChild)child);
				}
			}
		}

		/// <summary>
		/// For each float, finds the child that starts above the float's required y and extends
		/// below it. That child is split so its head ends there, and the float is aligned to the
		/// head's bottom. Following children are reformatted narrower beside the float until its
		/// height is used up. Everything after that is shifted to close the gap.
		/// </summary>
		private void positionChildBlocksImpl_Pass3_InsertLeftFloats(PositioningContext pc, ObjectWithAttributes controllingReferenceArea,
			int blockProgressionDimensionLimit, bool discardOverflow, Spacing spacing)
		{
			int bpdPreviousChildren = 0;
			FOBlock lastPositionedBlock = null;
			eReferenceOrientation or = traits_orientation;
			for (int i = 0; i < _children.size(); i++)
			{
				ACompositeChild child = (ACompositeChild)_children.getAt(i);
				if (child is FOFloat)
				{
					FOFloat fl = (FOFloat)child;

					int floatsRequiredY = fl.getRequiredY();
					ACompositeChild blockOrLinesetPositionedAfterThisFloat = null;
					int q = 0;
					// The search runs only when the required y is below this block's top. A float
					// at the very top finds nothing and keeps its position.
					while (floatsRequiredY < this.area_y && q < _children.size())
					{
						ACompositeChild dinky = (ACompositeChild)_children.getAt(q);
						if (!(dinky is FOFloat))
						{
							ObjectWithAttributes dinkyThing = (ObjectWithAttributes)dinky;
							if (dinkyThing.area_y > floatsRequiredY)
							{
								// Y is smaller than the area Y of object, ie it is higher on the page
								int top = dinkyThing.area_y - dinkyThing.area_blockProgressionDimension;
								if (top < floatsRequiredY)
								{
									blockOrLinesetPositionedAfterThisFloat = dinky;
									break;
								}
							}
						}
						q++;
					}


					int rowHeightArbitraryForNow = fl.area_blockProgressionDimension;

					// we can't just get the area of the last block post-layout,
					// what we need to do is try to re-layout it

					int suitableWidthForForcedFormatting = fl.getImpliedIPD();

					GetAreaContext unlimitedlimitgac = new GetAreaContext();
					unlimitedlimitgac.mps = rowHeightArbitraryForNow;
					unlimitedlimitgac.atTopOfPage = true;
					unlimitedlimitgac.clipping = true;
					unlimitedlimitgac.rc = pc.rc;
					if (blockOrLinesetPositionedAfterThisFloat != null)
					{
						if (blockOrLinesetPositionedAfterThisFloat is FOBlock)
						{
							FOBlock blockOrLinesetPositionedAfterThisFloatBlock = (FOBlock)blockOrLinesetPositionedAfterThisFloat;
							unlimitedlimitgac.mps = blockOrLinesetPositionedAfterThisFloatBlock.area_y - floatsRequiredY;

							// For composite blocks, the limit is increased by a further getMps
							// value read from that block before the split is attempted.
							if (blockOrLinesetPositionedAfterThisFloatBlock is FOCompositeBlock)
							{
								// block containers and composite blocks
								int m = blockOrLinesetPositionedAfterThisFloatBlock.@get((short)111).@get(283).getMps(blockOrLinesetPositionedAfterThisFloatBlock);
								unlimitedlimitgac.mps += m;
							}
							FOBlock suggestedGridBlock = blockOrLinesetPositionedAfterThisFloatBlock.getArea(unlimitedlimitgac);
							if (suggestedGridBlock != null)
							{
								// insert this into the list of children
								_children.setAt(q, suggestedGridBlock);
								fl.area_y = suggestedGridBlock.area_y -
									suggestedGridBlock.area_blockProgressionDimension;
								// and put the un attempted block further down the list
								_children.Insert(i + 1, blockOrLinesetPositionedAfterThisFloatBlock);
							}
							else
							{
								// we cannot fit the child on the remainder of the page
								// place the start of the float next to it
								fl.area_y = blockOrLinesetPositionedAfterThisFloatBlock.area_y -
									blockOrLinesetPositionedAfterThisFloatBlock.area_blockProgressionDimension;
							}
						}
						else if (blockOrLinesetPositionedAfterThisFloat is LineSet)
						{
							// linesets
							LineSet linesetPositionedAfterThisFloat =
								(LineSet)blockOrLinesetPositionedAfterThisFloat;
							unlimitedlimitgac.mps = linesetPositionedAfterThisFloat.area_y - floatsRequiredY;
							LineSet suggestedGridLineset = linesetPositionedAfterThisFloat.getArea(
								pc.rc, this, unlimitedlimitgac.mps + 1,				// +1 to make sure that we leave a decent gap between the two 
								false,
								0, 0);
							if (suggestedGridLineset != null)
							{
								// insert this into the list of children
								_children.setAt(q, suggestedGridLineset);
								fl.area_y = suggestedGridLineset.area_y -
									suggestedGridLineset.area_blockProgressionDimension;
								// and put the un attempted block further down the list
								_children.Insert(i + 1, linesetPositionedAfterThisFloat);
							}
							else
							{
								// we cannot fit the child on the remainder of the page
								// place the start of the float next to it
								fl.area_y = linesetPositionedAfterThisFloat.area_y -
									linesetPositionedAfterThisFloat.area_blockProgressionDimension;
							}

						}
					}

					// Offset from this block's top to the float's top, which is the starting point
					// for the children reflowed beside it.
					bpdPreviousChildren = area_y - fl.area_y;

					// we now need to re-process the following children

					int childrenIndex = i + 1;

					// Runs while float height remains. A child that differs from the float's width
					// is reformatted with the float's implied width as intrusion. One that fits
					// inside the remaining height reduces it. One that overruns is split, with the
					// head placed beside the float and the remainder reformatted full width below
					// it.
					int extraBPD = 0;

					// next child after float
					while (rowHeightArbitraryForNow > 0
						&& childrenIndex < _children.size())
					{
						ACompositeChild dinky = (ACompositeChild)_children.getAt(childrenIndex);
						if (dinky is FOBlock)
						{
							// Blocks
							FOBlock childBlock = (FOBlock)dinky;

							if (suitableWidthForForcedFormatting != childBlock.area_startIntrusion)
							{
								childBlock.formatWithIntrusion(pc, controllingReferenceArea, this,
									suitableWidthForForcedFormatting, spacing, bpdPreviousChildren, lastPositionedBlock);
							}
							extraBPD =
								childBlock.area_blockProgressionDimension +
								childBlock.area_resolvedSpaceAfter +
								childBlock.area_resolvedSpaceBefore;
							if (extraBPD < rowHeightArbitraryForNow)
							{
								rowHeightArbitraryForNow -= extraBPD;
							}
							else
							{
								// force format more - go on
								int restOfPage = childBlock.@get((short)111).@get(283).getMps(childBlock);
								unlimitedlimitgac.mps = rowHeightArbitraryForNow + restOfPage;
								FOBlock suggestedGridBlock = childBlock.getArea(unlimitedlimitgac);
								if (suggestedGridBlock != null)
								{
									extraBPD =
										suggestedGridBlock.area_blockProgressionDimension +
										suggestedGridBlock.area_resolvedSpaceBefore;

									// Inserting the head at childrenIndex pushes the original to
									// the next slot. The extra increment below, together with the
									// one at the loop end, steps past both.
									_children.Insert(childrenIndex, suggestedGridBlock);
									bpdPreviousChildren += extraBPD;
									rowHeightArbitraryForNow -= suggestedGridBlock.area_blockProgressionDimension;
									// the remaining child now goes below the float
									childBlock.formatWithIntrusion(pc, controllingReferenceArea, this,
										0, spacing, bpdPreviousChildren, lastPositionedBlock);
									extraBPD =
										childBlock.area_blockProgressionDimension +
										childBlock.area_resolvedSpaceBefore +
										childBlock.area_resolvedSpaceAfter;

									rowHeightArbitraryForNow -= extraBPD;
									childrenIndex++;
								}
							}
						}
						else if (dinky is LineSet)
						{
							// Lines
							LineSet childLines = (LineSet)dinky;
							if (suitableWidthForForcedFormatting != childLines.area_startIntrusion)
							{
								childLines.formatWithIntrusion(pc,
									suitableWidthForForcedFormatting, this, bpdPreviousChildren, traits_orientation);
							}
							extraBPD = childLines.area_blockProgressionDimension;
							if (extraBPD < rowHeightArbitraryForNow)
							{
								rowHeightArbitraryForNow -= extraBPD;
							}
							else
							{
								// force format more - go on
								int restOfPage = childLines.@get((short)111).@get(283).getMps(childLines);
								LineSet suggestedGridBlock =
									childLines.getArea(pc.rc, this, rowHeightArbitraryForNow + restOfPage,
									true,// force formatting 
									0, 0);
								if (suggestedGridBlock != null)
								{
									extraBPD = suggestedGridBlock.area_blockProgressionDimension;

									_children.Insert(childrenIndex, suggestedGridBlock);
									bpdPreviousChildren += extraBPD;
									rowHeightArbitraryForNow -= suggestedGridBlock.area_blockProgressionDimension;
									// the remaining lines now go below the float
									childLines.formatWithIntrusion(pc, 0, this, bpdPreviousChildren, traits_orientation);
									extraBPD = childLines.area_blockProgressionDimension;

									rowHeightArbitraryForNow -= extraBPD;
									childrenIndex++;
								}
							}
						}

						childrenIndex++;
						bpdPreviousChildren += extraBPD;
					}



					// Shifts every following child by one amount, so the first starts at area_y
					// minus bpdPreviousChildren. For example, area_y 700, 250 used and a first
					// child at 480 give diff -30, moving all of them 30 lower.
					bool first = true;
					int diff = 0;
					for (; childrenIndex < _children.size(); childrenIndex++)
					{
						ACompositeChild adjustcum = (ACompositeChild)_children.getAt(childrenIndex);
						if (first)
						{
							if (adjustcum is FOBlock)
							{
								FOBlock fob = (FOBlock)adjustcum;
								diff = area_y - bpdPreviousChildren - fob.area_y;
							}
							else if (adjustcum is LineSet)
							{
								LineSet fob = (LineSet)adjustcum;
								diff = area_y - bpdPreviousChildren - fob.area_y;
							}
							first = false;
						}

						if (adjustcum is FOBlock)
						{
							FOBlock fob = (FOBlock)adjustcum;
							fob.offsetObjectAndChildren(0, diff);
						}
						else if (adjustcum is LineSet)
						{
							LineSet fob = (LineSet)adjustcum;
							fob.offsetObjectAndChildren(0, diff);
						}
					}
				}
				else
				{
					// Non-float children only add their height and spaces to the running offset.
					ObjectWithAttributes previousChild = (ObjectWithAttributes)child;
					bpdPreviousChildren += previousChild.area_blockProgressionDimension +
						previousChild.area_resolvedSpaceAfter + previousChild.area_resolvedSpaceBefore;
				}
			}
		}

		/// <summary>
		/// Puts another block's children in front of this block's and always returns true. If one
		/// of the other's children, searched from its end, comes from the same original block or
		/// LineSet as this first child, the two are joined through prepend and the extra piece is
		/// dropped. For example, other [A, B1] and this [B2, C] give [A, B1+B2, C].
		/// </summary>
		public override bool prependImpl(ObjectWithAttributes other)
		{
			FOCompositeBlock otherfocb = (FOCompositeBlock)other;

			if (otherfocb._children == null || otherfocb._children.size() == 0)
				return true;
			else if (this._children == null || this._children.size() == 0)
			{
				// Taking from the other's end and pushing to this block's front keeps the other's
				// order intact.
				while (otherfocb._children.size() > 0)
				{
					ACompositeChild moving = (ACompositeChild)otherfocb._children.RemoveLast();
					moving.setParent(this);
					this._children.push_front(moving);
				}
				return true;
			}

			// match last of new children with start of original
			//
			ObjectWithAttributes otherlast = (ObjectWithAttributes)otherfocb._children.last();
			ObjectWithAttributes thisfirst = (ObjectWithAttributes)this._children.first();
			if (!otherlast.isSameOriginalBlockOrLineset(thisfirst))
			{
				// they will not definitely be the same object - as the ones we are prepending
				// have been backed up!
				GenericList other_children_reversed = otherfocb._children.reversed();
				foreach (ObjectWithAttributes owa in other_children_reversed)
				{
					if (owa.isSameOriginalBlockOrLineset(thisfirst))
					{
						otherlast = owa;
						break;
					}
				}
			}
			if (otherlast.isSameOriginalBlockOrLineset(thisfirst))
			{
				if (thisfirst.prepend(otherlast))
				{
					otherfocb._children.Remove(otherlast);
				}
			}

			while (otherfocb._children.size() > 0)
			{
				ACompositeChild moving = (ACompositeChild)otherfocb._children.RemoveLast();
				moving.setParent(this);
				this._children.push_front(moving);
			}
			return true;
		}

		/// <summary>
		/// The visitor sees this block and then its children, unless it is an
		/// IVisitRowsButDontEnterThem. Footnotes are not visited.
		/// </summary>
		public override void accept(IVisitor visitor)
		{
			visitor.visit(this);
			if (this._children != null && !(visitor is IVisitRowsButDontEnterThem))
			{
				this._children.accept(visitor);
			}
		}

	}
}
