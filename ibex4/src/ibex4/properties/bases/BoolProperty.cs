/*
 * Abstract string-based property whose constructor sets its property type to boolean for every
 * subclass.
 */
using ibex4.constants;
using ibex4.renderer;
using ibex4.properties;
using ibex4.properties.bases;

namespace ibex4.properties.bases{
internal abstract class BoolProperty : StringProperty{
	public BoolProperty(RenderingContext rc):base(rc){_type=ePropertyType.aboolean;}
	}
}
