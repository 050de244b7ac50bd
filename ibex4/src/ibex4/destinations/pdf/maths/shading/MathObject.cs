/*
 * Base for pattern and shading dictionaries that are referred to by name. Each instance is named
 * "MA" plus a static seed that is read, then incremented, and reset to 0 once it passes 10000, so
 * the instance after the one named MA10000 is named MA0 again. The appendArray helpers turn float,
 * bool, list or Transform values into PDF array entries and add nothing for null input. List items
 * are converted one by one through DoubleHelper or BooleanHelper. SmoothShadingPattern writes the
 * stored cumulative transform as its Matrix.
 */
using ibex4.destinations.pdf.primitives;

namespace ibex4.destinations.pdf.maths.shading
{
	using System;
	using System.Text;

	using ibex4.interfaces;
	using logging;
	using primitives;
	using ibex4.collections;
	using ibex4.renderer;
	using destinations;
	using constants;
    using ibex4.utils.helpers;

    abstract class MathObject : PDFDictionaryWithStream, ibex4.interfaces.ANamedPDFObject
	{
		/// <summary>
		/// Shared two-element arrays filled in the static constructor; for example, ZERO_ONE holds
		/// 0 and 1.
		/// </summary>
		protected static float[] ZERO_ONE = new float[2];
		protected static bool[] FALSE_FALSE = new bool[2];
		protected static bool[] TRUE_TRUE = new bool[2];

		private static string PDF_NAME_PREFIX = "MA";

		static MathObject() {
			ZERO_ONE[0] = 0.0f;
			ZERO_ONE[1] = 1.0f;

			FALSE_FALSE[0] = false;
			FALSE_FALSE[1] = false;

			TRUE_TRUE[0] = true;
			TRUE_TRUE[1] = true;
		}

		public MathObject () : 
			base(0)
		{
			StringBuilder sb = new StringBuilder (PDF_NAME_PREFIX);
			sb.Append (_nameSeed++);
			if (_nameSeed > 10000) {
				_nameSeed = 0;
			}
			_name = sb.ToString ();
		}

		private static int _nameSeed = 0;

		private String _name;		
		public String getNamedPDFObjectName ()
		{
			return _name;
		}

		protected void appendArray(Name name, float[] values) {
			if (values == null) {
				return;
			}
			addEntry (name, new PrimitiveArrayOfFloats (values));
		}
		protected void appendArray(Name name, bool[] values) {
			if (values == null) {
				return;
			}
			addEntry (name, new PrimitiveArrayOfBooleans (values));
		}
		protected void appendArray(Name name, GenericList list) {
			if (list == null) {
				return;
			}
			int sz = list.size ();
			float[] fa = new float[sz];
			int taw = 0;
			foreach (object o in list) {
				double df = DoubleHelper.doubleFromObject (o);
				fa [taw++] = (float)df;
			}
			appendArray (name, fa);
		}
		protected void appendArray(Name name, Transform transform) {
			if (transform == null) {
				return;
			}

			// Elements follow the PDF matrix order a b c d e f, that is m11, m12, m21, m22, dx,
			// dy.
			float[] fa = new float[]{ transform.m11, transform.m12, transform.m21,
				transform.m22, transform.dx, transform.dy};
			appendArray (name, fa);
		}
		protected void appendArrayBoolean(Name name, GenericList list) {
			if(list == null) {
				return;
			}
			int sz = list.size ();
			bool[] b = new bool[sz];
			int taw = 0;
			foreach (object o in list) {
				b [taw++] = BooleanHelper.boolFromObject (o);
			}
			appendArray (name, b);
		}
		protected Transform _cumulative_transform_from_svg_base = null;

		public void setCumulativeTransformFromSVGBase (Transform tr)
		{
			_cumulative_transform_from_svg_base = new Transform (tr);
		}
		public Transform getCumulativeTransformFromSVGBase ()
		{
			return _cumulative_transform_from_svg_base;
		}
	}
}
