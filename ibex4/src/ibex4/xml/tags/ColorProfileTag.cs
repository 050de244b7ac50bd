/*
 * Handles a color-profile element at its start tag, accepting only a color-profile-name of rgb or
 * cmyk and otherwise logging a warning and ignoring the element. An accepted element becomes an
 * FOColorProfile, filled from the element's attributes and registered with the rendering context
 * under that name.
 */
namespace ibex4.xml.tags
{
	using System;
	
	using logging;
	using properties;
	using xml;

	using formattingobjects;
	using ibex4.renderer;
	using ibex4.collections;
	using ibex4.constants;
	using ibex4.destinations.pdf.primitives;
	using ibex4.destinations.pdf;
    using ibex4.utils.helpers;

    internal class ColorProfileTag : ibex4.xml.tags.Tag
	{
		public override void start (RenderingContext rc, XMLContext context, GenericMap attrs)
		{
			String color_space_name = attrs.getString ("color-profile-name");
			if (color_space_name == null || color_space_name.Length == 0) {
				ibex4.logging.Logger.getLogger ().warning ("found a color-profile with no color-profile-name attribute");
				return;
			} else if (!"rgb".Equals (color_space_name) && !"cmyk".Equals (color_space_name)) {
				ibex4.logging.Logger.getLogger ().warning ("the only color-profile-name values supported are 'rgb' and 'cmyk'");
				return;
			}
			
			FOColorProfile fo_iccprofile = new FOColorProfile (rc);
			fo_iccprofile.createProperties (context, attrs);

            rc.addColorProfile(color_space_name, fo_iccprofile);

            // A cmyk profile also switches the document to the CMYK color space.
            if ("cmyk".Equals(color_space_name))
            {
                context.document.setColorSpaceCMYK();
            }

		}
		/// <summary>
		/// Nothing happens at the end tag.
		/// </summary>
		public override void end (RenderingContext rc, XMLContext context)
		{
			
		}
	}//class
}
