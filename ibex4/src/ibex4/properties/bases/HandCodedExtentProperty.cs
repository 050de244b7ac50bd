/*
 * Extent property for regions. A percentage refers to the parent's width for start and end
 * regions, and to the parent's height for before and after regions.
 */
using ibex4.constants;
using ibex4.logical;
using ibex4.regions;
using ibex4.renderer;

namespace ibex4.properties.bases
{
    internal abstract class HandCodedExtentProperty : LengthPercentageInherit
    {
        public HandCodedExtentProperty(RenderingContext rc) : base(rc)
        {
        }


        /// <summary>
        /// Any other container, or a region type not listed in the switch, gets a default Len whose
        /// only set field is MPS units.
        /// </summary>
        public override Len getPercentageOf(ObjectWithAttributes container)
        {
            Len dummy;
            dummy = new Len();

            // This is the fallback result when nothing below replaces it.
            dummy.units = eUnits.MPS;

            FORegion r = container as FORegion;
            if (r != null)
            {
                eRegionType type = r.getType();
                switch (type)
                {
                    case eRegionType.start:
                    case eRegionType.end:
                        dummy = getPercentageOfWidthOfParent(container);
                        break;
                    case eRegionType.before:
                    case eRegionType.after:
                        dummy = getPercentageOfHeightOfParent(container);
                        break;
                }
            }

            return dummy;
        }
    }
}
