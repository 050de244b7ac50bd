/*
 * Models a table column as an attribute-bearing object with two fields set by callers: a
 * proportional width value and its resolved zero-based column number. It has no height of its own.
 * When its background is built and its own colour is transparent, it falls back to the parent
 * table's colour and stores that colour on itself first.
 */
namespace ibex4.formattingobjects
{
    using System;
    using ibex4.interfaces;
    using ibex4.logical;
    using ibex4.regions;
    using ibex4.renderer;
    using ibex4.utils;
    using ibex4.utils.creators;
    
    /// <summary>
    /// <para>fo:table-column</para>
    /// I don't think this is the right thing to do, but treat it as a node and clone it: this at least means you can write 
    /// stylesheets with this in a way that doesn't hurt them.
    /// </summary>
    internal class FOTableColumn : ObjectWithAttributes, ICloneable, AnObjectWithBorders, AReferenceArea
    {
        /// <summary>
        /// initial proportional value 
        /// </summary>
        private int _proportion;
        private int _correctColumnNumber;
        public FOTableColumn(RenderingContext rc) : 
                base(rc)
        {
        }
        
        public override object Clone()
        {
            return base.Clone();
        }

        /// <summary>
        /// Zero-based column number once it has been resolved; 0 until a caller sets it.
        /// </summary>
        public int getCorrectColumnNumberZeroBased()
        {
            return _correctColumnNumber;
        }
        public void setCorrectColumnNumberZeroBased(int a)
        {
            _correctColumnNumber = a;
        }
        /// <summary>
        /// Does nothing, so a column's height is never recalculated here.
        /// </summary>
        public override void recalcOwnBPDAfterLockCheck(RenderingContext rc)
        {
        }

        public override void getBackgroundOnly(RenderingContext rc, SegmentListWrapper segment_list_holder, ibex4.collections.GenericList background_image_list)
        {
            // If colour property 27 is transparent and the parent is an FOTable with a
            // non-transparent value, that value is written into this column's attributes. The
            // BackgroundCreator and later reads then see the inherited colour.
            ibex4.color.FOColour x = null;
            x = (ibex4.color.FOColour)get(27).getColor(this);
            if (x.getIsTransparent())
            {
                ObjectWithAttributes parent = getParent();
                if (parent is FOTable)
                {
                    FOTable tab = (FOTable)parent;
                    x = (ibex4.color.FOColour)tab.get(27).getColor(tab);
                    if (!x.getIsTransparent())
                    {
                        setAttribute(27, x);
                    }
                }
            }
            
            BorderCreator bc = new BorderCreator(rc, this, segment_list_holder);
            BackgroundCreator bgc = new BackgroundCreator(rc, this, segment_list_holder, background_image_list);
            bgc.createBackground(rc, this, 0);
        }
        
        public void setProportion(int value)
        {
            _proportion = value;
        }
        
        public int getProportion()
        {
            return _proportion;
        }


        public override string getDescriptionForErrorMessages()
        {
            return "table-column";
        }
    }
}
