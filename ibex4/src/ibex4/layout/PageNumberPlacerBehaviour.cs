/*
 * Page-number behaviour that inherits everything from PCDATAPlacerBehaviour unchanged.
 */
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.renderer;

namespace ibex4.layout
{
    internal class PageNumberPlacerBehaviour : PCDATAPlacerBehaviour
    {
        public PageNumberPlacerBehaviour()
        {
        }
    }
}
