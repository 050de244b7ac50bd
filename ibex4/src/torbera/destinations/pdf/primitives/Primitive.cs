using System.Text;
using torbera.interfaces;
using xslfo.renderer;
using xslfo.utils;
using xslfo.utils.helpers;
using xslfo.fonts;

namespace torbera.destinations.pdf.primitives
{
    /// <summary>
    /// An array consisting of objects which may be PDF primitives or
    /// any other kind of object which can be output as valid PDF.
    /// </summary>
    /// <see cref="Primitive"/>
    internal class PrimitiveArray : Primitive
    {
        private readonly object[] values;

        /// <summary>
        /// Construct a new Primitive Array.
        /// </summary>
        /// <param name="v">Initial values.</param>
        public PrimitiveArray(object[] v)
        {
            values = v;
        }

        /// <summary>
        /// write this out onto PDF
        /// </summary>
        /// <param name="rc">assumes the rendering context knows about where things should go</param>
        public override void writeAsPDF(RenderingContext rc)
        {
            rc.openSquare();
            for (var i = 0; i < values.Length; i++)
            {
            	// Entries that are not IWriteable are skipped without output.
            	if (values[i] is IWriteable)
            	{
                    // A separating space goes before every written item except the one at index 0.
                    if (i > 0)
                    {
                        rc.space();
                    }
                    ((IWriteable)values[i]).writeAsPDF(rc);
                }
            }
            rc.closeSquare();
        }
    }

    /// <see cref="Primitive"/>
    internal class PrimitiveArrayExpandable : Primitive
    {
        private GenericList values_ = new GenericList();

        public override void writeAsPDF(RenderingContext rc)
        {
            // An empty array writes nothing at all, not even the brackets.
            if (values_.Count == 0)
            {
                return;
            }

            rc.openSquare();
            for (var i = 0; i < values_.Count; i++)
            {
                if (values_[i] is IWriteable)
                {
                    ((IWriteable)values_[i]).writeAsPDF(rc);
                    // The space follows each writable item unless it is the last in the list.
                    if (i + 1 < values_.Count)
                    {
                        rc.space();
                    }
                }
            }
            rc.closeSquare();
        }

        public void add(IWriteable w)
        {
            values_.Add(w);
        }

        public bool isEmpty()
        {
            return values_.Count == 0;
        }

        public int size()
        {
            return values_?.Count ?? 0;
        }
    }

    /// <summary>
    /// This class is specifically for FLOATS.
    /// </summary>
    internal class PrimitiveArrayOfFloats : Primitive
    {
        private float[] values;

        /// <summary>
        /// Construct a new Primitive Array.
        /// </summary>
        /// <param name="v">Initial values.</param>
        public PrimitiveArrayOfFloats(float[] v)
        {
            values = v;
        }

        public override void writeAsPDF(RenderingContext rc)
        {
            rc.openSquare();
            // values must be non-null, since a null array throws on Length; floats are written one
            // by one, space-separated.
            for (var i = 0; i < values.Length; i++)
            {
                if (i > 0)
                {
                    rc.space();
                }
                rc.write(values[i]);
            }
            rc.closeSquare();
        }

        public void setValues(float[] newItems)
        {
            values = newItems;
        }

        public float[] getValues()
        {
            return values;
        }
    }

    internal class PrimitiveArrayOfBooleans : Primitive
    {
        private bool[] values;

        public PrimitiveArrayOfBooleans(bool[] v)
        {
            values = v;
        }

        public override void writeAsPDF(RenderingContext rc)
        {
            rc.openSquare();
            for (var i = 0; i < values.Length; i++)
            {
                if (i > 0)
                {
                    rc.space();
                }
                if (values[i])
                {
                    rc.write("true");
                }
                else
                {
                    rc.write("false");
                }
            }
            rc.closeSquare();
        }

        public void setValues(bool[] newValues)
        {
            values = newValues;
        }

        public bool[] getValues()
        {
            return values;
        }
    }

    internal class PrimitiveArrayOfInts : Primitive
    {
        private int[] values;

        public PrimitiveArrayOfInts(int[] v)
        {
            values = v;
        }

        public PrimitiveArrayOfInts(BBoxInt box)
        {
            values = new int[4];
            values[0] = box.llx;
            values[1] = box.lly;
            values[2] = box.llx + box.getWidth();
            // Stored as lower-left and upper-right corners: llx 10 with width 100 gives an upper x
            // of 110.
            values[3] = box.lly + box.getHeight();
        }

        public override void writeAsPDF(RenderingContext rc)
        {
            rc.openSquare();
            for (var i = 0; i < values.Length; i++)
            {
                if (i > 0)
                {
                    rc.space();
                }
                // Every 16th value starts a new line, after its separating space: 40 values break
                // before indexes 16 and 32.
                if (i != 0)
                {
                    if (i%16 == 0)
                    {
                        rc.cr();
                    }
                }
                rc.write(values[i]);
            }
            rc.closeSquare();
        }

        public void setValues(int[] newValues)
        {
            values = newValues;
        }

        public int[] getValues()
        {
            return values;
        }
    }

    internal class PrimitiveDate : Primitive
    {
        protected StringBuilder _contents;

        public PrimitiveDate(PDFObject container) : base(container)
        {
            // Local time is used and no time-zone offset is appended, so the string has the form
            // D:YYYYMMDDHHmmSS.
            var dt = System.DateTime.Now;
            _contents = new StringBuilder("D:");
            appendZeroFilled(_contents, dt.Year, 4);
            appendZeroFilled(_contents, dt.Month, 2);
            appendZeroFilled(_contents, dt.Day, 2);
            appendZeroFilled(_contents, dt.Hour, 2);
            appendZeroFilled(_contents, dt.Minute, 2);
            appendZeroFilled(_contents, dt.Second, 2);
        }

        /// <summary>
        /// Pads on the left with zeros up to minLen but never truncates: month 3 with minLen 2
        /// gives "03", while a year above 9999 keeps all its digits.
        /// </summary>
        private void appendZeroFilled(StringBuilder buff, int baseval, int minLen)
        {
            string s = System.Convert.ToString(baseval, ByteHelper.NZFormat);
            int diff = minLen - s.Length;
            for (var i = 0; i < diff; i++)
            {
                buff.Append("0");
            }
            buff.Append(s);
        }

		public override void writeAsPDF(RenderingContext rc)
		{
		    if (_contents != null)
		    {
		        var to = new TextObject(12, XSLFOFontFactory.getFallback(), 0);
		        // Escaping rewrites _contents in place before it is written through the containing
		        // object, which may encrypt it.
		        to.escapeTextInPlace(_contents);
		        rc.writePotentiallyEncryptedString(getContainingObject(), _contents);
		    }
		}
    }

    /// <summary>
    /// Factory used to create and cache primitives that are created repeatedly within the PDF Document
    /// (such as Boolean, Integer, Floating Point, Kids array)
    /// </summary>
    class PrimitiveFactory
    {
        /// <summary>
        /// Private so the class is used only through its static methods.
        /// </summary>
        private PrimitiveFactory()
        {
        }

        public static PrimitiveString makeString(string text, xslfo.logical.PDFDocumentBase doc, PDFObject containingObject)
        {
            return new PrimitiveString(containingObject, text);
        }

        public static PrimitiveString makeStringUnicode(string text, xslfo.logical.PDFDocumentBase doc, PDFObject containingObject)
        {
            return new PrimitiveStringUnicode(containingObject, text);
        }

        public static PrimitiveDate makeDate(xslfo.logical.PDFDocumentBase doc, PDFObject containingObject)
        {
            // The date is taken at construction, so the timestamp is the moment this factory
            // method runs.
            return new PrimitiveDate(containingObject);
        }
    }
}
