using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.renderer;

namespace ibex4.layout
{
	/// <summary>
	/// Places one inline-level object into the lines of its block. InlinePlacerFactory picks the
	/// placer for each object type.
	/// </summary>
	internal abstract class Placer
	{
		/// <summary>
		/// Places the node and returns what is left of it when it had to be split, otherwise null.
		/// </summary>
		public abstract InlineLevelNode placeNormally(RenderingContext rc, AreaStack stack, Spacing spacing, BlockOrInlineLevelNode prevAreaForSpacing, BlockOrInlineLevelNode node, int current_column_number_zerobased);

		/// <summary>
		/// Positions the children of a node that holds its own content. Nodes without children of
		/// their own have nothing to position.
		/// </summary>
		public virtual void positionChildren(RenderingContext rc, AreaStack stack, Spacing spacing, BlockOrInlineLevelNode node, int current_column_number_zerobased)
		{
		}
	}
}
