using ibex4.svg.nodes;

namespace ibex4.svg.properties
{
    //-------------------------------------------
    internal class WidthProperty : NumericProperty
    //-------------------------------------------
    {

        //-------------------------------------------
        public WidthProperty(Node node)
            : base("width", node, 0.0f)
        //-------------------------------------------
        {
        }
    } 
} 
