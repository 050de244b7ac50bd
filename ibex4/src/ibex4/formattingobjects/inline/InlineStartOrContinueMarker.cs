/*
 * Abstract base shared by InlineStartMarker and InlineContinuationMarker, the markers that compute
 * width from left padding plus start border. It adds only a constructor that forwards to
 * InlineMarker.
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
	internal abstract class InlineStartOrContinueMarker : InlineMarker
    {

        public InlineStartOrContinueMarker(RenderingContext rc, FOInline owner)
            : base(rc, owner)
        {
        }
    }
}
