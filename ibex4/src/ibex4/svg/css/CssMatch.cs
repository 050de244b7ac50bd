using System.Collections;
using System.Threading;

namespace ibex4.svg.css
{
	/// <summary>
	/// a rule set whose selector matched an element, with the selector that matched.
	/// </summary>
	internal class CssMatch
	{
		static int _matches_made = 0;

		public string selector;
		public CssRuleSet set;

		/// <summary>
		/// Matches are made in the order the rules stand in the style sheets, so this
		/// number keeps that order when two selectors are equally specific.
		/// </summary>
		public readonly int order = Interlocked.Increment(ref _matches_made);
	}

	/// <summary>
	/// orders matches so that the one that must win comes last, as later matches
	/// overwrite the attributes set by earlier ones: by css specificity (ids, then
	/// classes, then element names) and, when that is equal, by order in the sheet.
	/// For example "rect" sorts before ".big", which sorts before "#logo".
	/// </summary>
	internal class CssMatchComparer : IComparer
	{
		public int Compare(object a, object b)
		{
			CssMatch first = (CssMatch)a;
			CssMatch second = (CssMatch)b;
			int result = getSpecificity(first.selector).CompareTo(getSpecificity(second.selector));
			if (result == 0)
			{
				result = first.order.CompareTo(second.order);
			}
			return result;
		}

		/// <summary>
		/// 10000 per id, 100 per class and 1 per element name, so "g rect.big"
		/// gives 102.
		/// </summary>
		static int getSpecificity(string selector)
		{
			int specificity = 0;
			foreach (SelectorPart part in SvgTree.getPartsOfSelector(selector))
			{
				if (part.id != null)
				{
					specificity += 10000;
				}
				if (part.class_name != null)
				{
					specificity += 100;
				}
				if (part.type_name != null)
				{
					specificity += 1;
				}
			}
			return specificity;
		}
	}
}
