/*
 * Chooses how percentages resolve: for an FOCharacter container it delegates to
 * getPercentageOfFontSizeOfThis, and for any other container to getPercentageOfHeightOfThis.
 */
using xslfo;
using xslfo.logical;
using xslfo.constants;
using xslfo.renderer;
using xslfo.utils;
using xslfo.formattingobjects;

namespace xslfo.properties.bases
{
  internal abstract class AbstractAlignmentAdjustProperty : xslfo.properties.Property
  {
    public AbstractAlignmentAdjustProperty(RenderingContext rc): base(rc)
    {
    }

    override public Len getPercentageOf(ObjectWithAttributes container)
    {
      if (container is FOCharacter)
	return getPercentageOfFontSizeOfThis (container);
      return getPercentageOfHeightOfThis (container);
    }
  }
}
