/*
 * Leader-length space property whose percentages refer to width. initialise sets the components to
 * minimum 0pt, optimum 12pt and maximum 100%, after the Space constructor has already initialised
 * them.
 */
using xslfo;
using torbera.exceptions;
using xslfo.renderer;
using xslfo.properties.generated;
using xslfo.properties.compound;
using xslfo.constants;
using torbera.logging;
using xslfo.collections;

namespace xslfo.properties.bases
{
  internal abstract class HandCodedLeaderLengthProperty : Space
  {
    public HandCodedLeaderLengthProperty(RenderingContext rc) : base(rc, ePercentRefersTo.width)
    {
    }

    public override void initialise(RenderingContext rc)
    {
      getMimimum().setSpecified(rc,"0pt");
      getOptimum().setSpecified(rc,"12pt");
      getMaximum().setSpecified(rc,"100%");
    }
  } 

} // namespace xslfo.properties.bases
