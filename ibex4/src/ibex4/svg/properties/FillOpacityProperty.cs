using ibex4.svg.nodes;


namespace ibex4.svg.properties
{
    //-------------------------------------------
    internal class FillOpacityProperty : NumericProperty
    //-------------------------------------------
    {

        //-------------------------------------------
        public FillOpacityProperty(Node node)
            : base("fill-opacity", "opacity", node, 1)
        //-------------------------------------------
        {
        }
    } 
} 
