/*
 * Length-percentage base that first looks up the string in the subclass's keyword map. A hit
 * passes the mapped text, such as "50%" for "center", to the base parser; a miss passes the
 * original string.
 */
using System;
using xslfo;
using torbera.exceptions;
using xslfo.renderer;
using xslfo.properties.generated;
using xslfo.constants;
using torbera.logging;
using xslfo.collections;

namespace xslfo.properties.bases
{
	internal abstract class TranslatedLengthPercentage : LengthPercentage
	{
		protected abstract GenericMap getMap();

		public TranslatedLengthPercentage(RenderingContext rc) : base(rc)
		{
		}

		override public void setSpecified (RenderingContext rc, String s)
		{
			GenericMap map = getMap();
			String ptsOrEmsOrPc = map.getString(s);
			if (ptsOrEmsOrPc!=null) {
				base.setSpecified (rc, ptsOrEmsOrPc);
			}
			else {
				base.setSpecified (rc, s);
			}
		}
	}
}
