/*
 * Lays out lists and marginalia: a list block stacks list items vertically, and each item places
 * an optional label and an optional body side by side, both starting at the same offset. A list
 * block's height is the sum of its children's extents; an item's height is the taller of its two
 * parts. Page splitting is handed to SolutionHelper: the vertical path serves the list block,
 * label, body and marginalia types, and the horizontal path serves the item, so its label and body
 * split together. Each type has an adaptor that tells the helper how to make an empty object of
 * the same class, how to attach split-off children to it and which Solution to use.
 */
using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects.inline;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.logging;
using ibex4.logical;
using ibex4.properties;
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils;
using ibex4.destinations.pdf.writers;
using ibex4.utils.columnwidthcalcs;

namespace ibex4.formattingobjects
{
    /// <summary>
    /// Stacks its children vertically. The children are list items or wrappers (see
    /// getIsAValidChild), and splitting goes through the vertical SolutionHelper path with the
    /// list-block adaptor.
    /// </summary>
    internal class FOListBlock : BlockWithBlockLevelChildren, System.ICloneable, IPDFWritable, IVisitable, SupportsPartialSolutions, System.Collections.IEnumerable
    {
        public FOListBlock(RenderingContext rc) : base(rc)
        {
        }

        /// <summary>
        /// No list-specific fields are declared here, so the base clone's result is returned
        /// unchanged.
        /// </summary>
        public override object Clone()
        {
            var fo = (FOListBlock) base.Clone();

            return fo;
        }

        /// <summary>
        /// Appends an item and makes this block its parent, so items keep document order.
        /// </summary>
        public void add(FOListItem item)
        {
            _children.push_back(item);
            item.setParent(this);
        }

        /// <summary>
        /// Puts an item before all existing children and also reparents it to this block.
        /// </summary>
        private void addFirst(FOListItem item)
        {
            _children.Insert(0, item);
            item.setParent(this);
        }

        /// <summary>
        /// If either the allocation or the content inline dimension is zero or negative, both are
        /// reset and warnings are logged. Otherwise nothing changes.
        /// </summary>
        private void checkDimensionsAreValid()
        {
            if (allocation_inline_progression_dimension <= 0 ||
                content_inline_progression_dimension <= 0)
            {
                // The chained assignment sets both dimensions to 5000, so layout can go on with a
                // usable width.
                allocation_inline_progression_dimension =
                    content_inline_progression_dimension = 5000;
                Logger.getLogger().warning("A list-block has width < 0 ");
                // Compares the getMps values of properties 218 and 217 as resolved for this block.
                // The second warning is logged only when the 217 value is not smaller than the 218
                // value.
                var p1 = get(218);
                var p2 = get(217);
                if (p2.getMps(this) >= p1.getMps(this))
                {
                    Logger.getLogger().warning("The " + 217
                                               + " '" + p2.getString(this) + "' should be less than the "
                                               + 218 + " '" + p1.getString(this) + "'");
                }
            }
        }

        public override string getDescriptionForErrorMessages()
        {
            return "list-block";
        }

        /// <summary>
        /// Returns true only if every child keeps with next within the page or column. An empty
        /// child list yields true, because no child fails the test.
        /// </summary>
        public bool allChildrenHaveKeepWithNext()
        {
            foreach (ObjectWithAttributes o in _children)
            {
                if (!o.getHasKeepWithNextWithinPageOrColumn())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// For this block to split, its whole child list must split, so the helper receives
        /// _children itself.
        /// </summary>
        public override object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit()
        {
            return _children;
        }

        /// <summary>
        /// Children stack, so their extents add: the result is borders and padding plus each
        /// child's space-before, space-after and own dimension. For example, with zero borders, two
        /// items of 300 that each have 50 before give 700.
        /// </summary>
        public override void recalcOwnBPDAfterLockCheck(RenderingContext rc)
        {
            allocation_block_progression_dimension = getBordersAndPaddingBlockProgressionDimension();

            // Every block-level child counts, including the wrappers that getIsAValidChild accepts.
            foreach (BlockLevelNode item in _children)
            {
                allocation_block_progression_dimension += item.space_before;
                allocation_block_progression_dimension += item.space_after;
                allocation_block_progression_dimension += item.allocation_block_progression_dimension;
            }

            // Runs last, so a specified block-progression-dimension is applied on top of the
            // computed sum.
            setBlockProgressionDimensionIfSpecified(false);
        }

        /// <summary>
        /// Each call returns a new writer instance for PDF output.
        /// </summary>
        public override IPDFWriter getWriter()
        {
            return new PDFFOListBlockWriter();
        }

        /// <summary>
        /// Relative positioning is applied to this block before its children, and then each child
        /// does its own expansion and alignment.
        /// </summary>
        public override void performPostLayoutExpansionAndAlignment(RenderingContext rc)
        {
            applyAnyRelativePositioning();
            if (_children != null)
            {
                foreach (BlockLevelNode item in _children)
                {
                    item.performPostLayoutExpansionAndAlignment(rc);
                }
            }
        }

        /// <summary>
        /// Depth-first visit: push and visit this node, then descend into the children unless the
        /// visitor reports it has finished. The pop always runs, so the visitor's push/pop pairs
        /// stay balanced.
        /// </summary>
        public override void accept(IVisitor visitor)
        {
            visitor.push(this);
            visitor.visit(this);
            if (!visitor.getFinished())
            {
                if (_children != null)
                {
                    _children.accept(visitor);
                }
            }
            visitor.pop();
        }

        /// <summary>
        /// List items are stacked vertically, so partial solutions come from the vertical-layout
        /// helper, driven by the list-block adaptor.
        /// </summary>
        public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol,
                                                     GetAreaContext context, int current_column_number)
        {
            SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOListBlock(this);
            SolutionHelper helper = new SolutionHelper();
            helper.createPartialSolutionsForVerticalLayout(rc, stack, sol, context, adaptor, current_column_number);
        }

        /// <summary>
        /// Returns whatever BlockLevelNode the vertical split helper produces for the chosen
        /// solution, again through the list-block adaptor.
        /// </summary>
        public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, Solution best,
                                                 GenericList regionUnpositionedBlocks, int current_column_number)
        {
            SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOListBlock(this);
            SolutionHelper helper = new SolutionHelper();
            return helper.splitForVerticalLayout(rc, stack, region, best, adaptor, regionUnpositionedBlocks,
                                                 current_column_number);
        }

        /// <summary>
        /// Only list items and the two wrapper kinds are accepted as children; anything else is
        /// rejected.
        /// </summary>
        protected override bool getIsAValidChild(object possible)
        {
            if (possible is FOWrapper_Placeholder_BlockLevel || possible is FOWrapper || possible is FOListItem)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Lets the horizontal SolutionHelper work on a list item: it exposes the item's present label
    /// and body as indexed child elements and rebuilds a split item from them.
    /// </summary>
    internal class SolutionHelperAdaptor_FOListItem : SolutionHelperAdaptor
    {
        private FOListItem _listitem;

        #region Constructor

        public SolutionHelperAdaptor_FOListItem(FOListItem block) : base(block)
        {
            _listitem = block;
        }

        #endregion

        #region Overrides of SolutionHelperAdaptor

        /// <summary>
        /// Each child gets a splitting solution that matches its kind. A child that is neither a
        /// label nor a body gets null.
        /// </summary>
        public override Solution getClassSpecificSolutionForChild(BlockLevelNode child)
        {
            if (child is FOListItemLabel)
            {
                return new ListItemLabelSplittingSolution(child);
            }
            if (child is FOListItemBody)
            {
                return new ListItemBodySplittingSolution(child);
            }
            return null;
        }

        /// <summary>
        /// No preparation step is done for list items before splitting.
        /// </summary>
        public override void preprocess()
        {
        }

        public override bool empty()
        {
            return _listitem.empty();
        }

        /// <summary>
        /// Always null here; the item's parts are reached only through getChildElementsSize and
        /// getChildElementAt.
        /// </summary>
        public override ObjectWithAttributes remove_first()
        {
            return null;
        }

        public override ObjectWithAttributes first()
        {
            return null;
        }

        /// <summary>
        /// Counts only the label and body that are present, so the size is 0, 1 or 2.
        /// </summary>
        public override int getChildElementsSize()
        {
            return _listitem.getChildElements().size();
        }

        /// <summary>
        /// The index follows getChildElements order: the label first when present, then the body.
        /// </summary>
        public override ObjectWithAttributes getChildElementAt(int index)
        {
            return (ObjectWithAttributes)_listitem.getChildElements().getAt(index);
        }

        public override bool getAllElementsCanBeSplit(RenderingContext rc, GetAreaContext context)
        {
            return _listitem.getAllElementsCanBeSplit(rc, context);
        }

        /// <summary>
        /// Returns a new empty list item; its label and body are attached afterwards through
        /// addChildElementToHeadElement.
        /// </summary>
        public override BlockLevelNode createObjectOfSameClass(RenderingContext rc)
        {
            return new FOListItem(rc);
        }

        /// <summary>
        /// Sets the label or body on the new head item. Any other head or child type is silently
        /// ignored. A later label or body replaces an earlier one rather than adding to it.
        /// </summary>
        public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child)
        {
            if (!(head is FOListItem)) return;
            if (!(child is FOListItemLabel) && !(child is FOListItemBody)) return;

            FOListItem lihead = (FOListItem)head;
            if (child is FOListItemLabel)
            {
                lihead.setLabel((FOListItemLabel)child);
                return;
            }
            if (child is FOListItemBody)
            {
                lihead.setBody((FOListItemBody)child);
                return;
            }
        }

        /// <summary>
        /// Builds the item-level solution for the list item this adaptor wraps, cast back from the
        /// adapted block.
        /// </summary>
        public override Solution getClassSpecificSolution()
        {
            return new ListItemSplittingSolution((FOListItem)(object)getBlock());
        }

        #endregion
    }

    #region FOListItem

    /// <summary>
    /// Holds at most one label and one body side by side. Unlike the list block, it splits through
    /// the horizontal helper, so both parts split together.
    /// </summary>
    internal class FOListItem : BlockLevelNode, System.ICloneable, IPDFWritable, IVisitable, IHorizontalChildren,
                                SupportsPartialSolutions, System.Collections.IEnumerable
    {
        /// <summary>
        /// Either part may be null; every method here checks before using it.
        /// </summary>
        private FOListItemLabel m_label;
        private FOListItemBody m_body;

        public FOListItem(RenderingContext rc) : base(rc)
        {
        }

        /// <summary>
        /// The label and body are cloned as well, so the copy owns separate child objects.
        /// </summary>
        public override object Clone()
        {
            var fo = (FOListItem) base.Clone();
            if (m_label != null)
            {
                fo.m_label = (FOListItemLabel) m_label.Clone();
            }
            if (m_body != null)
            {
                fo.m_body = (FOListItemBody) m_body.Clone();
            }

            return fo;
        }

        /// <summary>
        /// The label must not be null, because its parent is set right away; an existing label is
        /// replaced.
        /// </summary>
        public void setLabel(FOListItemLabel label)
        {
            m_label = label;
            m_label.setParent(this);
        }

        public FOListItemLabel getLabel()
        {
            return m_label;
        }

        /// <summary>
        /// The body must not be null, because its parent is set right away; an existing body is
        /// replaced.
        /// </summary>
        public void setBody(FOListItemBody body)
        {
            m_body = body;
            m_body.setParent(this);
        }

        public FOListItemBody getBody()
        {
            return m_body;
        }

        /// <summary>
        /// Lays out the label and then the body, each at offset 0 and each bounded by its own limit
        /// and overflow setting, then merges their spacing and recomputes the height. Always
        /// returns true.
        /// </summary>
        public override bool position_child_elements_impl(RenderingContext rc, AreaStack stack, int bpd_limit,
                                                          bool discardOverflow, Spacing spacing,
                                                          int current_column_number_zerobased)
        {
            // clone or create new spacings so we can integrate
            // the stuff here into the current spacing.

            Spacing s1 = (Spacing)spacing.Clone();
            // s2 is spawned from the incoming spacing and s3 from the copy s1, so the label and
            // body get separate spacing chains that are merged back further down.
            Spacing s2 = spacing.spawnChild(m_label);
            Spacing s3 = s1.spawnChild(m_body);

            if (m_label != null)
            {
                m_label.calcTraits();
                // Label and body are both placed at offset 0, so they start level with each other.
                LayoutManager.position_child_block(rc, stack, m_label, 0, current_column_number_zerobased);
                // The label's own block-progression-dimension limit and overflow handling apply
                // here, not the bpd_limit and discardOverflow passed to this method.
                int bpdLimit = m_label.getBlockProgressionDimensionLimit();
                bool overflowDiscarded = m_label.getDiscardOverflow(rc);
                m_label.position_child_blocks(rc, stack, bpdLimit, overflowDiscarded, s2,
                                              current_column_number_zerobased);
            }

            if (m_body != null)
            {
                m_body.calcTraits();
                LayoutManager.position_child_block(rc, stack, m_body, 0, current_column_number_zerobased);
                // The body likewise uses its own limit and overflow setting.
                int bpdLimit = m_body.getBlockProgressionDimensionLimit();
                bool overflowDiscarded = m_body.getDiscardOverflow(rc);
                m_body.position_child_blocks(rc, stack, bpdLimit, overflowDiscarded, s3,
                                             current_column_number_zerobased);
            }

            // Folds the space-after of both children back into the item's spacing, passing both
            // spacing chains and both parts.
            spacing.absorbSpaceAfterFromLastChild(rc, s2, s3, (BlockLevelNode)m_label, m_body);

            // The height is recalculated only after both parts are laid out, because it depends on
            // the taller one.
            recalculate_own_block_progression_dimension(rc);
            return true;
        }

        /// <summary>
        /// Both the label and the body must split for the item to split, so they are returned as a
        /// pair.
        /// </summary>
        public override object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit()
        {
            return GenericList.make2ObjectList(m_label, m_body);
        }

        /// <summary>
        /// The label and body sit side by side, so the item is as tall as the taller part: borders
        /// and padding plus the larger of each part's space-before plus its dimension. For example,
        /// a label of 0+1200 and a body of 600+1000 give 1600 plus borders. Space-after is not
        /// counted here.
        /// </summary>
        public override void recalcOwnBPDAfterLockCheck(RenderingContext rc)
        {
            int s3 = 0;
            if (m_body != null)
            {
                s3 += m_body.space_before;
                s3 += m_body.allocation_block_progression_dimension;
            }
            int s2 = 0;
            if (m_label != null)
            {
                s2 += m_label.space_before;
                s2 += m_label.allocation_block_progression_dimension;
            }

            allocation_block_progression_dimension = getBordersAndPaddingBlockProgressionDimension();
            allocation_block_progression_dimension += Math.Max(s3, s2);

            setBlockProgressionDimensionIfSpecified(false);
        }

        public IPDFWriter getWriter()
        {
            return new PDFFOListItemWriter();
        }

        /// <summary>
        /// Relative positioning is applied first; then the label and the body each do their own
        /// pass.
        /// </summary>
        public override void performPostLayoutExpansionAndAlignment(RenderingContext rc)
        {
            applyAnyRelativePositioning();
            if (m_label != null)
            {
                m_label.performPostLayoutExpansionAndAlignment(rc);
            }
            if (m_body != null)
            {
                m_body.performPostLayoutExpansionAndAlignment(rc);
            }
        }

        /// <summary>
        /// Visits the label before the body and skips either when absent. The pop always runs to
        /// match the push.
        /// </summary>
        public override void accept(IVisitor visitor)
        {
            visitor.push(this);
            visitor.visit(this);
            if (!visitor.getFinished())
            {
                if (m_label != null)
                {
                    (m_label).accept(visitor);
                }
                if (m_body != null)
                {
                    (m_body).accept(visitor);
                }
            }
            visitor.pop();
        }

        /// <summary>
        /// Returns a new list holding the label and then the body, leaving out whichever is null.
        /// </summary>
        public GenericList getHorizontalChildren()
        {
            GenericList children = new GenericList();
            if (m_label != null)
            {
                children.push_back(m_label);
            }
            if (m_body != null)
            {
                children.push_back(m_body);
            }
            return children;
        }

        /// <summary>
        /// Horizontal split: the label and body are split together through the list-item adaptor.
        /// </summary>
        public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, Solution best,
                                                 GenericList regionUnpositionedBlocks, int current_column_number)
        {
            SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOListItem(this);
            SolutionHelper helper = new SolutionHelper();
            return helper.splitForHorizontalLayout(rc, stack, region, best, adaptor, regionUnpositionedBlocks,
                                                   current_column_number);
        }

        /// <summary>
        /// Partial solutions are built across both parts with the horizontal helper.
        /// </summary>
        public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol,
                                                     GetAreaContext context, int current_column_number)
        {
            SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOListItem(this);
            SolutionHelper helper = new SolutionHelper();
            helper.createPartialSolutionsForHorizontalLayout(rc, stack, sol, context, adaptor, current_column_number);
        }

        /// <summary>
        /// Empty only when neither a label nor a body is set.
        /// </summary>
        public override bool empty()
        {
            return m_label == null && m_body == null;
        }

        /// <summary>
        /// Same order as getHorizontalChildren; the list is sized for the two possible parts.
        /// </summary>
        public GenericList getChildElements()
        {
            GenericList children = new GenericList(2);
            if (m_label != null)
            {
                children.push_back(m_label);
            }
            if (m_body != null)
            {
                children.push_back(m_body);
            }
            return children;
        }

        /// <summary>
        /// At the top of a page, splitting is always allowed. Elsewhere, every present part must
        /// report that it can split, and a missing part does not block the split.
        /// </summary>
        public bool getAllElementsCanBeSplit(RenderingContext rc, GetAreaContext context)
        {
            if (context.getAtTopOfPage())
            {
                return true;
            }
            if (m_label != null)
            {
                if (!m_label.getCanBeSplit(rc, context))
                {
                    return false;
                }
            }
            if (m_body != null)
            {
                if (!m_body.getCanBeSplit(rc, context))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Enumerates the present parts in label-then-body order.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            GenericList l = getChildElements();
            if (l != null)
            {
                return l.GetEnumerator();
            }
            return null;
        }

        public override String getDescriptionForErrorMessages()
        {
            return "list-item";
        }

        /// <summary>
        /// Always true: the label and body count as two blocks side by side.
        /// </summary>
        public override bool getHasMoreThanOneBlockHorizontally()
        {
            return true;
        }

        /// <summary>
        /// Specified widths win outright. Otherwise each part's measure is taken, the item's inline
        /// border and padding is added to that part's longest word, and field by field the larger
        /// of the label and body values is kept.
        /// </summary>
        public override AutoData getCalculateAutoDataImpl(RenderingContext rc, int depth)
        {
            AutoData ad = new AutoData();
            // Specified width? Then return a specified width ad_new.
            if (checkForSpecifiedWidths(ad))
            {
                return ad;
            }
            // h is keyed by column index. Only key 0 is ever filled, because extra_columns_to_span
            // is 0 and the inner loop therefore runs once.
            GenericMap h = new GenericMap();
            GenericList l = new GenericList();
            if (m_label != null)
            {
                l.push_back(m_label);
            }
            if (m_body != null)
            {
                l.push_back(m_body);
            }

            foreach (BlockOrInlineLevelNode cell in l)
            {
                AutoData ad2 = cell.getCalculateAutoDataImpl(rc, depth);

                int bp = getBorderAndPaddingInline();

                // For example, with border plus padding of 1000, a label longest word of 2000 and
                // a body longest word of 8000 become 3000 and 9000.
                ad2.longest_word_mps += bp;

                if (ad2 != null)
                {
                    int extra_columns_to_span = 0;
                    for (int i = 0; i <= extra_columns_to_span; i++)
                    {
                        AutoData ad3 = (AutoData)h.getObject(i);
                        if (ad3 == null)
                        {
                            ad3 = new AutoData();
                            h.setObject(i, ad3);
                        }
                        // Each field keeps the maximum over the label and body; with the numbers
                        // above, longest_word_mps becomes 9000.
                        ad3.all_words_mps = Math.Max(ad3.all_words_mps, ad2.all_words_mps);
                        ad3.longest_word_mps = Math.Max(ad3.longest_word_mps, ad2.longest_word_mps);
                        ad3.maximum_width_specified = Math.Max(ad3.maximum_width_specified, ad2.maximum_width_specified);
                        ad3.minimum_width_specified = Math.Max(ad3.minimum_width_specified, ad2.minimum_width_specified);
                    }
                }
            }

            // Sums the per-column maxima. With only column 0 filled, the result equals those
            // maxima.
            AutoData ad4 = new AutoData();
            foreach (System.Collections.DictionaryEntry entry in h)
            {
                AutoData ad3 = (AutoData)entry.Value;
                ad4.all_words_mps += ad3.all_words_mps;
                ad4.longest_word_mps += ad3.longest_word_mps;
                ad4.maximum_width_specified += ad3.maximum_width_specified;
                ad4.minimum_width_specified += ad3.minimum_width_specified;
            }
            return ad4;
        }

        /// <summary>
        /// A break is promoted only once this item is completely loaded; the child argument is not
        /// consulted.
        /// </summary>
        public override bool getShouldBreakAfterOnThisObjectBePromoted(ObjectWithAttributes child)
        {
            return getCompletelyLoaded();
        }
    }

    #endregion

    #region SolutionHelperAdaptor_FOListItemBody

    /// <summary>
    /// Adapts a list-item body for the vertical helper. It reuses the generic block-with-children
    /// behaviour and supplies only body-specific creation, child attachment and solution.
    /// </summary>
    internal class SolutionHelperAdaptor_FOListItemBody : SolutionHelperAdaptor_BlockWithBlockLevelChildren
    {
        private FOListItemBody _body;

        #region Constructor

        public SolutionHelperAdaptor_FOListItemBody(FOListItemBody cell) : base(cell)
        {
            _body = cell;
        }

        #endregion

        public override BlockLevelNode createObjectOfSameClass(RenderingContext rc)
        {
            return new FOListItemBody(rc);
        }

        /// <summary>
        /// Appends any block-level child to a new body head; any other head or child type is
        /// ignored.
        /// </summary>
        public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child)
        {
            if (!(head is FOListItemBody)) return;
            if (!(child is BlockLevelNode)) return;

            FOListItemBody lbhead = (FOListItemBody)head;
            lbhead.push_back((BlockLevelNode)(object)child);
        }

        /// <summary>
        /// Uses the body given at construction, not the head passed to the other calls.
        /// </summary>
        public override Solution getClassSpecificSolution()
        {
            return new ListItemBodySplittingSolution(_body);
        }
    }

    #endregion

    #region FOListItemBody

    /// <summary>
    /// Stacks its block-level children vertically inside a list item and splits with the vertical
    /// helper and the body adaptor.
    /// </summary>
    internal class FOListItemBody : BlockWithBlockLevelChildren
    {
        public FOListItemBody(RenderingContext rc) : base(rc)
        {
        }

        /// <summary>
        /// The body's own children are what must split for the body to split.
        /// </summary>
        public override object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit()
        {
            return _children;
        }

        public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol,
                                                     GetAreaContext context, int current_column_number)
        {
            SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOListItemBody(this);
            SolutionHelper helper = new SolutionHelper();
            helper.createPartialSolutionsForVerticalLayout(rc, stack, sol, context, adaptor, current_column_number);
        }

        public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, Solution best,
                                                 GenericList regionUnpositionedBlocks, int current_column_number)
        {
            SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOListItemBody(this);
            SolutionHelper helper = new SolutionHelper();
            return helper.splitForVerticalLayout(rc, stack, region, best, adaptor, regionUnpositionedBlocks,
                                                 current_column_number);
        }

        public override String getDescriptionForErrorMessages()
        {
            return "list-item-body";
        }

        /// <summary>
        /// Reports that the body adds no areas of its own beyond those of its children.
        /// </summary>
        public override bool getGeneratesAnyAreasOtherThanChildren()
        {
            return false;
        }
    }

    #endregion

    #region SolutionHelperAdaptor_FOListItemLabel

    /// <summary>
    /// Label counterpart of the body adaptor, with the same rules for creating a head and attaching
    /// block-level children.
    /// </summary>
    internal class SolutionHelperAdaptor_FOListItemLabel : SolutionHelperAdaptor_BlockWithBlockLevelChildren
    {
        private FOListItemLabel _cell;

        #region Constructor

        public SolutionHelperAdaptor_FOListItemLabel(FOListItemLabel cell) : base(cell)
        {
            _cell = cell;
        }

        #endregion

        public override BlockLevelNode createObjectOfSameClass(RenderingContext rc)
        {
            return new FOListItemLabel(rc);
        }

        public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child)
        {
            if (!(head is FOListItemLabel)) return;
            if (!(child is BlockLevelNode)) return;

            FOListItemLabel lbhead = (FOListItemLabel)head;
            lbhead.push_back((BlockLevelNode)(object)child);
        }

        public override Solution getClassSpecificSolution()
        {
            return new ListItemLabelSplittingSolution(_cell);
        }
    }

    #endregion

    #region FOListItemLabel

    /// <summary>
    /// Vertical container for the label's block-level children; it generates no areas beyond those
    /// children.
    /// </summary>
    internal class FOListItemLabel : BlockWithBlockLevelChildren
    {
        public FOListItemLabel(RenderingContext rc) : base(rc)
        {
        }

        public override bool getGeneratesAnyAreasOtherThanChildren()
        {
            return false;
        }

        /// <summary>
        /// Partial solutions and splitting both go through the vertical helper with the label
        /// adaptor.
        /// </summary>
        public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol,
                                                     GetAreaContext context, int current_column_number)
        {
            SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOListItemLabel(this);
            SolutionHelper helper = new SolutionHelper();
            helper.createPartialSolutionsForVerticalLayout(rc, stack, sol, context, adaptor, current_column_number);
        }

        public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, Solution best,
                                                 GenericList regionUnpositionedBlocks, int current_column_number)
        {
            SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOListItemLabel(this);
            SolutionHelper helper = new SolutionHelper();
            return helper.splitForVerticalLayout(rc, stack, region, best, adaptor, regionUnpositionedBlocks,
                                                 current_column_number);
        }

        public override String getDescriptionForErrorMessages()
        {
            return "list-item-label";
        }
    }

    #endregion

    #region SolutionHelperAdaptor_FOMarginalia

    /// <summary>
    /// Adapts a marginalia block for the vertical helper. A new head accepts only FOMarginaliaBody
    /// children, and the class-specific solution is a FootnoteSplittingSolution.
    /// </summary>
    internal class SolutionHelperAdaptor_FOMarginalia : SolutionHelperAdaptor_BlockWithBlockLevelChildren
    {
        private FOMarginalia _marginalia;

        #region Constructor

        public SolutionHelperAdaptor_FOMarginalia(FOMarginalia footnote) : base(
                footnote)
        {
            _marginalia = footnote;
        }

        #endregion

        public override BlockLevelNode createObjectOfSameClass(RenderingContext rc)
        {
            return new FOMarginalia(rc);
        }

        /// <summary>
        /// Only a marginalia body can be attached to the new head; other children are dropped
        /// silently.
        /// </summary>
        public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child)
        {
            if (!(head is FOMarginalia)) return;
            if (!(child is FOMarginaliaBody)) return;

            FOMarginalia lihead = (FOMarginalia)head;
            lihead.push_back((BlockLevelNode)(object)child);
        }

        public override Solution getClassSpecificSolution()
        {
            return new FootnoteSplittingSolution(_marginalia);
        }
    }

    #endregion

    #region SolutionHelperAdaptor_FOMarginaliaBody

    /// <summary>
    /// Marginalia-body adaptor: any block-level child is appended to a new body head, and other
    /// types are ignored.
    /// </summary>
    internal class SolutionHelperAdaptor_FOMarginaliaBody : SolutionHelperAdaptor_BlockWithBlockLevelChildren
    {
        private FOMarginaliaBody _body;

        #region Constructor

        public SolutionHelperAdaptor_FOMarginaliaBody(FOMarginaliaBody cell) : base(cell)
        {
            _body = cell;
        }

        #endregion

        public override BlockLevelNode createObjectOfSameClass(RenderingContext rc)
        {
            return new FOMarginaliaBody(rc);
        }

        public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child)
        {
            if (!(head is FOMarginaliaBody)) return;
            if (!(child is BlockLevelNode)) return;

            FOMarginaliaBody lbhead = (FOMarginaliaBody)head;
            lbhead.push_back((BlockLevelNode)(object)child);
        }

        public override Solution getClassSpecificSolution()
        {
            return new FootnoteBodySplittingSolution(_body);
        }
    }

    #endregion

    #region FOMarginaliaBody

    /// <summary>
    /// The content of a marginalia block; it stacks block-level children and splits vertically
    /// through its own adaptor.
    /// </summary>
    internal class FOMarginaliaBody : BlockWithBlockLevelChildren, SupportsPartialSolutions
    {
        public FOMarginaliaBody(RenderingContext rc) : base(rc)
        {
        }

        public override String getDescriptionForErrorMessages()
        {
            return "marginalia-body";
        }

        /// <summary>
        /// Relative positioning is applied first, then the shared pass over the children.
        /// </summary>
        public override void performPostLayoutExpansionAndAlignment(RenderingContext rc)
        {
            applyAnyRelativePositioning();
            performPostLayoutExpansionAndAlignmentOfChildren(rc);
        }

        /// <summary>
        /// Returns the first child alone, or null when there are no children.
        /// </summary>
        public override object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit()
        {
            return (empty()) ? null : _children.first();
        }

        public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol,
                                                     GetAreaContext context, int current_column_number)
        {
            SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOMarginaliaBody(this);
            SolutionHelper helper = new SolutionHelper();
            helper.createPartialSolutionsForVerticalLayout(rc, stack, sol, context, adaptor, current_column_number);
        }

        public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, Solution best,
                                                 GenericList regionUnpositionedBlocks, int current_column_number)
        {
            SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOMarginaliaBody(this);
            SolutionHelper helper = new SolutionHelper();
            return helper.splitForVerticalLayout(rc, stack, region, best, adaptor, regionUnpositionedBlocks,
                                                 current_column_number);
        }
    }

    #endregion

    #region FOMarginalia

    /// <summary>
    /// A marginalia block whose text goes into the parent block. It carries a sequence number, a
    /// link to the nearest enclosing list block, and flags for anchor rendering and for carry-over
    /// from the previous page.
    /// </summary>
    internal class FOMarginalia : BlockWithBlockLevelChildren, ITextGoesInParentBlock
    {
        private FOListBlock _closest_ancestor_list_block;
        private int _number;
        private bool _pending;
        private bool _anchorHasBeenRendered = false;

        /// <summary>
        /// Takes the next footnote sequence number from the rendering context, so each new object
        /// uses up one number even if setNumber later replaces it.
        /// </summary>
        public FOMarginalia(RenderingContext rc) : base(rc)
        {
            _number = rc.getNextFootnoteSequence();
        }

        public void setNumber(int number)
        {
            _number = number;
        }

        /// <summary>
        /// getNumber and getMarginaliaNumber both return the same _number field.
        /// </summary>
        public int getNumber()
        {
            return _number;
        }

        /// <summary>
        /// Returns this, so the call can be chained right after construction.
        /// </summary>
        public FOMarginalia setClosestAncestorListBlock(FOListBlock block)
        {
            _closest_ancestor_list_block = block;
            return this;
        }

        public FOListBlock getClosestAncestorListBlock()
        {
            return _closest_ancestor_list_block;
        }

        public void setAnchorHasBeenRendered(bool arg)
        {
            _anchorHasBeenRendered = arg;
        }

        public bool getAnchorHasBeenRendered()
        {
            return _anchorHasBeenRendered;
        }

        /// <summary>
        /// Marks this marginalia as carried over from an earlier page; getPendingFromPreviousPage
        /// reads the flag back.
        /// </summary>
        public void setPendingFromPreviousPageFlag(bool arg)
        {
            _pending = arg;
        }

        public bool getPendingFromPreviousPage()
        {
            return _pending;
        }

        public int getMarginaliaNumber()
        {
            return _number;
        }

        /// <summary>
        /// Delegates to add; no earlier body is cleared first.
        /// </summary>
        public void setBody(FOMarginaliaBody f)
        {
            add(f);
        }

        public override void performPostLayoutExpansionAndAlignment(RenderingContext rc)
        {
            applyAnyRelativePositioning();
            performPostLayoutExpansionAndAlignmentOfChildren(rc);
        }

        /// <summary>
        /// Returns the first child, or null when there is no child list at all.
        /// </summary>
        public override object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit()
        {
            return (_children == null) ? null : _children.first();
        }

        public override String getDescriptionForErrorMessages()
        {
            return "footnote";
        }

        /// <summary>
        /// Partial solutions and splitting route through the vertical helper with the marginalia
        /// adaptor.
        /// </summary>
        public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol,
                                                     GetAreaContext context, int current_column_number)
        {
            SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOMarginalia(this);
            SolutionHelper helper = new SolutionHelper();
            helper.createPartialSolutionsForVerticalLayout(rc, stack, sol, context, adaptor, current_column_number);
        }

        public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, Solution best,
                                                 GenericList regionUnpositionedBlocks, int current_column_number)
        {
            SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOMarginalia(this);
            SolutionHelper helper = new SolutionHelper();
            return helper.splitForVerticalLayout(rc, stack, region, best, adaptor, regionUnpositionedBlocks,
                                                 current_column_number);
        }
    }

    #endregion
}
