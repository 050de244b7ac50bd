/*
 * Holds an InlineLevelNode in word and a GenericList in precedding_markers, both public fields set
 * by callers.
 */
using ibex4.formattingobjects.inline;
using ibex4.collections;

namespace ibex4.formattingobjects {
    internal class MarkerPosition
    {
        public InlineLevelNode word=null;
        public GenericList precedding_markers;

        public MarkerPosition() 
        {
        }
    }
}
