using ibex4.exceptions;
using ibex4.parser2;

namespace ibex4.constants {
    /// <summary>
    /// dominant is first and therefore the default baseline. The members are ordered from the
    /// parent's font baseline through its edges to its middle.
    /// </summary>
    enum eBaseline {

        // The baseline dominated by the nominal glyph size of the parent's font.
        dominant

        // The before-edge of the parent
        , before_edge

        // The after edge of the parent
        , after_edge

         // After the below-ascending-height of the dominant-baseline of the parent.
        , text_before_edge

        // After the below-descending-height of the dominant-baseline of the parent.
        , text_after_edge

        // Halfway through the below-height of the dominant-baseline of the parent.
        , middle
    }
}
