/*
 * An attribute-holding object for a color-profile element; ColorProfileTag fills it from the
 * element's attributes and registers it with the rendering context.
 */
namespace ibex4.formattingobjects
{
	using ibex4.logical;
	using logging;
	using ibex4.interfaces;
	using properties;
	using xml;
	using collections;
	using constants;
	using renderer;
    using ibex4.utils.helpers;

    internal class FOColorProfile : ibex4.logical.ObjectWithAttributes{

		public FOColorProfile (RenderingContext rc) :
			base(rc)
		{
		}


	}

}
