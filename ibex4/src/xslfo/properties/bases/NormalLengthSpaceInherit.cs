/*
 * A Space property base where the keyword normal is stored only as specified text, while other
 * values go through full Space parsing.
 */
using System;
using xslfo.constants;
using xslfo.renderer;

namespace xslfo.properties.bases
{
	internal abstract class NormalLengthSpaceInherit : LengthSpaceInherit
	{
		public NormalLengthSpaceInherit(RenderingContext rc, ePercentRefersTo ep) : base(rc, ep)
		{}
		
		public NormalLengthSpaceInherit(RenderingContext rc) : base(rc, ePercentRefersTo.width)
		{}

		public override void setSpecified(RenderingContext rc, string s) 
		{
			if ("normal".Equals(s)) 
			{
				// Skips Space parsing, since normal is not a length.
				setSpecifiedInBaseOnly(s);
			} 
			else 
			{
				base.setSpecified(rc, s);
			}
			return;
		}
	}
}
