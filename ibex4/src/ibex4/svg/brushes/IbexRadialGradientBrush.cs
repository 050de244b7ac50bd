using System;
using ibex4.svg.nodes;
using ibex4.collections;
using ibex4.color;

namespace ibex4.svg.brushes
{
	/// <summary>
	/// A radial gradient is more complex than a linear gradient, using a center point
	/// and a radius, rather than a starting point and end point. we have to get that 
	/// configured to the brush.
	/// </summary>
	internal class IbexRadialGradientBrush : IbexGradientBrush
	{
		public float fx;
		public float fy;
		public float cx;
		public float cy;
		public float r;

		private SvgColorBlend _color_blend = new SvgColorBlend();

		public IbexRadialGradientBrush( RadialGradientNode gradient )
		{			
			// Referenced children are added first so their stops are read below.
			addAttributesAndChildrenFromXREF_LINK( gradient );
			_gradient_units = gradient.getString("gradientUnits", "objectBoundingBox");

			cx = gradient.getCX();
			cy = gradient.getCY();
			r = gradient.getR().getFloat();

			// The focus defaults to the centre when fx or fy is absent.
			if( gradient.getHas("fx") )
			{
				fx = gradient.getFx();
			}
			else
			{
				fx = cx;
			}
			if( gradient.getHas("fy") )
			{
				fy = gradient.getFy();
			}
			else
			{
				fy = cy;
			}

			foreach( Node n in gradient.getChildren() ) 
			{
				if( n is ibex4.svg.nodes.StopNode ) 
				{									
					String color = n.getStopColor();
					float position = n.getOffset().getFloat();

					StopNode stopn = (StopNode)n;
					float opacity_str = stopn.getStopOpacity();

					// A fractional offset is multiplied by 100, so 0.5 becomes 50; a percentage
					// offset, which getOffset has already divided by 100, is kept as a fraction,
					// as in the linear brush. Stops are kept in document order.
					if( !n.getString("offset", "").Trim().EndsWith("%") )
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
	} // end class IbexRadialGradientbrush
} // end namespace
