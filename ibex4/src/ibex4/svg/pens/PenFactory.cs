using System;

using ibex4.collections;

using ibex4.svg.nodes;
using ibex4.svg.properties;

namespace ibex4.svg.pens
{
    // make() creates a new pen from the (generally) "fill" or "stroke" attribute
    /***
     * SVGPenFactory.make - make an SVGPen from a node
     *
     * This uses the process described in:
     * // see spec@http://www.w3.org/tr/svg/painting.html#stroketriangulation
     * // see also spec@http://www.w3.org/Graphics/SVG/SVG-Implementation.html#ImplementationNotes-FillRuleNotDefined
     *
     * We make the following changes from that set of statements:
     * 1. assume attr_opacity_name == "fill-opacity" or "stroke-opacity"
     * 2. use the _cascade rules_ from Node - so we can have a style that
     * sets black fill, but a <g> or for the fill-opacity etc...
     *
     **/
    internal abstract class PenFactory
    {
        /*
           see (from: http://www.w3.org/Graphics/SVG/SVGMan/Attributes.html#Pain):
      fill          specifies the color used to fill the current shape 
      fill-rule     specifies the fill rule, either nonzero or evenodd 
      fill-opacity  specifies the opacity of the fill 
      stroke        specifies the color used to paint the outline of the current shape 
      stroke-width  specifies the width of the stroke on the current object 
      stroke-opacity    specifies the opacity of the stroke 
           see (from: http://www.w3.org/tr/svg/painting.html#StrokeProperties)
      stroke-dasharray  control the pattern of dashes and gaps used to stroke paths 
      stroke-dashoffset specifies the distance into the dash pattern to start
            the dash 
      stroke-miterlimit specifies the limit on the ratio of the miter length to the stroke width 
      stroke-linecap specifies the shape to be used at the end of open subpaths when
            they are stroked
      stroke-linejoin specifies the shape to be used at the corners of paths when they 
            are stroked
    */
        public static IbexPen make(Node node, string attr_name,
                string attr_opacity_name)
        {
            // go up the parent chain to finish the job
            string color = ""; // for attr_name == "fill"
            // Default colour is black for fill and none for stroke; any other attribute name
            // defaults to empty and yields no pen.
            if ("fill".Equals(attr_name))
                color = "black"; // for attr_name == "fill"
            else if ("stroke".Equals(attr_name))
                color = "none"; // default for strokecolor, none
            color = node.getStringInherited(attr_name, color);
            // 'none' = no painting at all
            if ("none".Equals(color) || color == null || color.Length == 0)
                return null;
            // Opacity stays 1 unless the opacity name is exactly fill-opacity or stroke-opacity.
            float opacity = 1;
            if ("fill-opacity".Equals(attr_opacity_name))
                opacity = node.getFillOpacity().getFloat();
            if ("stroke-opacity".Equals(attr_opacity_name))
                opacity = node.getStrokeOpacity().getFloat();
            float width = node.getStrokeWidth();
            // A zero stroke-width removes the stroke pen; the fill pen is still made.
            if (width == 0 && !"fill".Equals(attr_name))
                return null;
            StrokeDashArrayProperty dprop = node.getStrokeDashArrayProperty();
            float[] dash_array = null;
            if (!dprop.getIsNone())
                dash_array = dprop.getArray();
            /*
             * miterlimit: The limit on the ratio of the miter length to the stroke-width.
             *  This value is used to avoid unexpectedly long 'spikes' when lines join.
             */
            string capstyle = node.getStrokeLineCapProperty().getString();
            string joinstyle = node.getStrokeLineJoinProperty().getString();
            float miter = node.getStrokeMiterLimitProperty();
            // currentColor and url(...) paint servers both fall back to black here.
            if ("currentColor".Equals(color) || color == null || color.Length == 0)
                return new IbexPen("black", width, opacity, dash_array, capstyle,
                        joinstyle, miter);
            else if (color.StartsWith("url("))
                return new IbexPen("black", width, opacity, dash_array, capstyle,
                        joinstyle, miter);
            else
                return new IbexPen(color, width, opacity, dash_array, capstyle,
                        joinstyle, miter);
        }
    }
}
