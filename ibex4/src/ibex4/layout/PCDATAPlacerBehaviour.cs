/*
 * A placer behaviour that adds nothing to its PlacerBehaviour base.
 */
using ibex4.formattingobjects.inline;
using ibex4.renderer;
using ibex4.utils;

namespace ibex4.layout
{
    internal class PCDATAPlacerBehaviour : PlacerBehaviour
    {
        public PCDATAPlacerBehaviour()
        {
        }
    }
}
