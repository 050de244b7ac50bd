/*
 * Represents the SVG missing-glyph element as a node that adds no state.
 */
namespace ibex4.svg.nodes
{
	internal class MissingGlpyhNode : Node
	{
		public override string getTypeName()
		{
			return "missing-glyph";
		}

		public MissingGlpyhNode()
		{
		}
	}
}
