/*
 * Leader length: a Space whose percentages refer to width, with its own starting range.
 */
using ibex4.properties.compound;
using ibex4.renderer;
using ibex4.logical;
using ibex4.constants;

namespace ibex4.properties.bases
{
    internal abstract class HandCodedLeaderLengthProperty : Space
    {
        public HandCodedLeaderLengthProperty(RenderingContext rc) : base(rc, ePercentRefersTo.width)
        {
        
        }

        /// <summary>
        /// The defaults are minimum 0pt, optimum 12pt and maximum 100%.
        /// </summary>
        public override void initialise(RenderingContext rc)
        {
            getMimimum().setSpecified(rc, "0pt");
            getOptimum().setSpecified(rc, "12pt");
            getMaximum().setSpecified(rc, "100%");
        }
    }
}
