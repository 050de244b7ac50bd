/*
 * Length, percentage or "auto" property. When it is a part of a block-progression dimension, a
 * percentage counts as auto unless the containing block has a fixed width.
 */
using ibex4.logical;
using ibex4.renderer;
using ibex4.constants;
using ibex4.regions;

namespace ibex4.properties.bases
{
    internal abstract class LengthPercentageAutoInherit : LengthPercentage
    {
        /// <summary>
        /// The id used to look up the width property on a containing block.
        /// </summary>
        private const short WIDTH_PROPERTY_ID = 97;

        /// <summary>
        /// Set by whoever builds the property. It enables the percentage check in getIsAuto.
        /// </summary>
        public bool subcomponent_of_bpd = false;

        public LengthPercentageAutoInherit(RenderingContext rc) : base(rc)
        {

        }

        public LengthPercentageAutoInherit(RenderingContext rc, ePercentRefersTo refers) : base(rc)
        {
            setRefersTo(refers);
        }

        protected override bool getAllowAuto()
        {
            return true;
        }

        /// <summary>
        /// The base answer is used for non-subcomponents, for values that are not percentages, when
        /// there is no area-creating parent, and inside regions or subregions.
        /// </summary>
        public override bool getIsAuto(ObjectWithAttributes container)
        {
            if (subcomponent_of_bpd == false)
            {
                return base.getIsAuto(container);
            }


            if (_type != ePropertyType.percentage)
            {
                return base.getIsAuto(container);
            }

            ObjectWithAttributes containing_block = getParentWhichCreatesAreas(container);

            if (containing_block == null)
            {
                return base.getIsAuto(container);
            }

            if (containing_block is FORegion || containing_block is SubRegion)
            {
                return base.getIsAuto(container);
            }

            // A normal flow inside a span inside the main reference area counts as having a known
            // size, so the percentage is not auto.
            if (containing_block is NormalFlowReferenceArea && containing_block.getParent() is SpanReferenceArea && containing_block.getParent().getParent() is MainReferenceArea)
            {
                return false;
            }

            // OK: We must be in a block that has a parent which contains the bpd

            if (containing_block.getHasProperty(WIDTH_PROPERTY_ID))
            {
                // The optimum component of the containing block's width decides the result.
                Property p = containing_block.get(WIDTH_PROPERTY_ID).get(Ids.OPTIMUM);

                // If the value of the containing block's width is auto, then return true, otherwise false.

                if (p.getIsAuto(containing_block))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            // A containing block without a width property makes the percentage auto.
            return true;
        }
    }
}
