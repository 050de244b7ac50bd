/*
 * Defines the rules for placing an element as overridable yes/no questions. The base behaviour
 * answers false to every one of them, and a subclass overrides only the answers that differ.
 */
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;

namespace ibex4.layout
{
    /// <summary>
    /// Base behaviour: each question returns false, so a subclass changes only what it overrides.
    /// </summary>
    internal abstract class PlacerBehaviour
    {
        public virtual bool getSuppressSpacesIfWithinRightMarginOfPreceedingWord(FOLine currentLine, InlineLevelNode word)
        {
            return false;
        }

        public virtual bool getPlacingAFloatAnchor()
        {
            return false;
        }

        public virtual bool getElementCanHaveSpaceStartAndEnd()
        {
            return false;
        }


        public virtual bool getIsSuppressedByWhiteSpaceCollapse(FOLine currentLine, InlineLevelNode word)
        {
            return false;
        }

        public virtual bool getTerminatesLine()
        {
            return false;
        }

        public virtual bool getWhitespaceTreatmentPreventsCreationOfNewLine(FOBlock block, InlineLevelNode word)
        {
            return false;
        }


        public virtual bool getShouldTryShrinkingWidth()
        {
            return false;
        }

    }

    /// <summary>
    /// Same as the base behaviour except that the element may carry space-start and space-end.
    /// </summary>
    internal class ExternalGraphicPlacerBehaviour : PlacerBehaviour
    {
        public override bool getElementCanHaveSpaceStartAndEnd()
        {
            return true;
        }
    }


}
