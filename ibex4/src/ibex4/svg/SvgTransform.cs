using System;
using ibex4.regularex;

namespace ibex4.svg
{
	/// <summary>
	/// a transform attribute, or one transform made in code. A new transform is the
	/// identity; the whole list is folded into one matrix.
	/// </summary>
	internal class SvgTransform
	{
		SvgTransformType _type = SvgTransformType.Unknown;
		SvgMatrix _matrix = new SvgMatrix();

		public SvgTransform()
		{
		}

		public SvgMatrix getMatrix()
		{
			return _matrix;
		}

		/// <summary>
		/// Parses a transform list such as "translate(10,20) rotate(45) scale(2)".
		/// The functions combine as svg says, the rightmost applying to the points
		/// first. Unknown function names are skipped; a number that does not parse
		/// throws.
		/// </summary>
		public static SvgTransform make( string transform_list )
		{
			SvgTransform result = new SvgTransform();
			int count = 0;
			foreach (string function in transform_list.Split(')'))
			{
				int open = function.IndexOf('(');
				if (open < 0)
				{
					continue;
				}
				string name = function.Substring(0, open).Trim(' ', ',', '\t', '\r', '\n');
				string[] args = RegexWrapper.getTokens(function.Substring(open + 1));
				float[] values = new float[args.Length];
				for (int i = 0; i < args.Length; i++)
				{
					values[i] = SvgRect.parseToFloat(args[i]);
				}
				SvgTransform one = new SvgTransform();
				one.set(name, values);
				if (one._type == SvgTransformType.Unknown)
				{
					continue;
				}
				result._type = one._type;
				result._matrix = result._matrix.multiply(one._matrix);
				count++;
			}
			if (count > 1)
			{
				result._type = SvgTransformType.Matrix;
			}
			return result;
		}

		/// <summary>
		/// Sets this transform from one function of a transform list. Optional
		/// arguments take the svg defaults: translate ty 0, scale sy = sx, rotate
		/// about the origin.
		/// </summary>
		void set( string name, float[] v )
		{
			if ("matrix".Equals(name) && v.Length >= 6)
			{
				_type = SvgTransformType.Matrix;
				_matrix = new SvgMatrix(v[0], v[1], v[2], v[3], v[4], v[5]);
			}
			else if ("translate".Equals(name) && v.Length >= 1)
			{
				_type = SvgTransformType.Translate;
				_matrix = new SvgMatrix(1, 0, 0, 1, v[0], v.Length > 1 ? v[1] : 0);
			}
			else if ("scale".Equals(name) && v.Length >= 1)
			{
				_type = SvgTransformType.Scale;
				_matrix = new SvgMatrix(v[0], 0, 0, v.Length > 1 ? v[1] : v[0], 0, 0);
			}
			else if ("rotate".Equals(name) && v.Length >= 3)
			{
				setRotate(v[0], v[1], v[2]);
			}
			else if ("rotate".Equals(name) && v.Length >= 1)
			{
				setRotate(v[0]);
			}
			else if ("skewX".Equals(name) && v.Length >= 1)
			{
				_type = SvgTransformType.SkewX;
				_matrix = new SvgMatrix(1, 0, (float)Math.Tan(Math2.toRadians(v[0])), 1, 0, 0);
			}
			else if ("skewY".Equals(name) && v.Length >= 1)
			{
				_type = SvgTransformType.SkewY;
				_matrix = new SvgMatrix(1, (float)Math.Tan(Math2.toRadians(v[0])), 0, 1, 0, 0);
			}
		}

		/// <summary>
		/// Makes this a rotation by angle degrees about the origin, clockwise on
		/// screen since svg y runs down.
		/// </summary>
		public void setRotate( float angle )
		{
			double r = Math2.toRadians(angle);
			float cos = (float)Math.Cos(r);
			float sin = (float)Math.Sin(r);
			_type = SvgTransformType.Rotate;
			_matrix = new SvgMatrix(cos, sin, -sin, cos, 0, 0);
		}

		/// <summary>
		/// Makes this a rotation by angle degrees about (cx, cy): translate(cx, cy)
		/// rotate(angle) translate(-cx, -cy).
		/// </summary>
		public void setRotate( float angle, float cx, float cy )
		{
			setRotate(angle);
			_matrix = new SvgMatrix(1, 0, 0, 1, cx, cy).multiply(_matrix).multiply(new SvgMatrix(1, 0, 0, 1, -cx, -cy));
		}
	}
}
