using ibex4.interfaces;
using ibex4.renderer;
using ibex4.collections;

namespace ibex4.destinations.pdf.primitives {

    internal class PrimitiveArray : Primitive
    {
        private object[] values;

        /// <summary>
        /// Keeps the array passed in without copying it.
        /// </summary>
        public PrimitiveArray(object[] _v)
        {
            this.values = _v;
        }

         public override void writeAsPDF(RenderingContext rc)
         {

             rc.openSquare();
             for (int c = 0; c < values.Length; c++)
             {
                 // Elements that cannot write themselves are silently skipped. No separator is
                 // written between elements, so each element must delimit itself.
                 if (values[c] is IWriteableAsPDF)
                 {
                     ((IWriteableAsPDF)values[c]).writeAsPDF(rc);

                 }
             }
             rc.closeSquare();
         }
    }



    internal class PrimitiveArrayExpandable : Primitive
    {
        private GenericList __values = new GenericList();

        public override void writeAsPDF(RenderingContext rc)
        {
            // An empty array writes nothing at all, not even "[]".
            if (__values.Count == 0)
            {
                return;
            }
            rc.openSquare();
            for (int c = 0; c < __values.Count; c++)
            {
                if (__values[c] is IWriteableAsPDF)
                {
                    ((IWriteableAsPDF)__values[c]).writeAsPDF(rc);
                    // A space follows every writeable element except the last index, so a trailing
                    // non-writeable element can leave a trailing space.
                    if(c+1 < __values.Count)
                        rc.space();
                }
            }
            rc.closeSquare();
        }

        public PrimitiveArrayExpandable add(IWriteableAsPDF w)
        {
            __values.push_back(w);
            return this;
        }

        public bool isEmpty()
        {
            return __values.Count == 0;
        }

        public int size()
        {
            if (__values == null)
            {
                return 0;
            }
            return __values.Count;
        }
    }

    internal class PrimitiveArrayOfFloats : Primitive
    {
        private float[] values;

        public PrimitiveArrayOfFloats(float[] _v)
        {
            values = _v;
        }

        public override void writeAsPDF(RenderingContext rc)
        {
          rc.openSquare();
            for (int c = 0; c < values.Length; c++)
            {
                if (c > 0) rc.space();
                rc.write(values[c]);
            }
            rc.closeSquare();
        }

        public void setValues(float[] _new)
        {
            values = _new;
        }


        public float[] getValues()
        {
            return values;
        }
    }

    internal class PrimitiveArrayOfBooleans : Primitive
    {
        private bool[] values;

        public PrimitiveArrayOfBooleans(bool[] _v)
        {
            values = _v;
        }

        public override void writeAsPDF(RenderingContext rc)
        {
            rc.openSquare();
            for (int c = 0; c < values.Length; c++)
            {
                if (c > 0) rc.space();
                if (values[c])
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

        public void setValues(bool[] _new)
        {
            values = _new;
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
            this.values = v;
        }


        public override void writeAsPDF(RenderingContext rc)
        {
            rc.openSquare();
            for (int c = 0; c < values.Length; c++)
            {
                if (c > 0) rc.space();
                // for easier debugging - start a new line after every 16 values
                if (c != 0) { if (c % 16 == 0) rc.cr(); }
                rc.write(values[c]);
            }
            rc.closeSquare();
        }

        public void setValues(int[] _new)
        {
            values = _new;
        }

        public int[] getValues()
        {
            return values;
        }


    }

    // PDF1.4 3.8.2
    // A date shall be a text string of the form (D:YYYYMMDDHHmmSSOHH'mm')
    // where
    //     D: is a literal which is mandatory.
    //     YYYY is the year, mandatory, letters must be 0-9
    //     MM is the month (01- 12) preceeded by a zero if a single character
    //     DD is the day (0-2 and 30,31
    //     HH is the hour (00-23)
    //     mm is the minute (00-59)
    //     SS is the second (00-59)
    //     O is the relationship of local time to Universal Time (UT)
    //         where ‘+’ means local time is later than UT
    //         where ‘-’ means local time is earlier than UT
    //         where ‘Z’ means local time is equal to UT
    //     HH is the difference in hours
    //     is an apostrophe character after the hour 
    //     mm is the difference in minutes followed by apostrophe
    // if the seconds, DST offset or the time zone are unspecified, - they may be omitted
    // for example
    //       (D:199812231952-08’00’)
    //
    // Acrobat 4.1 will interpret a date representation (D:xxxxx) in a pdf file as a
    // plain string if it does not exactly conform to the pdf specification.
    // Acrobat 5.0 interpretes the D: properly but ignores any values above unless they conform to the specification
    // Because of this we do not support any optional date input options
    internal class PrimitiveDate : Primitive
    {

        /// <summary>
        /// Holds "D:" followed by YYYYMMDDHHmmSS in local time, with no timezone part.
        /// </summary>
        protected System.Text.StringBuilder _contents;
        
        public PrimitiveDate(PDFObject container) : base(container)
        {
            // Uses local time at construction, not at write time.
            System.DateTime now = System.DateTime.Now;

            _contents = new System.Text.StringBuilder("D:");
            appendZeroFilled(_contents, now.Year, 4);
            appendZeroFilled(_contents, now.Month, 2);
            appendZeroFilled(_contents, now.Day, 2);
            appendZeroFilled(_contents, now.Hour, 2);
            appendZeroFilled(_contents, now.Minute, 2);
            appendZeroFilled(_contents, now.Second, 2);
        }

        public PrimitiveDate(PDFObject container, System.DateTime specified_date) :base(container)
        {
            _contents = new System.Text.StringBuilder("D:");
            appendZeroFilled(_contents, specified_date.Year, 4);
            appendZeroFilled(_contents, specified_date.Month, 2);
            appendZeroFilled(_contents, specified_date.Day, 2);
            appendZeroFilled(_contents, specified_date.Hour, 2);
            appendZeroFilled(_contents, specified_date.Minute, 2);
            appendZeroFilled(_contents, specified_date.Second, 2);
            }

        /// <summary>
        /// Left-pads with zeros to at least minLen characters and never truncates. For example,
        /// month 3 becomes "03" and year 12345 stays "12345".
        /// </summary>
        private void appendZeroFilled(System.Text.StringBuilder buff, int baseval, int minLen)
        {
            string rep = System.Convert.ToString(baseval, ibex4.utils.helpers.ByteHelper.NZFormat);
            int additional = minLen - rep.Length;
            for (int n = 0; n < additional; n++)
            {
                buff.Append("0");
            }
            buff.Append(rep);
        }

        public override void writeAsPDF(RenderingContext rc)
        {
            if (_contents != null)
            {
                short fh = rc.getFallbackFontHandle();
                Run texttr = new Run(12f, fh, 0);
                // Run through the fallback font before writing.
                texttr.convertStringToLetters(rc, _contents, fh);

                rc.writePotentiallyEncryptedString(getContainingObject(), _contents);
            }
        }
    }

    internal class PrimitiveFactory
    {
        private PrimitiveFactory() { }

        public static PrimitiveString makeString(string text, ibex4.logical.DocumentBase doc, PDFObject containingObject)
        {
            return new PrimitiveString(containingObject, text);
        }
        public static PrimitiveString makeStringUnicode(string text, ibex4.logical.DocumentBase doc, PDFObject containingObject)
        {
            return new PrimitiveStringUnicode(containingObject, text);
        }
        public static PrimitiveDate makeDate(ibex4.logical.DocumentBase doc, PDFObject containingObject)
        {
            return new PrimitiveDate(containingObject);
        }
        public static PrimitiveDate makeDate(ibex4.logical.DocumentBase doc, PDFObject containingObject, System.DateTime date)
        {
            return new PrimitiveDate(containingObject, date);
        }
    }
}
