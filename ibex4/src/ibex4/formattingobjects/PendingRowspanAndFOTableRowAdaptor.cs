namespace ibex4.formattingobjects
{
    using System;
    using ibex4.collections;
    using ibex4.layout;
    using ibex4.logical;
    using ibex4.renderer;
    using ibex4.utils;

    /// <summary>
    /// Holds rowspan information.
    /// </summary>
    internal class PendingRowspan : ICloneable
    {
        public FOTableCell cell ;
        public short start_column;
        public short end_column;
        
        /// <summary>
        /// this is the number of rows left to go after this row, so "1" means there's a row after this one
        /// that this cell must be present in.<br>
        /// The idea is that this is decremented after each row
        /// deal with (as the cell is added to the row)
        /// </summary>
        public short rows_pending;
        
        public object Clone()
        {
            // A shallow copy, so the clone refers to the same cell object.
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// Solution helper adaptor for <see cref="FOTableRow" />
    /// </summary>
    internal class SolutionHelperAdaptor_FOTableRow : SolutionHelperAdaptor
    {
        private FOTableRow _row;

        public SolutionHelperAdaptor_FOTableRow(FOTableRow block)
            : base(block)
        {
            _row = block;
        }

        public override void preprocess()
        {
        }

        public override bool empty()
        {
            // A row counts as empty when it has no cells, whether or not other child nodes exist.
            return _row.getCellCount() == 0;
        }

        /*
        * remove the first BLL node in this block, and return it.<br>
        * This may return null, in which case the caller <b>had</b> to have already noted that each child element
        * could be split (and this is likely a GOTO-label as opposed to a split in the intuitive sense).
        */
        public override ObjectWithAttributes remove_first()
        {
            // Rows never hand out single children. Splitting relies on every cell being
            // splittable, which allElementsCanBeSplit reports.
            return null;
        }

        /// <summary>
        /// NOT IMPLEMENTED.<BR>
        /// Get the first child BLL node in this block, if any exists.<BR>
        /// May return null.
        /// </summary>
        public override ObjectWithAttributes first()
        {
            return null;
        }

        public override GenericListRO getChildElementsRO()
        {
            return _row.getCells();
        }

        public override bool allElementsCanBeSplit(GetAreaContext context)
        {
            return _row.allElementsCanBeSplit(context);
        }

        /*
        * create a BlockLevelNode or a subclass, which is of the same class as this, but which contains no child elements.<br>
        * This node isn't in the rendering tree - YA block-level element was added.
        */
        public override BlockLevelNode createObjectOfSameClass()
        {
            // Child cloning is switched off only for the duration of the copy, giving an empty row
            // with the same attributes. It is then restored on both the source row and the new
            // row.
            _row.setCloneChildren(false);
            FOTableRow ret = (FOTableRow)_row.Clone();
            _row.setCloneChildren(true);
            ret.setCloneChildren(true);
            return ret;
        }

        public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child)
        {
            if (!(head is FOTableRow) || !(child is FOTableCell))
            {
                return;
            }

            FOTableRow row = (FOTableRow)head;
            // Cells are placed by their column number, not appended, so split parts keep their
            // column positions.
            row.insertInColumnNumberPosition((FOTableCell)child);
        }

        /*
        * returns a solution created by the implementing class e.g. FOBlockContainer.
        * May return null (e.g. if the caller is TextLayoutManager)
        */
        public override Solution getClassSpecificSolution()
        {
            return new TableRowSplittingSolution((FOTableRow)getBlock());
        }

        public override bool getLayoutIsVertical()
        {
            // Cells in a row are laid out side by side, not stacked, so the vertical-layout path
            // is not used.
            return false;
        }

        public override Solution getClassSpecificSolutionForChild(BlockLevelNode child)
        {
            if (child is FOTableCell)
            {
                // Only cells get a child-specific solution; any other child gets null.
                return new TableCellSplittingSolution(child);
            }

            return null;
        }
    }
}
