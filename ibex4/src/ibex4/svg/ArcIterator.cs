using System;

namespace ibex4.svg
{
	/// <summary>
	/// walks an Arc2D as path segments: first the point where the arc starts, then
	/// one cubic bezier per piece of at most 90 degrees. A chord arc then goes
	/// back to its start, and a pie arc to the centre and back to its start.
	/// Angles are in degrees counter clockwise from 3 o'clock with y pointing up,
	/// as Arc2D holds them, so a point at angle a is
	/// (cx + cos(a) * width / 2, cy - sin(a) * height / 2).
	/// </summary>
	internal class ArcIterator
	{
		/// <summary>
		/// segment kind for a single point in coords[0..1], reached by a line
		/// </summary>
		public const int SEG_LINETO = 5;
		/// <summary>
		/// segment kind for a cubic bezier: two control points then the end point,
		/// in coords[0..5]
		/// </summary>
		public const int SEG_CUBICTO = 2;

		Arc2D _arc;
		int _index = 0;
		int _curves;
		int _lines;
		double _start_radians;
		double _step_radians;
		double _control_length;

		public ArcIterator(Arc2D arc)
		{
			_arc = arc;
			double extent = Math.Min(360, Math.Abs(arc.angle_extent_degrees));
			_curves = (int)Math.Ceiling(extent / 90);
			_start_radians = Math2.toRadians(arc.angle_start_degrees);
			_step_radians = _curves == 0 ? 0 : Math2.toRadians(Math.Sign(arc.angle_extent_degrees) * extent) / _curves;
			// Each control point lies along the tangent, 4/3 tan(step / 4) of the
			// radius away from its end point.
			_control_length = 4.0 / 3.0 * Math.Tan(_step_radians / 4);
			_lines = arc.type == arc_types.pie ? 2 : (arc.type == arc_types.chord ? 1 : 0);
		}

		public bool isDone()
		{
			return _index > _curves + _lines;
		}

		public void next()
		{
			_index++;
		}

		/// <summary>
		/// Fills coords with the current segment and returns its kind.
		/// </summary>
		public int currentSegment(float[] coords)
		{
			double cx = _arc.x + _arc.width / 2.0;
			double cy = _arc.y + _arc.height / 2.0;
			double rx = _arc.width / 2.0;
			double ry = _arc.height / 2.0;
			if (_index == 0 || _index > _curves)
			{
				bool centre = _arc.type == arc_types.pie && _index == _curves + 1;
				coords[0] = (float)(centre ? cx : cx + Math.Cos(_start_radians) * rx);
				coords[1] = (float)(centre ? cy : cy - Math.Sin(_start_radians) * ry);
				return SEG_LINETO;
			}
			double a1 = _start_radians + _step_radians * (_index - 1);
			double a2 = a1 + _step_radians;
			coords[0] = (float)(cx + (Math.Cos(a1) - _control_length * Math.Sin(a1)) * rx);
			coords[1] = (float)(cy - (Math.Sin(a1) + _control_length * Math.Cos(a1)) * ry);
			coords[2] = (float)(cx + (Math.Cos(a2) + _control_length * Math.Sin(a2)) * rx);
			coords[3] = (float)(cy - (Math.Sin(a2) - _control_length * Math.Cos(a2)) * ry);
			coords[4] = (float)(cx + Math.Cos(a2) * rx);
			coords[5] = (float)(cy - Math.Sin(a2) * ry);
			return SEG_CUBICTO;
		}
	}
}
