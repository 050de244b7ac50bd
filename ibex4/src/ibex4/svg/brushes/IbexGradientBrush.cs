/*
 * Base class for gradient brushes, holding opacity, gradient units, end-point coordinates and an
 * optional transform. Subclass constructors call addAttributesAndChildrenFromXREF_LINK so that a
 * gradient which refers to another by "#name" takes on that gradient's children.
 */
using System;
using ibex4.collections;
using ibex4.color;
using ibex4.svg.nodes;
using ibex4.svg.properties;

namespace ibex4.svg.brushes
{
	/// <summary>
	/// svg gradients are either linear or radial
	/// </summary>
	/// note gradients inherit from XREF_LINK
	internal abstract class IbexGradientBrush : IIbexBrush
	{
		public float opacity = 1.0f;

		protected String _gradient_units;
		public float x1=0, x2=0, y1=0, y2=0;

		public SvgTransform gradientTransform = null;

		public String getGradientUnits()
		{
			return _gradient_units;
		}

		protected void addAttributesAndChildrenFromXREF_LINK(Node gradient) 
		{
			if( gradient != null ) 
			{
				GenericMap attrs = gradient.getAttributes();
				if( attrs != null ) 
				{
					String  xlink = (String)attrs["xlink:href"];
					if( xlink != null 
						&& xlink.Length > 0 
						&& xlink.StartsWith("#")) 
					{
						
						// Drops the leading '#', so "#g1" looks up "g1". The found gradient's
						// children are added to this node, so a subclass's later loop over its
						// children also reaches the linked stops.
						String href = xlink.Substring(1, xlink.Length - 1);
						SvgInfo svgInf = gradient.getInfo();
						Node n = svgInf.tree.findGradient(href);
						if( n != null ) 
						{
							foreach( Node child in n.getChildren() ) 
							{
								gradient.addChild(child);
							}
						}
					}
				}
			}
		}
	} // end class IbexGradientBrush
}
