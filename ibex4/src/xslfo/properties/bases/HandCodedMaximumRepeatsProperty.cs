/*
 * Integer property that turns the keyword "no-limit" into the count 200000 and passes every other
 * value straight to the integer base.
 */
using System;
using xslfo;
using xslfo.constants;
using xslfo.renderer;
using torbera.logging;
using xslfo.color;

namespace xslfo.properties.bases
{
	internal abstract class HandCodedMaximumRepeatsProperty : IntegerInherit
	{
		public bool force_;

		public HandCodedMaximumRepeatsProperty (RenderingContext rc) : base (rc)
		{
		}

		public bool isForced()
		{
			return force_;
		}

		public override void setSpecified (RenderingContext rc, String s)
		{
			if ("no-limit".Equals(s)) {
				base.setSpecified(rc, "200000");
				return;
			}
			else {
				base.setSpecified (rc,s);
				return;
			}
		}
	}
}
