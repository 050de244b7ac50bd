/*
 * Represents a table caption as a composite block that adds nothing to base-class layout except
 * its error-message name. The table-and-caption block holds it as a child and positions it.
 */
using xslfo.collections;
using xslfo.constants;
using xslfo.destinations.pdf.writers;
using xslfo.exceptions;
using xslfo.formattingobjects;
using xslfo.formattingobjects.lists;
using xslfo.fonts;
using xslfo.fonts.charsets;
using xslfo.fonts.encodings;
using xslfo.fonts.metrics;
using xslfo.fonts.truetype;
using xslfo.fonts.truetype.tables;
using xslfo.instructions;
using xslfo.interfaces;
using xslfo.layout;
using xslfo.logging;
using xslfo.logical;
using xslfo.properties.enums;
using xslfo.properties.generated;
using xslfo.properties.support;
using xslfo.properties.types;
using xslfo.renderer;
using xslfo.utils;
using xslfo.xml;
using xslfo.xml.tags;

namespace xslfo.formattingobjects
{
	internal class FOTableCaption:FOCompositeBlock
	{
        public FOTableCaption(RenderingContext rc)
            : base(rc)
        {
		}

		/// <summary>
		/// This name identifies this block kind in error messages.
		/// </summary>
		public override string getBlockDescriptionForErrorMessages()
		{
			return "table-caption";
		}
	}
}
