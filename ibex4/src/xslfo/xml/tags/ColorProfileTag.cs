/*
 * Handles the start of a color-profile element: without a color-profile-name, or with a name other
 * than rgb or cmyk, it logs a warning and ignores the element. Otherwise it builds a ColorProfile
 * from the attributes, registers it on the rendering context under that name, and for cmyk
 * switches the document to the CMYK color space.
 */
using xslfo;
using xslfo.collections;
using xslfo.formattingobjects;
using xslfo.renderer;
using xslfo.utils;
using torbera.logging;

namespace xslfo.xml.tags
{
	internal class ColorProfileTag : Tag
	{
		public ColorProfileTag() {
		}

		public override void start(XMLContext context, GenericMap attrs) {
		    //just fetch required attribute out the list

			string colorprofilename = attrs.getString("color-profile-name");
			if (colorprofilename == null || colorprofilename.Length == 0) {
				Logger.getLogger().warning("found an fo:color-profile with no color-profile-name attribute");
				return;
			}
			if (!"rgb".Equals(colorprofilename) && !"cmyk".Equals(colorprofilename)) {
				Logger.getLogger().warning("the only color-profile-name values supported are 'rgb' and 'cmyk'");
				return;
			}
			
			ColorProfile colorprofile = new ColorProfile(context.rc);
			colorprofile.createProperties(context, attrs);
			context.rc.addColorProfile(colorprofilename, colorprofile);
			if ("cmyk".Equals(colorprofilename)) {
				context.document.setColorSpaceCMYK();
			}
		}
		public override void end(XMLContext context) {
		}
	}
}
