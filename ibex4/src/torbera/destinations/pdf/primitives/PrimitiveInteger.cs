using xslfo.renderer;
using xslfo.utils;
using xslfo.utils.helpers;

namespace torbera.destinations.pdf.primitives
{
    internal class PrimitiveInteger : Primitive
    {
        /// <summary>
        /// Held as a long so that both the int and the long constructors store their argument
        /// without loss.
        /// </summary>
        private long value;

        /// <summary>
        /// Construct an integer object.
        /// </summary>
        /// <param name="n">Value for this PrimitiveInteger.</param>
        public PrimitiveInteger(int n)
        {
            value = n;
        }

        public PrimitiveInteger(long n)
        {
            value = n;
        }

        public PrimitiveInteger(float n)
        {
            // The cast truncates toward zero: 3.9 becomes 3 and -3.9 becomes -3. Floats outside
            // the int range do not keep their value.
            value = (int)n;
        }

        /// <summary>
        /// write this to PDF...easy!
        /// </summary>
        public override void writeAsPDF(RenderingContext rc)
        {
            rc.write(value);
        }
    }

    internal class PrimitiveFloat : Primitive
    {
        private float value;

        public PrimitiveFloat(float n)
        {
            value = n;
        }

        public PrimitiveFloat(double n)
        {
            // Narrowing to float keeps only about seven significant digits, so large or very
            // precise doubles are rounded before they are written.
            value = (float)n;
        }

        public override void writeAsPDF(RenderingContext rc)
        {
            rc.write(value);
        }
    }

    /// <summary>
    /// Represents the Null Primitive as per the spec on Basic Data Types 
    /// </summary>
    internal class PrimitiveNull : Primitive
    {
        /// <summary>
        /// The one shared instance; the private constructor stops any other from being made.
        /// </summary>
        public static readonly PrimitiveNull Instance = new PrimitiveNull();

        private PrimitiveNull()
        {
        }

        /// <summary>
        /// Encoded once and shared by every write.
        /// </summary>
        private static readonly byte[] NULL = ByteHelper.getBytes("null");

        public override void writeAsPDF(RenderingContext rc)
        {
            rc.write(NULL);
        }
    }

    /// <seealso cref="Primitive"/>
    internal class PrimitiveString : Primitive
    {
        protected System.Text.StringBuilder _contents;

        public PrimitiveString(PDFObject container, string u) : base(container)
        {
            _contents = new System.Text.StringBuilder(u);
        }

        public override void writeAsPDF(RenderingContext rc)
        {
            if (_contents != null)
            {
                // This TextObject, with the fallback font, is built only to escape _contents
                // before the string is written.
                var to = new TextObject(12, xslfo.fonts.XSLFOFontFactory.getFallback(), 0);
                to.escapeTextInPlace(_contents);
                // The containing object is passed along with the text, because the write may
                // depend on which object holds the string.
                rc.writePotentiallyEncryptedString(getContainingObject(), _contents);
            }
        }
    }

    internal class PrimitiveUnicodeString : Primitive
    {
        private readonly byte[] contents_;

        public PrimitiveUnicodeString(byte[] s)
        {
            contents_ = s;
        }

        /// <returns> a string containing the upper-cased hexadecimal representation of the bytes passed in, enclosed in angle brackets. Such a string is outputtable in PDF.
        /// </returns>
        public static string preprocess(byte[] sourceBytes)
        {
            var buffer = new System.Text.StringBuilder();
            buffer.Append("<");
            for (var i = 0; i < sourceBytes.Length; i++)
            {
                // Convert.ToString gives lower case with no leading zero (0x0A gives "a"), so it
                // is padded and upper-cased to "0A". An empty array gives "<>".
                string hexy = System.Convert.ToString(sourceBytes[i], 16);
                if (hexy.Length < 2)
                {
                    buffer.Append("0");
                }
                buffer.Append(hexy.ToUpper());
            }
            buffer.Append(">");
            return buffer.ToString();
        }

        public override void writeAsPDF(RenderingContext rc)
        {
            if (contents_ != null)
            {
                rc.write(preprocess(contents_));
            }
        }
    }
}
