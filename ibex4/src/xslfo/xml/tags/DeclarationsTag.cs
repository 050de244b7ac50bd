/*
 * Handles the declarations element by overriding the Tag callbacks with empty bodies. Its
 * attributes are neither read nor stored, and nothing is added to or changed on the XMLContext
 * when the element opens or closes. Any content nested inside is left entirely to whatever other
 * tag handlers the parser dispatches for those child elements.
 */
using fonts = xslfo.fonts;
using formattingobjects = xslfo.formattingobjects;
using logical = xslfo.logical;
using sharedutil = xslfo.sharedutil;
using collections = xslfo.collections;
using constants = xslfo.constants;
using sax = xslfo.sax;
using userstructure = xslfo.userstructure;
using intermediate = xslfo.intermediate;
using pdf = xslfo.destinations.pdf;
using destinations = xslfo.destinations;
using properties = xslfo.properties;
using xml = xslfo.xml;
using tags = xslfo.xml.tags;
using color = xslfo.color;
using formattingproperties = xslfo.formattingproperties;
using renderer = xslfo.renderer;
using formatter = xslfo.formatter;
using utils = xslfo.utils;
using cmds = xslfo.destinations.pdf.cmds;
using graphics = xslfo.destinations.pdf.graphics;
using leaderwriters = xslfo.destinations.pdf.leaderwriters;

namespace xslfo.xml.tags
{
	/// <summary>
	/// Summary description for DeclarationsTag.
	/// </summary>
	internal class DeclarationsTag : xslfo.xml.tags.Tag
	{
		public override void start(xslfo.utils.XMLContext context, xslfo.collections.GenericMap attrs)
		{
		}

		public override void end(xslfo.utils.XMLContext context)
		{
		}

		/// <summary>
		/// constructor
		/// </summary>
		public DeclarationsTag():base ()
		{
		}
	}
}
