/*
 * Maps alignment keywords to eHorizontal values through one shared static table, which the static
 * constructor fills once. stranslate looks only in that table. translate also resolves inside and
 * outside from the parity of the enclosing page's logical number. For a null string both methods
 * return none; for any other unknown string they log a warning and then return none.
 */
using System;
using ibex4.constants;
using ibex4.logging;
using ibex4.collections;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4
{
	class HorizontalAlignment {

	/// <summary>
	/// Several keywords share a value: center and middle, justify and justified, start with left,
	/// and end with right.
	/// </summary>
	private static ibex4.collections.GenericMap translations_;
	
	static HorizontalAlignment()
	{
		translations_ = new ibex4.collections.GenericMap();
		translations_.Add("none", eHorizontal.none);
		translations_.Add("left", eHorizontal.left);
		translations_.Add("right", eHorizontal.right);
		translations_.Add("center", eHorizontal.center);
		translations_.Add("middle", eHorizontal.center);
		translations_.Add("justify", eHorizontal.justified);
		translations_.Add("justified", eHorizontal.justified);
		translations_.Add("start", eHorizontal.left);
		translations_.Add("end", eHorizontal.right);
	}

	public static eHorizontal stranslate(String s)
	{
		if (s == null)
		{
			return eHorizontal.none;
		}

		Object o = translations_[s];
		if (o != null)
		{
			return (eHorizontal) o;
		}

		Logger.getLogger().warning("The string '" + s + "' is not a valid horizontal alignment");
		return eHorizontal.none;
	}

	public static eHorizontal translate(RenderingContext rc, ObjectWithAttributes container, String s)
	{
		if (s == null)
		{
			return eHorizontal.none;
		}

		Object o = translations_[s];
		if (o != null)
		{
			return (eHorizontal) o;
		}

		// If no LogicalPage ancestor is found this stays false, so such content is treated as if
		// it were on an odd page.
		bool evenPage = false;
		if ("inside".Equals(s) || "outside".Equals(s))
		{
			for (ObjectWithAttributes temp = container; temp != null; temp = temp.getParent())
			{
				if (temp is LogicalPage)
				{
					int currentPageNumber = ((LogicalPage) temp).getPageNumberLogical();
					if (currentPageNumber % 2 == 0)
					{
						evenPage = true;
						break;
					}
					else
					{
						evenPage = false;
						break;
					}
				}
			}
		}
		
		// Example: on logical page 4, inside gives right and outside gives left; on page 3 they
		// give left and right.
		if ("inside".Equals(s))
		{
			if (evenPage)
			{
				return eHorizontal.right;
			}
			else
			{
				return eHorizontal.left;
			}
		}

		if ("outside".Equals(s))
		{
			if (evenPage)
			{
				return eHorizontal.left;
			}
			else
			{
				return eHorizontal.right;
			}
		}

		Logger.getLogger().warning("The string '" + s + "' is not a valid horizontal alignment");
		return eHorizontal.none;
	}

} // End class 

} // End namespace 
