/*
 * Marker opening an inline on a line, carrying its left padding and start border.
 * getAlwaysRetainStartBorder returns true, so the InlineMarker constructor always sets
 * _retain_start_border and the start border width always counts. With padding_left 2000 and border
 * 500, for instance, the width is 2500. create builds a marker attached to a parent block, strips
 * space-start attributes and computes traits and width. Output goes through the inline
 * start-marker writer, and getWriter is virtual so subclasses can choose another.
 */
using ibex4.renderer;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.primitives;
using ibex4.layout;
using ibex4.utils.helpers;
using ibex4.collections;
using ibex4.logical;
using ibex4.utils.columnwidthcalcs;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.utils;
using ibex4.destinations.pdf.writers;

namespace ibex4.formattingobjects.inline
{
    internal class InlineStartMarker : InlineStartOrContinueMarker, IPDFWritable
    {

        public InlineStartMarker(RenderingContext rc, FOInline owner)
            : base(rc, owner)
        {
            if (owner != null) 
            {
                // Owner attributes are copied here only when the owner has property 216 or 225;
                // create copies them again in every case.
                if (owner.getHasProperty(216) || owner.getHasProperty(225)) {
                    appendAttributesFrom(owner);
                }
            }
        }

        public static InlineStartMarker create(RenderingContext rc, BlockLevelNode parent, FOInline the_inline)
        {
            InlineStartMarker im = new InlineStartMarker(rc, the_inline);
            im.setParent(parent);
            im.appendAttributesFrom(the_inline);
            // Stripping happens before calcTraits so the removed space-start properties don't feed
            // the computed traits, and calculateWidth then reads the resulting padding.
            im.removeSpaceStartAttributes().calcTraits();
            im.calculateWidth(rc, null);
            return im; 
        }

        protected override bool getAlwaysRetainStartBorder()
        {
            return true;
        }

        public override void calculateWidth(RenderingContext rc, InlineLevelNode previousOnLine)
        {
            allocation_inline_progression_dimension = padding_left;
            if (_retain_start_border) {
                allocation_inline_progression_dimension += getBorderStartWidth();
            }
            content_inline_progression_dimension = allocation_inline_progression_dimension;
        }

        public virtual IPDFWriter getWriter()
        {
            return WriterFactory.inlineStartMarkerWriter;
        }
    }
}
