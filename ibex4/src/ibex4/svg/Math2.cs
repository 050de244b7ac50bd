/*
 * Thin static wrappers over System.Math, plus degree and radian conversions that return float. For
 * example, toRadians(180) gives pi and toDegrees(pi) gives 180, each narrowed to float.
 */
using System;

namespace ibex4.svg
{

	/// <summary>
	/// wrapping java math into System.Math
	/// </summary>
	internal abstract class Math2
	{
		public static double Acos(double value)
		{
			return System.Math.Acos( value );
		}

		public static double Pow(double value, double power)
		{
			return System.Math.Pow( value, power );
		}

		public static float toRadians(double angle)
		{
			return (float)(angle * System.Math.PI / 180.0);
		}

		public static float toDegrees(double radians)
		{
			return (float)(radians * 180.0 / System.Math.PI);
		}

		public static double Tan(double value)
		{
			return System.Math.Tan( value );
		}

		public static double Atan2(double dy, double dx)
		{
			return System.Math.Atan2( dy, dx );
		}
	} // end class Math2

} // end namespace
