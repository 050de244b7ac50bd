using ibex4.constants;
using ibex4.renderer;

namespace ibex4.properties.compound
{
    /// <summary>
    /// Summary description for BlockProgressionBase.
    /// </summary>
    abstract class BlockProgressionBase : LengthPercentageRangeAutoInherit
    {
        /// <summary>
        /// Uses the bpd overload so the components are flagged as subcomponents of
        /// block-progression-dimension.
        /// </summary>
        public BlockProgressionBase(RenderingContext rc, ePercentRefersTo percent_refers_to)
            : base(rc, percent_refers_to, true)
        {
            //subcomponent_of_bpd => need to set these flags to avoid
            // circular definition exceptions.

        }
    }
}
