using System;

using xslfo.utils.helpers;
using xslfo.renderer;
using xslfo.logical;
using xslfo.properties;
using xslfo.utils;
using xslfo.xml.expressions;
using xslfo.constants;
using torbera.exceptions;

namespace xslfo.masters
{
	/**
	 * This class is a representation of the fo:conditional-page-master-reference
	 * element.
	 *
	 * From the specification:
	 *
	 * The fo:conditional-page-master-reference formatting object associates a
	 * page description (layout-master-set), named by a master-reference, with
	 * a (possibly empty) sequence of conditions. If the conditions are empty,
	 * the page description applies "by default" whenever other page
	 * descriptions from the layout-master-set do not apply. At most one page
	 * description is applicable to any page-position/ odd-or-even/blank-or-not-
	 * blank combination; the set of conditions must be established so that this
	 * is always true. To make that easier, the simple-page-master element also
	 * performs the function of the conditional-page-master-reference when its
	 * conditions are empty.
	 *
	 * The page-position trait of a conditional-page-master-reference is
	 * its page-position value, defaulted from inheritance where applicable. If
	 * it is absent, its value is any; a conditional-page-master-reference whose
	 * trait is absent matches with any page-position of a page.
	 */
	internal class ConditionalPageMasterReference : ObjectWithAttributes
	{
		private const short BLANK_OR_NOT_BLANK = 178;
		private const short ODD_OR_EVEN = 189;
		private const short PAGE_POSITION = 191;

		public ConditionalPageMasterReference(RenderingContext rc) : base(rc)
		{
		}
		
		/// <summary>
		/// True only when page-position, odd-or-even and blank-or-not-blank are each unset (null)
		/// or "any", so that this reference applies to every page.
		/// </summary>
		public bool isDefault()
		{
			
			String pagePosition = (String) get(PAGE_POSITION).getString(this);
			if ( pagePosition != null && !pagePosition.Equals("any")) return false;
			String oddOrEven = (String) get(ODD_OR_EVEN).getString(this);
			if ( oddOrEven != null && !oddOrEven.Equals("any")) return false;
			String blankOrNotBlank = (String) get(BLANK_OR_NOT_BLANK).getString(this);
			if ( blankOrNotBlank != null && !blankOrNotBlank.Equals("any")) return false;
			return true;
		}
		
		/// <summary>
		/// Returns false as soon as one condition rules the page out; an unset or "any" condition
		/// places no limit on the page.
		/// </summary>
		public bool matches(StateSummary state, bool acceptRestForAnyPage)
		{
			String pagePosition = (String) get(PAGE_POSITION).getString(this);
			String oddOrEven = (String) get(ODD_OR_EVEN).getString(this);
			String blankOrNotBlank = (String) get(BLANK_OR_NOT_BLANK).getString(this);
			
			if ( pagePosition != null && !pagePosition.Equals("any"))
			{
				if ( pagePosition.Equals("first")
					 && (!state.isFirstPageInPageSequence()))
					return false;
				if ( pagePosition.Equals("last")
					 && (!state.isLastPageInPageSequence()))
					return false;
				 // Without acceptRestForAnyPage, "rest" excludes both the first and the last page.
				 // With it, "rest" matches any page position, which lets a one-page sequence still
				 // find a master.
				 if ( pagePosition.Equals("rest")
					 && (!acceptRestForAnyPage))
				{
					if ( state.isLastPageInPageSequence()
					  || state.isFirstPageInPageSequence())
						return false;
				}
			}
			
			if ( oddOrEven != null && !oddOrEven.Equals("any"))
			{
				if ( oddOrEven.Equals("odd") && (!state.isOddPage()))
					return false;
				if ( oddOrEven.Equals("even") && state.isOddPage())
					return false;
			}
			
			// Any value other than "blank" or "not-blank" excludes nothing and passes this check.
			if ( blankOrNotBlank != null && !blankOrNotBlank.Equals("any"))
			{
				if ( blankOrNotBlank.Equals("blank")
					 && (!state.isBlankPage()))
					return false;
				if ( blankOrNotBlank.Equals("not-blank")
					 && state.isBlankPage())
					return false;
			}
			
			return true;		
		}
	}
}
