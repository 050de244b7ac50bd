/*
 * A text-transform inline placer built with the pagenumber behaviour from Behaviours.
 */
using ibex4.layout;

namespace ibex4.layout
{
	internal class PageNumberPlacer : TextTransformElementPlacer
	{
		public PageNumberPlacer() : base( Behaviours.pagenumber )
		{
		}
	}
}
