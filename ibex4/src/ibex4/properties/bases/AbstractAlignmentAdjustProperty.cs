/*
 * Resolves percentages for alignment-adjust style properties. The reference size depends on the
 * kind of object the property belongs to.
 */
using ibex4.constants;
using ibex4.collections;
using ibex4.regularex;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.properties.bases
{
    internal abstract class AbstractAlignmentAdjustProperty : StringProperty
    {
        public AbstractAlignmentAdjustProperty(RenderingContext rc) : base(rc)
        {

        }

        /// <summary>
        /// On an fo:character a percentage refers to the character's own font size. On any other
        /// container it refers to that object's own height.
        /// </summary>
        public override Len getPercentageOf(ObjectWithAttributes container)
        {
            if (container is ibex4.formattingobjects.inline.FOCharacter)
            {
                return getPercentageOfFontSizeOfThis(container);
            }

            return getPercentageOfHeightOfThis(container);
        }
    }
}
