/*
 * Lays out a table-and-caption block, a node holding at most one caption and one table. The parts
 * are either stacked (caption before or after the table) or placed side by side (caption at the
 * start or end). Each concrete node positions its parts through positionTableOrCaption, recomputes
 * its own block-progression size from theirs, and after layout shifts each part horizontally by
 * text alignment. For page splitting, each node builds a matching adaptor over itself and hands it
 * to a SolutionHelper, whose vertical or horizontal routines reach the parts through that adaptor
 * in the node's visual order. The setters and Clone keep each part's parent pointing at the node
 * that owns it.
 */
namespace ibex4.formattingobjects.tableandcaption {
	using System;
	using System.Collections;
	using ibex4;
	using ibex4.layout;
	using ibex4.formattingobjects;
	using ibex4.logical;
	using ibex4.renderer;
	using ibex4.collections;
	using ibex4.constants;
	using ibex4.formattingobjects.tables;
	using ibex4.regions;
	using ibex4.fonts;
	using ibex4.utils;
	using ibex4.destinations.pdf.writers;
	using ibex4.interfaces;
	using ibex4.utils.columnwidthcalcs;
	/// <summary>
	/// Answers child, solution and splittability questions for the splitting helper on behalf of
	/// one table-and-caption node. The table is read once in the constructor, so first and
	/// remove_first as defined here do not see a table set on the node later.
	/// </summary>
	internal abstract class SolutionHelperAdaptor_FOTableAndCaption : SolutionHelperAdaptor {
		protected FOTableAndCaption _t_and_c;
		protected ibex4.formattingobjects.tables.FOTable _inner_table;
		public SolutionHelperAdaptor_FOTableAndCaption(FOTableAndCaption block) : base(block) {
			_t_and_c = block;
			if (_t_and_c != null) {
				_inner_table = _t_and_c.getTable();
			}
		}
		/// <summary>
		/// Delegates to the node, which counts as empty only when it has no table, whatever the
		/// caption.
		/// </summary>
		public override bool empty() {
			return _t_and_c.empty();
		}
		/// <summary>
		/// Delegates to first on the table cached at construction, or gives null when there was
		/// none.
		/// </summary>
		public override ibex4.logical.ObjectWithAttributes first() {
			if (_inner_table == null) {
				return null;
			}
			return _inner_table.first();
		}
		public override ibex4.logical.ObjectWithAttributes remove_first() {
			if (_inner_table == null) {
				return null;
			}
			return _inner_table.first();
		}
		/// <summary>
		/// Only caption and table children are taken, and only into a table-and-caption head;
		/// anything else returns without effect. A second child of the same type replaces the first
		/// through the setter, which also reparents it.
		/// </summary>
		public override void addChildElementToHeadElement(BlockLevelNode head, ibex4.logical.ObjectWithAttributes child) {
			if (!(head is FOTableAndCaption) || (!(child is ibex4.formattingobjects.tables.FOTableCaption) && !(child is ibex4.formattingobjects.tables.FOTable))) {
				return;
			}
			ibex4.formattingobjects.tableandcaption.FOTableAndCaption t_and_c = (ibex4.formattingobjects.tableandcaption.FOTableAndCaption)head;
			if (child is ibex4.formattingobjects.tables.FOTableCaption) {
				t_and_c.setCaption((ibex4.formattingobjects.tables.FOTableCaption)child);
				return;
			}
			if (child is ibex4.formattingobjects.tables.FOTable) {
				t_and_c.setTable((ibex4.formattingobjects.tables.FOTable)child);
				return;
			}
		}
		/// <summary>
		/// The whole node is offered as one candidate through a table-and-caption splitting
		/// solution.
		/// </summary>
		public override ibex4.layout.Solution getClassSpecificSolution() {
			return new ibex4.layout.TableAndCaptionSplittingSolution(_t_and_c);
		}
		/// <summary>
		/// A caption is always reported as unsplittable; other types fall back to the base rule.
		/// </summary>
		public override bool getTypeCannotBeSplit(ibex4.logical.ObjectWithAttributes obj) {
			if (obj is ibex4.formattingobjects.tables.FOTableCaption) {
				return true;
			}
			return base.getTypeCannotBeSplit(obj);
		}
		/// <summary>
		/// Gives 0, 1 or 2, depending on which parts are present.
		/// </summary>
		public override int getChildElementsSize() {
			return _t_and_c.size();
		}
	}
	/// <summary>
	/// Adaptor for a caption placed above the table: every accessor yields the caption before the
	/// table, which matches the order in which FOTableAndCaption_Before positions them.
	/// </summary>
	internal class SolutionHelperAdaptor_FOTableAndCaption_Before : SolutionHelperAdaptor_FOTableAndCaption {
		public SolutionHelperAdaptor_FOTableAndCaption_Before(FOTableAndCaption_Before block) : base(block) {
		}
		public override BlockLevelNode createObjectOfSameClass(RenderingContext rc) {
			return new ibex4.formattingobjects.tableandcaption.FOTableAndCaption_Before(rc);
		}
		/// <summary>
		/// Reads the node's current fields rather than the cached table, so a part already detached
		/// by remove_first is no longer returned.
		/// </summary>
		public override ibex4.logical.ObjectWithAttributes first() {
			ibex4.formattingobjects.tables.FOTableCaption cap = _t_and_c.getCaption();
			if (cap != null) {
				return cap;
			}
			ibex4.formattingobjects.tables.FOTable table = _t_and_c.getTable();
			if (table != null) {
				return table;
			}
			return null;
		}
		public override int getChildElementsSize() {
			return _t_and_c.size();
		}
		/// <summary>
		/// Detaches a part by nulling the node's field, so repeated calls yield the caption, then
		/// the table, then null. Example: with both parts present, the first call returns the
		/// caption and size drops from 2 to 1.
		/// </summary>
		public override ibex4.logical.ObjectWithAttributes remove_first() {
			ibex4.formattingobjects.tables.FOTableCaption cap = _t_and_c.getCaption();
			if (cap != null) {
				_t_and_c.setCaption(null);
				return cap;
			}
			ibex4.formattingobjects.tables.FOTable table = _t_and_c.getTable();
			if (table != null) {
				_t_and_c.setTable(null);
				return table;
			}
			return null;
		}
		/// <summary>
		/// Index 0 is the leading part that is present: the caption, or the table when there is no
		/// caption. Any index other than 0 or 1 gives null.
		/// </summary>
		public override ibex4.logical.ObjectWithAttributes getChildElementAt(int index) {
			ibex4.formattingobjects.tables.FOTableCaption cap = _t_and_c.getCaption();
			ibex4.formattingobjects.tables.FOTable table = _t_and_c.getTable();
			if (index == 0) {
				if (cap != null) {
					return cap;
				}
				return table;
			}
			if (index == 1) {
				return table;
			}
			return null;
		}
	}
	/// <summary>
	/// Mirror of the Before adaptor for a caption placed below the table: the table comes first in
	/// every accessor.
	/// </summary>
	internal class SolutionHelperAdaptor_FOTableAndCaption_After : SolutionHelperAdaptor_FOTableAndCaption {
		public SolutionHelperAdaptor_FOTableAndCaption_After(FOTableAndCaption_After block) : base(block) {
		}
		public override BlockLevelNode createObjectOfSameClass(RenderingContext rc) {
			return new ibex4.formattingobjects.tableandcaption.FOTableAndCaption_After(rc);
		}
		public override ibex4.logical.ObjectWithAttributes getChildElementAt(int index) {
			ibex4.formattingobjects.tables.FOTableCaption cap = _t_and_c.getCaption();
			ibex4.formattingobjects.tables.FOTable table = _t_and_c.getTable();
			if (index == 0) {
				if (table != null) {
					return table;
				}
				return cap;
			}
			if (index == 1) {
				return cap;
			}
			return null;
		}
		public override ibex4.logical.ObjectWithAttributes first() {
			ibex4.formattingobjects.tables.FOTable table = _t_and_c.getTable();
			if (table != null) {
				return table;
			}
			ibex4.formattingobjects.tables.FOTableCaption cap = _t_and_c.getCaption();
			if (cap != null) {
				return cap;
			}
			return null;
		}
		/// <summary>
		/// Takes the table before the caption, nulling each field on the node as it goes, so a
		/// third call returns null.
		/// </summary>
		public override ibex4.logical.ObjectWithAttributes remove_first() {
			ibex4.formattingobjects.tables.FOTable table = _t_and_c.getTable();
			if (table != null) {
				_t_and_c.setTable(null);
				return table;
			}
			ibex4.formattingobjects.tables.FOTableCaption cap = _t_and_c.getCaption();
			if (cap != null) {
				_t_and_c.setCaption(null);
				return cap;
			}
			return null;
		}
	}
	/// <summary>
	/// Shared base for side-by-side layouts. The helper is told the layout is not vertical, and
	/// each child gets its own splitting solution.
	/// </summary>
	internal abstract class SolutionHelperAdaptor_FOTableAndCaption_horizontal : SolutionHelperAdaptor_FOTableAndCaption {
		public SolutionHelperAdaptor_FOTableAndCaption_horizontal(FOTableAndCaption block) : base(block) {
		}
		/// <summary>
		/// Table children get a table splitting solution and caption children a caption splitting
		/// solution; any other child gets null.
		/// </summary>
		public override ibex4.layout.Solution getClassSpecificSolutionForChild(BlockLevelNode child) {
			if (child is ibex4.formattingobjects.tables.FOTable) {
				return new ibex4.layout.TableSplittingSolution(child);
			}
			if (child is ibex4.formattingobjects.tables.FOTableCaption) {
				return new ibex4.layout.TableCaptionSplittingSolution(child);
			}
			return null;
		}
		public override bool getLayoutIsVertical() {
			return false;
		}
		/// <summary>
		/// Side-by-side parts are not taken from the front here, so both first and remove_first
		/// return null and leave the node unchanged; the children are reached by index instead.
		/// </summary>
		public override ibex4.logical.ObjectWithAttributes first() {
			return null;
		}
		public override ibex4.logical.ObjectWithAttributes remove_first() {
			return null;
		}
	}
	/// <summary>
	/// Adaptor for a caption on the start side: index 0 prefers the caption, in the same order as
	/// FOTableAndCaption_Start's enumeration.
	/// </summary>
	internal class SolutionHelperAdaptor_FOTableAndCaption_Start : SolutionHelperAdaptor_FOTableAndCaption_horizontal {
		public SolutionHelperAdaptor_FOTableAndCaption_Start(FOTableAndCaption_Start block) : base(block) {
		}
		public override BlockLevelNode createObjectOfSameClass(RenderingContext rc) {
			return new ibex4.formattingobjects.tableandcaption.FOTableAndCaption_Start(rc);
		}
		public override ibex4.logical.ObjectWithAttributes getChildElementAt(int index) {
			ibex4.formattingobjects.tables.FOTableCaption cap = _t_and_c.getCaption();
			ibex4.formattingobjects.tables.FOTable table = _t_and_c.getTable();
			if (index == 0) {
				if (cap != null) {
					return cap;
				}
				return table;
			}
			if (index == 1) {
				return table;
			}
			return null;
		}
	}
	/// <summary>
	/// Adaptor for a caption on the end side: index 0 prefers the table, matching
	/// FOTableAndCaption_End's enumeration and positioning order.
	/// </summary>
	internal class SolutionHelperAdaptor_FOTableAndCaption_End : SolutionHelperAdaptor_FOTableAndCaption_horizontal {
		public SolutionHelperAdaptor_FOTableAndCaption_End(FOTableAndCaption_End block) : base(block) {
		}
		public override ibex4.logical.ObjectWithAttributes getChildElementAt(int index) {
			ibex4.formattingobjects.tables.FOTableCaption cap = _t_and_c.getCaption();
			ibex4.formattingobjects.tables.FOTable table = _t_and_c.getTable();
			if (index == 0) {
				if (table != null) {
					return table;
				}
				return cap;
			}
			if (index == 1) {
				return cap;
			}
			return null;
		}
		public override BlockLevelNode createObjectOfSameClass(RenderingContext rc) {
			return new ibex4.formattingobjects.tableandcaption.FOTableAndCaption_End(rc);
		}
	}
	/// <summary>
	/// Base node holding the two parts. Subclasses decide the arrangement, their own block size and
	/// the split strategy, while this class supplies cloning, access to the parts, positioning of
	/// one part, post-layout alignment and visiting.
	/// </summary>
	internal abstract class FOTableAndCaption : BlockLevelNode, ICloneable, IPDFWritable, SupportsPartialSolutions {
		protected FOTableCaption _caption;
		protected FOTable _table;
		public FOTableAndCaption(RenderingContext rc) : base(rc) {
		}
		/// <summary>
		/// Deep-copies both parts and points their parent at the clone, so the copied parts belong
		/// to the clone rather than to the original node.
		/// </summary>
		public override object Clone() {
			FOTableAndCaption cloned = (FOTableAndCaption)base.Clone();
			if (_caption != null) {
				cloned._caption = (ibex4.formattingobjects.tables.FOTableCaption)_caption.Clone();
				cloned._caption.setParent(cloned);
			}
			if (_table != null) {
				cloned._table = (ibex4.formattingobjects.tables.FOTable)_table.Clone();
				cloned._table.setParent(cloned);
			}
			return cloned;
		}
		public int size() {
			int sz = 0;
			if (_caption != null) {
				sz++;
			}
			if (_table != null) {
				sz++;
			}
			return sz;
		}
		public ibex4.formattingobjects.tables.FOTableCaption getCaption() {
			return _caption;
		}
		public ibex4.formattingobjects.tables.FOTable getTable() {
			return _table;
		}
		/// <summary>
		/// Passing null clears the part, and a non-null part is reparented to this node; the
		/// adaptors use this to attach and detach parts.
		/// </summary>
		public void setCaption(ibex4.formattingobjects.tables.FOTableCaption caption) {
			_caption = caption;
			if (_caption != null) {
				_caption.setParent(this);
			}
		}
		public void setTable(ibex4.formattingobjects.tables.FOTable table) {
			_table = table;
			if (_table != null) {
				_table.setParent(this);
			}
		}
		public override string getDescriptionForErrorMessages() {
			return "table-and-caption";
		}
		/// <summary>
		/// Places one part at the given block offset and then lays out the part's own children. The
		/// shared spacing object resolves this part's space before against what came earlier. After
		/// the children are laid out, the trailing space of the part's last child is folded back
		/// into that spacing before the next part is handled. Child layout uses the part's own
		/// block limit and overflow setting.
		/// </summary>
		protected void positionTableOrCaption(RenderingContext rc, BlockLevelNode table_or_caption, AreaStack stack, int bpd_limit, bool discardOverflow, Spacing spacing, int cumulativeBlockProgressionDimension, int current_column_number_zerobased) {
			if (table_or_caption != null) {
				spacing.update(null, table_or_caption, true);
				table_or_caption.space_before = spacing.getResolvedSpace();

				{
					ibex4.layout.LayoutManager.position_child_block(rc, stack, table_or_caption, cumulativeBlockProgressionDimension, current_column_number_zerobased);
				}

				ibex4.layout.Spacing childSpacing = spacing.spawnChild(table_or_caption);
				table_or_caption.position_child_blocks(rc, stack, table_or_caption.getBlockProgressionDimensionLimit(), table_or_caption.getDiscardOverflow(rc), childSpacing, current_column_number_zerobased);
				spacing.absorbSpaceAfterFromLastChild(rc, childSpacing, table_or_caption);
			}
		}
		/// <summary>
		/// Expands each present part toward the node's inner block size, after clearing any earlier
		/// expansion. Example: an allocation of 50000 with 2000 of borders and padding expands each
		/// part to 48000. Does nothing for stacked nodes, whose getHasMoreThanOneBlockHorizontally
		/// is false.
		/// </summary>
		void expandPartsTableAndCaptionHeight() {
			int bounds_bpd = this.allocation_block_progression_dimension;
			bounds_bpd -= getBordersAndPaddingBlockProgressionDimension();
			if (getHasMoreThanOneBlockHorizontally()) {
				if (_caption != null) {
					_caption.clearExpansionToRowSize();
					_caption.expandInRowBPDTo(bounds_bpd);
				}
				if (_table != null) {
					_table.clearExpansionToRowSize();
					_table.expandInRowBPDTo(bounds_bpd);
				}
			}
		}
		/// <summary>
		/// Relative positioning is applied first, then side-by-side parts are expanded in height,
		/// and then each part is shifted inside the content width. The spare width is the content
		/// width minus the part's allocated width: right alignment moves the part by all of it,
		/// center by half, and other alignments leave the part where it is. Example: content 10000
		/// and a caption of 6000 leave 4000, so centering moves the caption by 2000. Each part is
		/// aligned after its move, so its own contents follow its final place.
		/// </summary>
		public override void performPostLayoutExpansionAndAlignment(RenderingContext rc) {
			applyAnyRelativePositioning();
			string textAlign = getTextAlignConsideringWritingMode();
			eHorizontal ehor = HorizontalAlignment.translate(rc, this, textAlign);

			int bounds_ipd = this.content_inline_progression_dimension;
			if (this.getHasMoreThanOneBlockHorizontally()) {
				this.expandPartsTableAndCaptionHeight();
			}

			if (_caption != null) {
				int offset = bounds_ipd - _caption.allocation_inline_progression_dimension;
				// There is no shift when the part is as wide as the content or wider, so an
				// overflowing part keeps its position.
				if (offset > 0) {
					switch (ehor) {
						case eHorizontal.right:
						_caption.offsetObject(offset, 0);
						break;
						case eHorizontal.center:
						_caption.offsetObject(offset / 2, 0);
						break;
					}
				}
				_caption.performPostLayoutExpansionAndAlignment(rc);
			}
			if (_table != null) {
				int offset = bounds_ipd - _table.allocation_inline_progression_dimension;
				if (offset > 0) {
					switch (ehor) {
						case eHorizontal.right:
						_table.offsetObject(offset, 0);
						break;
						case eHorizontal.center:
						_table.offsetObject(offset / 2, 0);
						break;
					}
				}
				_table.performPostLayoutExpansionAndAlignment(rc);
			}
		}
		public ibex4.interfaces.IPDFWriter getWriter() {
			return new PDFFOTableAndCaptionWriter();
		}
		/// <summary>
		/// Only the table is offered for splitting down the page; the caption is not in the list.
		/// With no table, the method returns null rather than an empty list.
		/// </summary>
		protected override System.Collections.IEnumerable getChildrenDownPageForSplitting() {
			if (_table == null) {
				return null;
			}
			GenericList l = GenericList.make1ObjectList(_table);
			return l;
		}
		/// <summary>
		/// A node holding only a caption counts as empty.
		/// </summary>
		public override bool empty() {
			return _table == null;
		}
		/// <summary>
		/// Gives 0 when there is no caption. If the caption lacks the width property, a compound
		/// property is first created on it from the configured default caption width percentage,
		/// which is a lasting change to the caption. That created value is resolved against this
		/// node, while an explicit value is resolved against the caption.
		/// </summary>
		protected int getCaptionWidth(RenderingContext rc) {
			if (_caption == null) {
				return 0;
			}
			if (_caption.getHasProperty(100)) {
				return _caption.get((short)100).get(285).getMps(_caption);
			}
			// Default to default setting for column width, and try to calc it
			_caption.createCompoundProperty("inline-progression-dimension.optimum", rc.Settings.TableCaptionDefaultWidthPercentage);
			return _caption.get((short)100).get(285).getMps(this);
		}
		/// <summary>
		/// Visits this node before its children and skips the children once the visitor reports it
		/// is finished. In every subclass the caption is visited before the table, and pop always
		/// follows push.
		/// </summary>
		public override void accept(IVisitor visitor) {
			visitor.push(this);
			visitor.visit(this);
			if (!visitor.getFinished()) {
				if (_caption != null) {
					_caption.accept(visitor);
				}
				if (_table != null) {
					_table.accept(visitor);
				}
			}
			visitor.pop();
		}
		/// <summary>
		/// Returns the same single-table list used for splitting down the page.
		/// </summary>
		public override object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit() {
			return getChildrenDownPageForSplitting();
		}
		/// <summary>
		/// Answers from this node's loading state alone; the child is not consulted.
		/// </summary>
		public override bool getShouldBreakAfterOnThisObjectBePromoted(ObjectWithAttributes child) {
			return getCompletelyLoaded();
		}
		public override AutoData getCalculateAutoDataImpl(RenderingContext rc, int depth) {
			return null;
		}
	}
	/// <summary>
	/// Stacked arrangement: the parts are placed one below the other, so the node's block size is
	/// the sum of theirs.
	/// </summary>
	internal abstract class FOTableAndCaption_Vertical : FOTableAndCaption {
		public FOTableAndCaption_Vertical(RenderingContext rc) : base(rc) {
		}
		/// <summary>
		/// Adds borders and padding to each present part's size and spaces. Example: 1000 of
		/// borders and padding, a caption of 3000 with 500 after it, and a table of 20000 give
		/// 24500. The total is then passed through setBlockProgressionDimensionIfSpecified.
		/// </summary>
		public override void recalcOwnBPDAfterLockCheck(RenderingContext rc) {
			this.allocation_block_progression_dimension = getBordersAndPaddingBlockProgressionDimension();
			if (_caption != null) {
				this.allocation_block_progression_dimension += _caption.space_before;
				this.allocation_block_progression_dimension += _caption.space_after;
				this.allocation_block_progression_dimension += _caption.allocation_block_progression_dimension;
			}
			if (_table != null) {
				this.allocation_block_progression_dimension += _table.space_before;
				this.allocation_block_progression_dimension += _table.space_after;
				this.allocation_block_progression_dimension += _table.allocation_block_progression_dimension;
			}
			this.setBlockProgressionDimensionIfSpecified(false);
		}
		public override bool getHasMoreThanOneBlockHorizontally() {
			return false;
		}
	}
	/// <summary>
	/// Side-by-side arrangement: both parts share the same block range, so the node is as tall as
	/// its taller part.
	/// </summary>
	internal abstract class FOTableAndCaption_Horizontal : FOTableAndCaption {
		public FOTableAndCaption_Horizontal(RenderingContext rc) : base(rc) {
		}
		/// <summary>
		/// Takes the larger of the caption's and the table's size plus spaces. Example: borders and
		/// padding of 1000, a caption totalling 3500 and a table totalling 20000 give 21000.
		/// </summary>
		public override void recalcOwnBPDAfterLockCheck(RenderingContext rc) {
			this.allocation_block_progression_dimension = getBordersAndPaddingBlockProgressionDimension();
			int captionBPD = 0;
			int partBPD = 0;
			if (_caption != null) {
				captionBPD += _caption.space_before;
				captionBPD += _caption.space_after;
				captionBPD += _caption.allocation_block_progression_dimension;
			}
			if (_table != null) {
				partBPD += _table.space_before;
				partBPD += _table.space_after;
				partBPD += _table.allocation_block_progression_dimension;
			}
			this.allocation_block_progression_dimension += Math.Max(captionBPD, partBPD);
			this.setBlockProgressionDimensionIfSpecified(false);
		}
		public override bool getHasMoreThanOneBlockHorizontally() {
			return true;
		}
	}
	internal sealed class FOTableAndCaption_Before : FOTableAndCaption_Vertical {
		public FOTableAndCaption_Before(RenderingContext rc) : base(rc) {
		}

		/// <summary>
		/// The caption goes at offset 0, and the table follows at the caption's size plus its
		/// spaces. Example: a caption of 3000 with 0 before and 500 after places the table at 3500.
		/// The node's own size is recomputed only once both parts are placed.
		/// </summary>
		public override bool position_child_elements_impl(RenderingContext rc, AreaStack stack, int bpd_limit, bool discardOverflow, Spacing spacing, int current_column_number_zerobased) {
			int cumBPD = 0;

			if (_caption != null) {
				this.positionTableOrCaption(rc, _caption, stack, bpd_limit, discardOverflow, spacing, cumBPD, current_column_number_zerobased);
				cumBPD += _caption.allocation_block_progression_dimension + _caption.space_before + _caption.space_after;
			}

			if (_table != null) {
				this.positionTableOrCaption(rc, _table, stack, bpd_limit, discardOverflow, spacing, cumBPD, current_column_number_zerobased);
			}

			this.recalculate_own_block_progression_dimension(rc);
			return true;
		}

		/// <summary>
		/// Builds a fresh adaptor on each call, so the table the adaptor caches reflects the node
		/// at that moment.
		/// </summary>
		public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, ibex4.layout.Solution sol, GetAreaContext context, int current_column_number) {
			SolutionHelperAdaptor adptor = new SolutionHelperAdaptor_FOTableAndCaption_Before(this);
			SolutionHelper helper = new SolutionHelper();
			helper.createPartialSolutionsForVerticalLayout(rc, stack, sol, context, adptor, current_column_number);
		}

		/// <summary>
		/// Splits at the best solution through the helper's vertical routine, which reaches the
		/// parts through a fresh Before adaptor.
		/// </summary>
		public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, ibex4.layout.Solution best, GenericList regionUnpositionedBlocks, int current_column_number) {
			SolutionHelperAdaptor adptor = new SolutionHelperAdaptor_FOTableAndCaption_Before(this);
			SolutionHelper helper = new SolutionHelper();
			return helper.splitForVerticalLayout(rc, stack, region, best, adptor, regionUnpositionedBlocks, current_column_number);
		}
	}
	
	internal sealed class FOTableAndCaption_After : FOTableAndCaption_Vertical {
		public FOTableAndCaption_After(RenderingContext rc) : base(rc) {
		}

		/// <summary>
		/// Mirror of the Before node: the table is placed at offset 0, and the caption follows at
		/// the table's size plus its spaces.
		/// </summary>
		public override bool position_child_elements_impl(RenderingContext rc, AreaStack stack, int bpd_limit, bool discardOverflow, Spacing spacing, int current_column_number_zerobased) {
			int cumBPD = 0;

			if (_table != null) {
				this.positionTableOrCaption(rc, _table, stack, bpd_limit, discardOverflow, spacing, cumBPD, current_column_number_zerobased);
				cumBPD += _table.allocation_block_progression_dimension + _table.space_before + _table.space_after;
			}

			if (_caption != null) {
				this.positionTableOrCaption(rc, _caption, stack, bpd_limit, discardOverflow, spacing, cumBPD, current_column_number_zerobased);
			}

			this.recalculate_own_block_progression_dimension(rc);
			return true;
		}

		public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, ibex4.layout.Solution sol, GetAreaContext context, int current_column_number) {
			SolutionHelperAdaptor adptor = new SolutionHelperAdaptor_FOTableAndCaption_After(this);
			SolutionHelper helper = new SolutionHelper();
			helper.createPartialSolutionsForVerticalLayout(rc, stack, sol, context, adptor, current_column_number);
		}

		public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, ibex4.layout.Solution best, GenericList regionUnpositionedBlocks, int current_column_number) {
			SolutionHelperAdaptor adptor = new SolutionHelperAdaptor_FOTableAndCaption_After(this);
			SolutionHelper helper = new SolutionHelper();
			return helper.splitForVerticalLayout(rc, stack, region, best, adptor, regionUnpositionedBlocks, current_column_number);
		}
	}

	internal sealed class FOTableAndCaption_Start : FOTableAndCaption_Horizontal, IEnumerable {
		public FOTableAndCaption_Start(RenderingContext rc) : base(rc) {
		}
		public IEnumerator GetEnumerator() {
			GenericList l = GenericList.make2ObjectList(_caption, _table);
			return l.GetEnumerator();
		}
		/// <summary>
		/// Both parts start at block offset 0 because they sit side by side. The width result is
		/// unused here; the call's effect is that a caption lacking a width receives the default
		/// one before it is laid out.
		/// </summary>
		public override bool position_child_elements_impl(RenderingContext rc, AreaStack stack, int bpd_limit, bool discardOverflow, Spacing spacing, int current_column_number_zerobased) {
			getCaptionWidth(rc);
			if (_caption != null) {
				this.positionTableOrCaption(rc, _caption, stack, bpd_limit, discardOverflow, spacing, 0, current_column_number_zerobased);
			}
			if (_table != null) {
				// We offset the table to the right by the size of the caption so that it behaves as though the caption were floated to the side of the table
				if (_caption != null) {
					// Set before positioning, so the table is laid out in the width left beside
					// the caption.
					_table.end_encroachment = _caption.allocation_inline_progression_dimension;
				}
				this.positionTableOrCaption(rc, _table, stack, bpd_limit, discardOverflow, spacing, 0, current_column_number_zerobased);
				if (_caption != null) {
					// Example: a caption 3000 wide moves the table's left edge 3000 further right
					// once the table is positioned.
					_table.allocation_offset_left_edge += _caption.allocation_inline_progression_dimension;
				}
			}

			this.recalculate_own_block_progression_dimension(rc);
			return true;
		}

		public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, ibex4.layout.Solution sol, GetAreaContext context, int current_column_number) {
			SolutionHelperAdaptor adptor = new SolutionHelperAdaptor_FOTableAndCaption_Start(this);
			SolutionHelper helper = new SolutionHelper();
			// Side-by-side parts go through the helper's horizontal routines, with the Start
			// adaptor giving the caption first.
			helper.createPartialSolutionsForHorizontalLayout(rc, stack, sol, context, adptor, current_column_number);
		}

		public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, ibex4.layout.Solution best, GenericList regionUnpositionedBlocks, int current_column_number) {
			SolutionHelperAdaptor adptor = new SolutionHelperAdaptor_FOTableAndCaption_Start(this);
			SolutionHelper helper = new SolutionHelper();
			return helper.splitForHorizontalLayout(rc, stack, region, best, adptor, regionUnpositionedBlocks, current_column_number);
		}
	}

	internal sealed class FOTableAndCaption_End : FOTableAndCaption_Horizontal, IEnumerable {
		public FOTableAndCaption_End(RenderingContext rc) : base(rc) {
		}

		public IEnumerator GetEnumerator() {
			GenericList l = GenericList.make2ObjectList(_table, _caption);
			return l.GetEnumerator();
		}
		public override bool position_child_elements_impl(RenderingContext rc, AreaStack stack, int bpd_limit, bool discardOverflow, Spacing spacing, int current_column_number_zerobased) {

			// Computed before either part is laid out so the table can be narrowed by it; this
			// also creates a default width on a caption that has none.
			int captionWidth = this.getCaptionWidth(rc);

			if (_table != null) {
				_table.end_encroachment = captionWidth;
				this.positionTableOrCaption(rc, _table, stack, bpd_limit, discardOverflow, spacing, 0, current_column_number_zerobased);
			}

			if (_caption != null) {
				// Only the width left beside the already positioned table is given to the caption.
				// For example, content 10000 with a table of 7000 leaves 3000. With no table, the
				// caption gets the full width.
				_caption.end_encroachment = (_table != null) ? _table.allocation_inline_progression_dimension : 0;
				this.positionTableOrCaption(rc, _caption, stack, bpd_limit, discardOverflow, spacing, 0, current_column_number_zerobased);
				if (_table != null) {
					// Example: a table 7000 wide moves the caption's left edge 7000 further right,
					// so the caption sits past the table.
					_caption.allocation_offset_left_edge += _table.allocation_inline_progression_dimension;
				}
			}

			this.recalculate_own_block_progression_dimension(rc);
			return true;
		}

		public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, ibex4.layout.Solution sol, GetAreaContext context, int current_column_number) {
			SolutionHelperAdaptor adptor = new SolutionHelperAdaptor_FOTableAndCaption_End(this);
			SolutionHelper helper = new SolutionHelper();
			// Uses the helper's horizontal routines with the End adaptor, which gives the table
			// first.
			helper.createPartialSolutionsForHorizontalLayout(rc, stack, sol, context, adptor, current_column_number);
		}

		public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, ibex4.layout.Solution best, GenericList regionUnpositionedBlocks, int current_column_number) {
			SolutionHelperAdaptor adptor = new SolutionHelperAdaptor_FOTableAndCaption_End(this);
			SolutionHelper helper = new SolutionHelper();
			return helper.splitForHorizontalLayout(rc, stack, region, best, adptor, regionUnpositionedBlocks, current_column_number);
		}
	}
}
