using System;
using ibex4.interfaces;

namespace ibex4.destinations.pdf {
    /// <summary>
    /// Used when fixing numbers for PDF, especially when numbers are very
    /// small e.g. less than 0.00001
    /// <pre>
    /// First used when clipping paths
    /// </pre>
    /// </summary>
    class PDFReal : IWriteableAsPDF {
        /// <summary>
        /// Five decimal places is OK.  One thousandth of a millimetre is probably better than we can manufacture anyway.
        /// </summary>
        public const float SMALLEST_SIGNIFICANT_VALUE = 0.00001f;
        float value;

        /// <summary>
        /// Divides by 1000 before writing, so 12500 is written as 12.5. Values whose magnitude is
        /// below SMALLEST_SIGNIFICANT_VALUE are written as zero.
        /// </summary>
        public static void getBytesFromMps(ibex4.renderer.RenderingContext rc, int f) {
            if (Math.Abs(f) < SMALLEST_SIGNIFICANT_VALUE) {
                f = 0;
            }
            rc.write(((float)f) / 1000);
        }

        /// <summary>
        /// Float form of the same scaling. 0.000004 is first forced to zero and written as 0, and
        /// 2500.5 is written as 2.5005.
        /// </summary>
        public static void getBytesFromMps(ibex4.renderer.RenderingContext rc, float f) {
            if (Math.Abs(f)< SMALLEST_SIGNIFICANT_VALUE) {
                f = 0;
            }
            rc.write(((float)f) / 1000);
        }

        public static void getBytesFromMps(ibex4.renderer.RenderingContext rc, int f, int rounding) {
            if (Math.Abs(f) < SMALLEST_SIGNIFICANT_VALUE) {
                f = 0;
            }
            rc.write((float)Math.Round((((float)f) / 1000), rounding));
        }

        /// <summary>
        /// Rounds the scaled value to the given number of places. 12500 becomes 12.5, which is
        /// written as 12.5 at one place and as 12 at zero places (round half to even).
        /// </summary>
        public static void getBytesFromMps(ibex4.renderer.RenderingContext rc, float f, int rounding) {
            if (Math.Abs(f) < SMALLEST_SIGNIFICANT_VALUE) {
                f = 0;
            }
            rc.write((float)Math.Round((((float)f) / 1000), rounding));
        }

        public static void getBytes(ibex4.renderer.RenderingContext rc, long f) {
            if (Math.Abs(f) < SMALLEST_SIGNIFICANT_VALUE) {
                f = 0;
            }
            rc.write(f);
        }

        public static void getBytes(ibex4.renderer.RenderingContext rc, float f) {
            if (Math.Abs(f) < SMALLEST_SIGNIFICANT_VALUE) {
                f = 0;
            }
            rc.write(f);
        }

        /// <summary>
        /// Writes the value without scaling. The decimals count goes to the writer after the same
        /// near-zero check.
        /// </summary>
        public static void getBytes(ibex4.renderer.RenderingContext rc, float f, int decimals) {
            if (Math.Abs(f) < SMALLEST_SIGNIFICANT_VALUE) {
                f = 0;
            }
            rc.write(f, decimals);
        }

        /// <summary>
        /// All constructors widen to float, so a long keeps only float precision when it is
        /// written.
        /// </summary>
        public PDFReal(int _n) {
            value = _n;
        }

        public PDFReal(long _n) {
            value = _n;
        }

        public PDFReal(float _n) {
            value = _n;
        }

        /// <summary>
        /// writeAsPDF values
        /// </summary>
        public void writeAsPDF(ibex4.renderer.RenderingContext rc) {
            getBytes(rc, value);
        }
    }//PDFReal
}
