/*
 * Length or percentage property whose percentages are resolved against a dimension chosen by
 * _percentRefersTo.
 */
using ibex4.logical;
using ibex4.constants;
using ibex4.color;
using ibex4.collections;
using ibex4.utils;
using ibex4.logging;
using ibex4.renderer;
using ibex4.exceptions;

namespace ibex4.properties.bases
{
    abstract class LengthPercentageInherit : LengthPercentage
    {
        public LengthPercentageInherit(RenderingContext rc) : base(rc)
        {

        }

        public LengthPercentageInherit(RenderingContext rc, ePercentRefersTo refers) : base(rc)
        {
            setRefersTo(refers);
        }

        /// <summary>
        /// Width and inline-progression refer to the parent's width. Height and block-progression
        /// refer to the parent's height. font_size refers to this object's own font size. For
        /// example, 50% of a 200pt-wide parent gives 100pt.
        /// </summary>
        public override Len getPercentageOf(ObjectWithAttributes container)
        {


            switch (_percentRefersTo)
            {
                case ePercentRefersTo.width:
                case ePercentRefersTo.inline_progression_dimension:
                    return getPercentageOfWidthOfParent(container);

                case ePercentRefersTo.height:
                case ePercentRefersTo.block_progression_dimension:
                    return getPercentageOfHeightOfParent(container);

                case ePercentRefersTo.font_size:
                    return getPercentageOfFontSizeOfThis(container);

                default:
                    // Any other reference gives an empty Len with MPS units.
                    return new Len() { units = eUnits.MPS };
            }
        }

    }
}
