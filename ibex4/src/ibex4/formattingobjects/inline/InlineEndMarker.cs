/*
 * Marker closing an inline on a line. Because getAlwaysRetainEndBorder returns true, the
 * InlineMarker constructor always sets _retain_end_border. So the width is always right padding
 * plus end border, and output goes through NullWriter.
 */
using ibex4.renderer;
using ibex4.layout;
using ibex4.collections;
using ibex4.utils.columnwidthcalcs;
using ibex4.interfaces;
using ibex4.destinations.pdf.writers;


namespace ibex4.formattingobjects.inline
{
	internal class InlineEndMarker : InlineMarker, IPDFWritable
    {

		public InlineEndMarker(RenderingContext rc, FOInline owner) : base(rc, owner)
        {
        }

        /// <summary>
        /// Attributes are copied before the space-end properties are stripped, and traits are
        /// computed after stripping, so space-end never reaches the traits; width needs the
        /// computed padding.
        /// </summary>
        public static InlineEndMarker create(RenderingContext rc, BlockLevelNode parent, FOInline the_inline)
        {
            InlineEndMarker im = new InlineEndMarker(rc, the_inline);
            im.setParent(parent);
            im.appendAttributesFrom(the_inline);
            im.removeSpaceEndAttributes().calcTraits();
            im.calculateWidth(rc, null);
            return im; 
        }

        public IPDFWriter getWriter()
        {
            return NullWriter.getInstance();
        }

        /// <summary>
        /// The InlineMarker constructor calls this virtual, so the override already applies while
        /// the base constructor runs.
        /// </summary>
        protected override bool getAlwaysRetainEndBorder()
        {
            return true;
        }

        public override void calculateWidth(RenderingContext rc, InlineLevelNode previousOnLine)
        {
            allocation_inline_progression_dimension = padding_right;
            if (_retain_end_border)
            {
                allocation_inline_progression_dimension += this.getBorderWidthEnd();
            }
            content_inline_progression_dimension = allocation_inline_progression_dimension;
        }
	}
}
