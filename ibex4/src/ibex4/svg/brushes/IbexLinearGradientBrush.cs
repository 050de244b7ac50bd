using System;

using ibex4.collections;
using ibex4.color;
using ibex4.svg.nodes;

namespace ibex4.svg.brushes
{
	/// <summary>
	/// svg calls a radient in its most simple form a "linear" gradient. this class
	/// implements the brush interface for those instances.
	/// </summary>
	internal class IbexLinearGradientBrush : IbexGradientBrush
	{
		private SvgColorBlend _color_blend = new SvgColorBlend();

		public IbexLinearGradientBrush( LinearGradientNode gradient )
		{
			// Referenced children are added first so their stops are read below.
			addAttributesAndChildrenFromXREF_LINK( gradient );
			_gradient_units = gradient.getString("gradientUnits", "objectBoundingBox");

			foreach( Node n in gradient.getChildren() ) 
			{
				if( n is ibex4.svg.nodes.StopNode ) 
				{					
					String color = n.getStopColor();
					float position = n.getOffset().getFloat();

					ibex4.svg.properties.NumericProperty offset = n.getOffset();
					// Offsets without a percent sign are fractions scaled to percent, so 0.25
					// becomes 25. Stops are kept in document order.
					if( !offset.getSpecified().EndsWith("%")) 
					{
						position *= 100.0f;
					}

					_color_blend.colors.push_back( ColorFactory.make( color ) );					
					_color_blend.positions.push_back( position );
				}
			}
		}

		public SvgColorBlend getColorBlend()
		{
			return _color_blend;
		}
	} // end class IbexLinearGradientBrush
} // end namespace
