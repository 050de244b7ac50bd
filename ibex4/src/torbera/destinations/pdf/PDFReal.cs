/*
 * Writes numbers to the rendering context. The Mps helpers turn millipoints into points by
 * dividing by 1000, and every helper first forces magnitudes below 1e-05 to zero. The static
 * helpers serve callers that write numbers directly, while an instance holds one value as a float
 * and writes it through getBytes.
 */
using System;

using xslfo.renderer;
using torbera.interfaces;

namespace torbera.destinations.pdf
{
	/// <summary>
	/// A real number written to the PDF stream, with helpers for writing millipoint values.
	/// </summary>
	internal class PDFReal : IWriteable
	{
		const float SMALLEST_SIGNIFICANT_VALUE = 1e-05f;

		float value;

		public PDFReal(int _n)
		{
			value = _n;
		}

		public PDFReal(long _n)
		{
			value = _n;
		}

		public PDFReal(float _n)
		{
			value = _n;
		}

		public static void getBytesFromMps(RenderingContext rc, int f)
		{
			// For an int argument this test passes only at zero, since any nonzero integer has a
			// magnitude of at least 1.
			if (Math.Abs(f) < SMALLEST_SIGNIFICANT_VALUE)
			{
				f = 0;
			}
			// Example: 12500 millipoints is passed on as 12.5 points.
			rc.write(f / 1000f);
		}

		public static void getBytesFromMps(RenderingContext rc, float f)
		{
			// For floats, residue such as 0.000003 is written as zero rather than as a tiny value.
			if (Math.Abs(f) < SMALLEST_SIGNIFICANT_VALUE)
			{
				f = 0;
			}
			rc.write(f / 1000f);
		}

		public static void getBytesFromMps(RenderingContext rc, int f, int rounding)
		{
			// Example with rounding 2: 12346 millipoints gives 12.346, which is rounded to 12.35
			// before writing.
			if (Math.Abs(f) < SMALLEST_SIGNIFICANT_VALUE)
			{
				f = 0;
			}
			// The value is rounded to the number of decimal places asked for by rounding.
			rc.write((float) Math.Round(f / 1000f, rounding));
		}

		public static void getBytesFromMps(RenderingContext rc, float f, int rounding)
		{
			if (Math.Abs(f) < SMALLEST_SIGNIFICANT_VALUE)
			{
				f = 0;
			}
			rc.write((float) Math.Round(f / 1000f, rounding));
		}

		public static void getBytes(RenderingContext rc, long f)
		{
			if (Math.Abs(f) < SMALLEST_SIGNIFICANT_VALUE)
			{
				f = 0;
			}
			rc.write(f);
		}

		public static void getBytes(RenderingContext rc, float f)
		{
			if (Math.Abs(f) < SMALLEST_SIGNIFICANT_VALUE)
			{
				f = 0;
			}
			rc.write(f);
		}

		public static void getBytes(RenderingContext rc, float f, int decimals)
		{
			if (Math.Abs(f) < SMALLEST_SIGNIFICANT_VALUE)
			{
				f = 0;
			}
			rc.write(f, decimals);
		}

		public void writeAsPDF(RenderingContext rc)
		{
			getBytes(rc, value);
		}
	}
}
