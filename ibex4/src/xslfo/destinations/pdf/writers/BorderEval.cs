using System;
using xslfo.constants;
using xslfo.formattingobjects;
using xslfo.logical;

namespace xslfo.destinations.pdf.writers
{
	/// <summary>
	/// Summary description for BorderEval.
	/// </summary>
	internal class BorderEval
	{
		private const short PR_BORDER_COLLAPSE = 197;

		private BorderEval()
		{
			
		}
		/**
		 * cells always render their borders, tables only when
		 * border-collapse is "separate"; everything else renders
		 * the background only
		 */
		public static bool backgroundOnly(ObjectWithAttributes candidate)
		{
			
			// A null candidate gets background only.
			if(candidate == null)
				return true;

			if(candidate is FOTableCell)
				return false;
			
			if(candidate is FOTable)
			{
				string bordercollapse = candidate.get(PR_BORDER_COLLAPSE).getString(candidate);
				// Any value other than exactly "separate" keeps the table to background only.
				if("separate".Equals(bordercollapse))
					return false;
			}
			return true;
		}
	}
}
