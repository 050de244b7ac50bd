/*
 * Contract for an object that holds one FOFloatBase float, set and read back, and reports whether
 * it is placed.
 */
using ibex4.utils;

using ibex4.constants;
using ibex4.properties;
using ibex4.exceptions;
using ibex4.logical;
using ibex4.xml;
using ibex4.intermediateformat;

namespace ibex4.formattingobjects
{
 internal interface IFloatAnchor
 {
  void setFloat(FOFloatBase flot);
  FOFloatBase getFloat();
  bool getIsPlaced();
 }
}
