using System;

using ibex4.collections;
using ibex4.svg.nodes;
using ibex4.svg.properties;
using ibex4.utils.helpers;

namespace ibex4.svg.brushes
{
	/// <summary>
	/// produce brushes when we have to, recycling them as we wander through the 
	/// document. the fill and stroke attributes each have their own brush,
	/// dictated by needs of the current element.
	/// </summary>
	internal abstract class BrushFactory
	{
		public static IIbexBrush make( Node node, String attr_name, String attr_opacity_name )
		{
			// Defaults follow SVG: fill paints black and stroke paints nothing. Any other
			// attribute name defaults to an empty string, which yields no brush.
			String defaultv = "";

			if( "fill".Equals( attr_name ) )
			{
				defaultv = "black";
			}
			else if( "stroke".Equals( attr_name ) )
			{
				defaultv = "none";
			}

			String str = node.getStringInherited(attr_name, defaultv);

			float opacity_value = 1.0f;

			// When both are set they multiply, so fill-opacity 0.5 with opacity 0.4 gives 0.2.
			// Otherwise the specific value is used, falling back to opacity.
			if( "fill-opacity".Equals( attr_opacity_name ) ) 
			{
				if( node.getHas("fill-opacity") && node.getHas("opacity")) 
				{
					opacity_value = node.getFillOpacity().getFloat()
										* node.getOpacity().getFloat();
				}
				else if( node.getHas("fill-opacity") ) 
				{
					opacity_value = node.getFillOpacity().getFloat();
				} 
				else 
				{
					opacity_value = node.getOpacity().getFloat();
				}
			}
			if( "stroke-opacity".Equals( attr_opacity_name ) ) 
			{
				if( node.getHas("stroke-opacity") && node.getHas("opacity")) 
				{
					opacity_value = node.getStrokeOpacity().getFloat()
										* node.getOpacity().getFloat();
				}
				else if( node.getHas("stroke-opacity") ) 
				{
					opacity_value = node.getStrokeOpacity().getFloat();
				} 
				else 
				{
					opacity_value = node.getOpacity().getFloat();
				}
			}

			// A null brush means nothing is painted.
			if( "none".Equals(str) || str == null || str.Length == 0 ) 
			{
				return null;
			} 
			else if( "currentColor".Equals(str) || str == null || str.Length == 0) 
			{
				// currentColor is always painted black here.
				return new IbexSolidBrush(node, "black", opacity_value);
			} 
			else if (str.StartsWith("url(")) 
			{
				return makeGradientBrush(node, str, opacity_value);
			}
			
			// otherwise it's just a simple color
			return new IbexSolidBrush(node, str, opacity_value); 
		}

		/// <summary>
		/// For example "url(#grad1)" gives "grad1".
		/// </summary>
		private static String getGradientName( String specified ) 
		{			
			specified = specified.Trim();
			if( specified.StartsWith("url(") ) 
			{
				specified = StringHelper.removeLeading(specified, "url(");
			}
			if( specified.StartsWith("#" ))
			{
				specified = StringHelper.removeLeading(specified, "#");
			}
			if( specified.EndsWith(")") ) 
			{
				specified = StringHelper.removeLast(specified, ")");
			}
			return specified;
		}

		/// <summary>
		/// this function needs some work for fo support. at some point we may
		/// want to create a producer subtree fro this node, on the fly, that would
		///represent our brush. we'll need the transformer for that.
		/// </summary>
		/// <param name="node"></param>
		/// <param name="specified"></param>
		/// <returns></returns>
		static private IIbexBrush makeGradientBrush( Node node, String specified, float opacity )
		{			
			SvgInfo svgInf = node.getInfo();
			if( svgInf == null )
			{
				return null;
			}

			specified = getGradientName( specified );
			GenericMap hash = svgInf.gradients;

			IbexGradientBrush gb = null;
			// Brushes are cached in SvgInfo by gradient name, and reused while the opacity
			// matches.
			if( hash.ContainsKey( specified ) )
			{
				// we've already created one of these
				gb = (IbexGradientBrush)hash.getObject(specified);				
				if( gb != null && gb.opacity == opacity )
				{
					return gb;
				}
			}

			SvgTree tree = svgInf.tree;
			if( tree == null) 
			{
				return null;
			}

			Node gradient = tree.findGradient(specified);
			if( gradient == null ) 
			{
				ibex4.logging.Logger.getLogger().info("failed to find gradient or pattern \""+specified+"\"");
				return null;
			}

			if( gradient is ibex4.svg.nodes.LinearGradientNode ) 
			{
				IbexLinearGradientBrush b = new IbexLinearGradientBrush( (LinearGradientNode)gradient );

				b.x1 = gradient.getX1();		
				b.x2 = gradient.getX2();
				b.y1 = gradient.getY1();
				b.y2 = gradient.getY2();				

				GradientTransformProperty copy = gradient.getGradientTransformProperty();
				b.gradientTransform = copy.getTransform();

				b.opacity = opacity;

				svgInf.gradients.setObject(specified, b);
				return b;
			}
			else
				if( gradient is ibex4.svg.nodes.RadialGradientNode) 
				{
					IbexRadialGradientBrush b = new IbexRadialGradientBrush( (RadialGradientNode)gradient );

					GradientTransformProperty copy = gradient.getGradientTransformProperty();
					b.gradientTransform = copy.getTransform();

					svgInf.gradients.setObject(specified, b);

					b.opacity = opacity;
					return b;
				}
			
			// Any other referenced node type yields no brush.
			return null;
		}
	} // end class BrushFactory
} // end namespace
