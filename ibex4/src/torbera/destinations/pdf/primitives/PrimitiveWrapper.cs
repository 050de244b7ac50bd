using System;
using torbera.destinations.pdf.primitives;
using xslfo.renderer;

namespace torbera.destinations.pdf.primitives
{
    /// <summary>
    /// Wrapper to convert Primitives to Object Writeables
    /// - allows reuse of primitives
    /// </summary>
    internal class PrimitiveWrapper : PDFObject, ICloneable
    {
        private Primitive primitive;

        public PrimitiveWrapper(Primitive p) : base(0)
        {
            primitive = p;
        }

        public override void writeAsPDF(RenderingContext rc)
        {
            // The primitive is written between the object's open and close. With a null primitive
            // the object is still written, with an empty body.
            rc.openObject(getNumber());
            if (primitive != null)
            {
                primitive.writeAsPDF(rc);
            }
            rc.cr();
            rc.closeObject();
        }

        public override object Clone()
        {
            return base.Clone();
        }
    }

    /// <summary>
    /// Represents the /ProcSet array.
    /// For now this just returns a default list: /PDF /Text
    /// </summary>
    internal class ProcSet : PrimitiveArrayExpandable
    {
        /// <summary>
        /// The procedure sets are listed in this order: /PDF, then /Text.
        /// </summary>
        public ProcSet()
        {
            add(Names.PDF);
            add(Names.TEXT);
        }
    }
}
