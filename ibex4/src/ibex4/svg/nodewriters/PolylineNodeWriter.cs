using System;

using ibex4.svg.nodes;
using ibex4.svg.paths;
using ibex4.exceptions;
using ibex4.regularex;

namespace ibex4.svg.nodewriters
{
	/// <summary>
	/// for svg:polygon and svg:polyline
	/// </summary>
	internal class PolylineNodeWriter : NodeWriter
	{
		/// <summary>
		/// polygon node uses this function to overwride this virtual
		/// function to close the polygon shape
		/// </summary>
		/// <returns></returns>
		protected virtual bool getClosePath() { return false; }


		public override IbexGraphicsPath getGraphicsPath(ibex4.renderer.RenderingContext rc, Node node)
		{
			IbexGraphicsPath path = new IbexGraphicsPath();

			string points = node.getString("points");
			if (points == null)
				return path;

			points = points.Trim();
			if (points == null || points.Length < 1)
				return path;

			// The tokens must form x,y pairs; an odd count is rejected before the loop, so
			// split_points[i + 1] always exists.
			string[] split_points = RegexWrapper.getTokens(points);

			if ((split_points.Length % 2) == 1)
				throw new IbexSvgException("points attribute, cannot even number of values");

			bool first = true;
			int i = 0;

			// load up the pairs of x,y values adding them to the path.
			while (i < split_points.Length)
			{
				string x = split_points[i];
				string y = split_points[i + 1];

				// An empty token in a pair is an error for the whole attribute and is not skipped.
				if (x.Length == 0 || y.Length == 0)
					throw new IbexSvgException("points attribute, cannot read values from \"" + points + "\"");


				// draw the starting point
				if (first)
				{
					// The first pair starts the subpath and each later pair adds a straight
					// segment; a single pair gives a path with no segments.
					path.moveTo(SvgRect.parseToFloat(x), SvgRect.parseToFloat(y));
					first = false;
				}
				else // draw the line to the rest of the points
				{
					path.lineTo(SvgRect.parseToFloat(x), SvgRect.parseToFloat(y));
				}

				i += 2;
			}


			// if required close the path
			if (getClosePath())
				path.closePath();

			return path;
		}
	}
}
