using ibex4.formattingobjects;

namespace ibex4.layout
{
    /// <summary>
    /// This class handles placing inline float anchors in a line
    /// </summary>
    class InlineFloatAnchorPlacerBehaviour: PlacerBehaviour
    {
        /// <summary>
        /// Tells the line placer that the item being placed is a float anchor.
        /// </summary>
        public override bool getPlacingAFloatAnchor()
        {
            return true;
        }

    }
}
