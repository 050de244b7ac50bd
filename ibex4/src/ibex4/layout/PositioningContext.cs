/*
 * Mutable holder of indents, border-and-padding sizes, pass number, cumulative dimension and
 * limits used while positioning a block or inline node. Only rc is fixed, by the constructor;
 * every other field stays zero or null until a caller assigns it.
 */
using ibex4.renderer;
using ibex4.logical;
using ibex4.utils;
using ibex4.properties;
using ibex4.formattingobjects;

using ibex4.exceptions;
using ibex4.logging;

namespace ibex4.layout
{
 internal class PositioningContext
 {
  public readonly RenderingContext rc;
  public int startIndentToContentRect;
  public int endIndentToContentRect;
  public BlockOrInlineLevelNode block;
  public int passNumber;
  public int cumulativeBlockProgressionDimension;
  public Property inlinePD;
  public int beforeIndentToContentRect;
  public int afterIndentToContentRect;
  public int marginTop;
  public int startBorderAndPadding;
  public int endBorderAndPadding;
  public int beforeBorderAndPadding;
  public int afterBorderAndPadding;
  public int blockProgressionDimensionLimit;

  public PositioningContext(RenderingContext arc)
  {
   rc = arc;
  }
 }

}
