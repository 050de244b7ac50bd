namespace ibex4.svg
{
	/// <summary>
	/// an svg transformation matrix [a c e, b d f, 0 0 1]: a point (x, y) maps to
	/// (a*x + c*y + e, b*x + d*y + f). A new matrix is the identity.
	/// </summary>
	internal class SvgMatrix
	{
		float a = 1;
		float b = 0;
		float c = 0;
		float d = 1;
		float e = 0;
		float f = 0;

		public SvgMatrix()
		{
		}

		public SvgMatrix( float a, float b, float c, float d, float e, float f )
		{
			this.a = a;
			this.b = b;
			this.c = c;
			this.d = d;
			this.e = e;
			this.f = f;
		}

		public float getA()
		{
			return a;
		}

		public float getB()
		{
			return b;
		}

		public float getC()
		{
			return c;
		}

		public float getD()
		{
			return d;
		}

		public float getE()
		{
			return e;
		}

		public float getF()
		{
			return f;
		}

		/// <summary>
		/// Returns this * second, a new matrix that applies second first and then
		/// this one, as the svg transform list "this second" does.
		/// </summary>
		public SvgMatrix multiply( SvgMatrix second )
		{
			return new SvgMatrix(
				a * second.a + c * second.b,
				b * second.a + d * second.b,
				a * second.c + c * second.d,
				b * second.c + d * second.d,
				a * second.e + c * second.f + e,
				b * second.e + d * second.f + f);
		}

		/// <summary>
		/// Returns a new matrix, this one followed in user space by a scale, for
		/// example the identity scaled by (2, 1) doubles x only.
		/// </summary>
		public SvgMatrix scaleNonUniform( float scale_x, float scale_y )
		{
			return multiply(new SvgMatrix(scale_x, 0, 0, scale_y, 0, 0));
		}

		/// <summary>
		/// Moves the point in place.
		/// </summary>
		public void transformPoint( SvgPoint p )
		{
			float x = p.x;
			p.x = a * x + c * p.y + e;
			p.y = b * x + d * p.y + f;
		}
	}
}
