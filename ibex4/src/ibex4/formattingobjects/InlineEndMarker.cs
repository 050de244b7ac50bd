namespace ibex4.formattingobjects
{
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// The inline end marker used when inline formatting. 
    /// <p>
    /// Inline flow objects are represented as an InlineFlowObjectNode with
    /// children InlineStartMarker, contents, and InlineEndMarker.
    /// </summary>
    internal class InlineEndMarker : InlineMarker, IPDFWritable {

        /// <summary>
        /// Construct an InlineEndMarker object.
        /// </summary>
        /// <param name="rc">Rendering context.</param>
        /// <param name="owner">FO owning this marker.</param>
        public InlineEndMarker(RenderingContext rc, FOInline owner) : 
            base(rc, owner) {
        }

        /// <summary>
        /// We need the NullWriter here, as this object does not write anything.
        /// Only need to get the width of the end of the parent FOInline before 
        /// writing the FOInline.  Only later, at resetContentWidth(), are
        /// we sure how much of the end border should be retained.
        /// </summary>
        /// <returns>NullWriter as an IPDFWriter interface</returns>
        public IPDFWriter getWriter() {
            // Nothing is drawn for this marker; its only effect on layout is the width it
            // reserves.
            return ibex4.destinations.pdf.writers.NullWriter.getInstance();
        }

        /// <summary>
        /// Force this to retain its end border regardless of whether it's the
        /// last node.  This is needed because inline border might be split over
        /// multiple areas.
        /// </summary>
        /// <returns>true</returns>
        protected override bool getAlwaysRetainEndBorder() {
            return true;
        }

        /// <summary>
        /// Returns <code>false</code>. The end marker does not make marks
        /// but it isn't the only object in an inline or block that participates
        /// in the <em>null child blocks</em> rule.
        /// </summary>
        /// <returns>false</returns>
        public override bool getMakesMarks() {
            return false;
        }

        /// <summary>
        /// The border width may not be known at this time, as getBorderWidthEnd()
        /// could return 0 if FOInline is split over multiple pages.  Stores
        /// padding_end, plus the end border width only if the end border is retained.
        /// </summary>
        /// <param name="rc">Rendering context</param>
        /// <param name="previousOnLine">Not used.</param>
        public override void calculateWidth(RenderingContext rc, InlineLevelNode previousOnLine) {
            // Padding is always counted, and the border only when it is retained. For example,
            // padding_end 2 and an end border of 1 give 3 when retained and 2 otherwise.
            allocation_inline_progression_dimension = padding_end;
            // The width is rebuilt from padding on every call, so a later change to
            // _retain_end_border takes effect the next time widths are calculated.
            if (_retain_end_border) {
                // Add the width of the end border
                allocation_inline_progression_dimension += _owner.getBorderWidthEnd();
            }
            // The marker has no content of its own, so its content width equals its allocation.
            content_inline_progression_dimension = 
                allocation_inline_progression_dimension;
        }
    }
}
