/*
 * Defines the shared base for table headers and footers and the header subclass. The base is a
 * table body that accepts block-level children and also stores a byte offset and the row last used
 * for markers. setByteOffset returns the object itself so calls can be chained.
 */
namespace ibex4.formattingobjects
{
    using System;
    using ibex4.renderer;
    
    /// <summary>
    /// <para>fo:table-header and fo:table-footer</para>
    /// </summary>
    internal abstract class FOTableHeaderOrFooter : FOTableBody, ICloneable
    {
        private long _byteOffset;
        private FOTableRow _last_row_for_markers;
        public FOTableHeaderOrFooter(RenderingContext rc) : 
                base(rc)
        {
        }
        
        public override object Clone()
        {
            return base.Clone();
        }
        
        public override bool getCanContainBlockLevelChildren()
        {
            return true;
        }

        public FOTableHeaderOrFooter setByteOffset(long off)
        {
            _byteOffset = off;
            return this;
        }
        
        public long getByteOffset()
        {
            return _byteOffset;
        }
        
        
        /// <summary>
        /// Records which row supplies markers for this header or footer; the field is null until it
        /// is set.
        /// </summary>
        public void setLastRowForMarkers(FOTableRow last)
        {
            _last_row_for_markers = last;
        }
        
        public FOTableRow getLastRowForMarkers()
        {
            return _last_row_for_markers;
        }
        
    }
    
    /// <summary>
    /// <para>fo:table-header</para>
    /// </summary>
    internal class FOTableHeader : FOTableHeaderOrFooter, ICloneable
    {
        public FOTableHeader(RenderingContext rc) : 
                base(rc)
        {
        }


        public override string getDescriptionForErrorMessages()
        {
            return "table-header";
        }
    }
}
