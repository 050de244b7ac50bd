using ibex4.svg.nodes;
using ibex4.utils.helpers;


namespace ibex4.svg.properties
{
    //-------------------------------------------
    internal class OuterHeightProperty : OuterProperty
    //-------------------------------------------
    {
        //-------------------------------------------
        public OuterHeightProperty(SvgNode node)
            : base(node, "height")
        //-------------------------------------------
        {
        }
    } 
} 
