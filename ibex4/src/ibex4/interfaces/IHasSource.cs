/*
 * Lets an object expose the ObjectWithAttributes it gives as its source.
 */
using ibex4.logical;
using ibex4.xml;

namespace ibex4.interfaces
{
 internal interface IHasSource
 {
  ObjectWithAttributes getSource();
 }
}
