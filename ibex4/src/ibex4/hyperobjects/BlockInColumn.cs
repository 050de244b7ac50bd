namespace ibex4.hyperobjects
{
    using ibex4.formattingobjects;
    using ibex4.renderer;
    using ibex4.regions;
    using ibex4.properties;
    using ibex4.collections;
    using ibex4.logging;
 
    /// <summary>
    /// The class BlockInColumn is used exclusively by the HyperObjectsOverflowChecker to send summary
    /// information about a block layout object to the log. It is simply a data holding class and is
    /// NOT used as a layout object like the classes whose names end with '...Node', such as
    /// BlockLevelNode.
    /// </summary>
    class BlockInColumn
    {
        /// <summary>Instance data member</summary>
        public BlockLevelNode block;
 
        /// <summary>Instance data member</summary>
        public int column_number;
 
        /// <summary>Instance data member</summary>
        public int depth;

        /// <summary>Constructor for the BlockInColumn class</summary>
        public BlockInColumn()
        {
        }
    }
}

/*--------------------end of file BlockInColumn.cs -----------------------*/
