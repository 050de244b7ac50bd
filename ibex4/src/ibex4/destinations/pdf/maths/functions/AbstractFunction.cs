/*
 * Base for PDF function dictionaries: writeAsPDF first lets the subclass fill its entries through
 * addEntries, then the inherited writer emits the object. While adding entries, subclasses call
 * appendDomain, appendRange and appendStreamAndLength. The stream helper writes its data to the
 * context immediately.
 */
using ibex4.renderer;
using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.utils.helpers;
using ibex4.destinations.pdf.maths.shading;
using System.Text;

namespace ibex4.destinations.pdf.maths.functions
{
    /// <summary>
    /// Abstract PDF Function object.
    /// </summary>
    internal abstract class AbstractFunction : MathObject
    {
        protected GenericList _domain;
        protected GenericList _range;

        protected abstract void addEntries(RenderingContext rc);

        protected StringBuilder _functionDataStream;

        /// <summary>
        /// Fills the shared ZERO_ONE array with 0 and 1, which is written as the Domain when none
        /// was given.
        /// </summary>
        static AbstractFunction()
        {
            ZERO_ONE[0] = 0;
            ZERO_ONE[1] = 1;
        }

        public AbstractFunction()
        {

        }

        public override void writeAsPDF(RenderingContext rc)
        {
            addEntries(rc);

            base.writeAsPDF(rc);
        }

        protected void appendDomain()
        {
            if (_domain != null)
            {
                appendArray(Names.DOMAIN, _domain);
            }
            else
            {
                appendArray(Names.DOMAIN, ZERO_ONE);
            }

        }

        protected void appendRange()
        {
            if (_range != null)
            {
                appendArray(Names.RANGE, _range);
            }
        }

        /// <summary>
        /// Without stream data, Length is 0 and no stream is written. Otherwise Length is the byte
        /// count of the builder's text, so 12 bytes give Length 12, and the bytes go through the
        /// writer that may encrypt them.
        /// </summary>
        protected void appendStreamAndLength(RenderingContext rc)
        {
            if (_functionDataStream == null)
            {
                addEntry(Names.LENGTH, new PrimitiveInteger(0));
            }
            else
            {
                byte[] data = ByteHelper.getBytes(_functionDataStream);
                addEntry(Names.LENGTH, new PrimitiveInteger(data.Length));
                rc.startStream();
                rc.writeStreamPotentiallyEncrypted(this, data);
                rc.endStream();

            }
        }
    }
}
