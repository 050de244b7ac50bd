/*
 * Integer property that also takes the keyword "force". That keyword sets the inherited _boolean
 * flag, which isForced reads, and skips integer parsing; all other values go to the base.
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

namespace xslfo.properties.bases
{
	internal abstract class Precedence : Property 
	{
		public Precedence(RenderingContext rc) : base(rc)
		{
			_type = ePropertyType.integer;
		}

		public bool isForced()
		{
			return _boolean;
		}

		public override void setSpecified(RenderingContext rc, String s)
		{
			if ("force".Equals(s)) {
				_boolean = true;
				return;
			} else {
				base.setSpecified (rc, s);
				return;
			}
		}
	}
}
