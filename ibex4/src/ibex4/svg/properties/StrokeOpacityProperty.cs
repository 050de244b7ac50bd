using ibex4.svg.nodes;


namespace ibex4.svg.properties
{
    //-------------------------------------------
    internal class StrokeOpacityProperty : NumericProperty
    //-------------------------------------------
    {

        //-------------------------------------------
        public StrokeOpacityProperty(Node node)
            : base("stroke-opacity","opacity", node, 1)
        //-------------------------------------------
        {
        }
    } 
} 
