/*
 * Declares stroke-width as a numeric SVG property read from the node, with a default of 1.
 */
using ibex4.svg.nodes;
using ibex4.utils.helpers;


namespace ibex4.svg.properties
{
    internal class StrokeWidthProperty : NumericProperty
    {
        //-------------------------------------------
        public StrokeWidthProperty(Node node)
            : base("stroke-width", node, 1)
        //-------------------------------------------
        {
        }
    } 
} 
