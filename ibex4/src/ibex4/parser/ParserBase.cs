using System;
using ibex4.logical;
using ibex4.properties;

namespace ibex4.parser
{
	/// <summary>
	/// Evaluates a property expression against a container and stores the result in the property.
	/// </summary>
	internal abstract class ParserBase
	{
		public abstract void parse(ObjectWithAttributes container, Property property, String expr);
	}
}
