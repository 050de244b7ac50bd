/*
 * Inline placer that passes the shared Behaviours.linebreak to its base, as PCDATALineBreakPlacer
 * does.
 */
using ibex4.formattingobjects;

namespace ibex4.layout
{
    class LineCreationTriggerPlacer : AbstractInlinePlacer
    {
        public LineCreationTriggerPlacer():base(Behaviours.linebreak)
        {
        }
		
    }
}
