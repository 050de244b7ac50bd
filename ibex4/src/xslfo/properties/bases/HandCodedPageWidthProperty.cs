/*
 * Page width that replaces "auto" with the user agent's PageWidth string before normal length
 * parsing. With a null rc, "auto" reaches the base unchanged.
 */
using System;
using xslfo;
using xslfo.exceptions;
using xslfo.properties.generated;
using xslfo.logical;
using xslfo.formattingobjects;
using xslfo.constants;
using xslfo.utils;
using xslfo.renderer;
using torbera.exceptions;
using xslfo.areas;

namespace xslfo.properties.bases
{
	internal abstract class HandCodedPageWidthProperty : Length 
	{
		public HandCodedPageWidthProperty (RenderingContext rc) : base(rc)
		{
		}
		
		override public void setSpecified (RenderingContext rc, String s)
		{
			if ("auto".Equals(s) && rc != null) {
				s = rc.getUserAgent().PageWidth;
			}
			base.setSpecified(rc, s);
		}
	}
}
