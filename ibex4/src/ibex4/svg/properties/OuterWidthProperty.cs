using ibex4.svg.nodes;
using ibex4.utils.helpers;


namespace ibex4.svg.properties
{
    //-------------------------------------------
    internal class OuterWidthProperty : OuterProperty
    //-------------------------------------------
    {
        //-------------------------------------------
        public OuterWidthProperty(SvgNode node)
            : base(node, "width")
        //-------------------------------------------
        {
        }
        
    } 
} 
