/*
 * Lets a block be told the logical page number it lands on.
 */
namespace ibex4.interfaces
{
    internal interface ABlockWhichNeedsToKnowThePageItIsOn
    {
        void setLogicalPageOnWhichMarkerOccurs(int pageNo);
    }
}
