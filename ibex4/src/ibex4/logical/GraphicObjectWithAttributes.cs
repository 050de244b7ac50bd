namespace ibex4.logical {
    using ibex4.constants;
    using ibex4.destinations.pdf;
    using ibex4.destinations.pdf.primitives;
    using ibex4.formattingobjects;
    using ibex4.interfaces;
    using ibex4.properties;
    using ibex4.renderer;
    using ibex4.utils.helpers;


    /// <summary>
    /// Graphic objects that carry attributes supply their own PDF writer through getWriter.
    /// </summary>
    abstract class GraphicObjectWithAttributes : ObjectWithAttributes, IPDFWritable {
        public abstract ibex4.interfaces.IPDFWriter getWriter();

        /// <summary>
        /// The height the object covers, recalculated from its own geometry.
        /// </summary>
        public virtual int recalculateBlockProgressionDimension() {
            return block_p_d;
        }

        /// <summary>
        /// Turns coordinates kept relative to x and y into page coordinates, once x and y are final.
        /// Objects drawn straight from x and y have nothing to convert.
        /// </summary>
        public virtual void positionObjectsOnPage(LogicalPage page) {
        }

        public GraphicObjectWithAttributes(ibex4.renderer.RenderingContext rc)
        : base(rc) {
        }
    }
}
