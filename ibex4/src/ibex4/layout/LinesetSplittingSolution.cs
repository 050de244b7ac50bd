/*
 * A Solution subtype that adds nothing of its own; it passes the ObjectWithAttributes being split
 * straight to the Solution base constructor.
 */
using ibex4.layout;
using ibex4.constants;
using ibex4.properties;
using ibex4.exceptions;
using ibex4.logical;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.renderer;


namespace ibex4.layout
{
 internal class LinesetSplittingSolution : Solution
 {
  public LinesetSplittingSolution(ObjectWithAttributes splitee) : base(splitee) {}
 }
}
