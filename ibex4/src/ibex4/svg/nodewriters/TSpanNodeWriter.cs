using ibex4.svg.nodes;
using ibex4.svg.paths;

namespace ibex4.svg.nodewriters
{
	/// <summary>
	/// for a svg:tspan nodes
	/// the value returned is a glyph path which is simply a path-model
	/// of the text to write.
	/// </summary>
	internal class TSpanNodeWriter : NodeWriter
	{
		public override IbexGraphicsPath getGraphicsPath(ibex4.renderer.RenderingContext rc, Node node)
		{
			IbexGraphicsPath path = new IbexGraphicsPath();

			if (node is TSpanNode == false)
				return path;

			TSpanNode tspan = (TSpanNode) node;

			// we must itereate over the contents of the <tspan> element
			// adding the relevant characters etc. to the drawing path.
			string buffer = tspan.getBuffer();
			// A null or empty buffer returns an empty path, so nothing is filled or stroked for
			// that span.
			if (buffer != null)
			{
				if (buffer.Length > 0)
				{
					// position and size
					SvgPoint insert_point = tspan.getInsertionPoint();
					// A span with no insertion point is drawn at the origin.
					if (insert_point == null)
						insert_point = new SvgPoint();

					string text_decoration = node.getStringInherited("text-decoration", "none");
					// we can go ahead and add the text to the path
					path.addText(rc, node, insert_point.x, insert_point.y, buffer, false, text_decoration);
				}
			}


			// return our created GlyphPath
			return path;
		}
	}
}
