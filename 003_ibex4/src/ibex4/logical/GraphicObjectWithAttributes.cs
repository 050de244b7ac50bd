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

        public GraphicObjectWithAttributes(ibex4.renderer.RenderingContext rc)
        : base(rc) {
        }
    }
}
