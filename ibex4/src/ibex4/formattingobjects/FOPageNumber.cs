/*
 * Text objects whose characters are replaced by a formatted number. They start with dynamic
 * content, take their text from the containing page's logical number on each update, and stop
 * being dynamic once resolve is called. IbexVersion reuses the same path to show the version
 * string instead of a number.
 */
using ibex4.constants;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.properties;
using ibex4.renderer;
using ibex4.utils.helpers;
using ibex4.versioning;

namespace ibex4.formattingobjects
{
    abstract class FOBaseForNumbering : PCDATA, AnObjectNeedingNumberFormats
    {

	public FOBaseForNumbering(RenderingContext rc) : base(rc)
	{
	    setHasDynamicContent(true);
	}

	public FOBaseForNumbering(RenderingContext rc, float fontSize, LogicalPage page)
	    : base(rc, fontSize, page)
	{
	    setHasDynamicContent(true);
	}

	/// <returns>
	///                whether or not it's whitespace.
	/// </returns>
	public override bool getIsWhitespace()
	{
	    return (false);
	}
	/// <summary>
	/// The format comes from this object's own format property, then from the containing page
	/// sequence, and defaults to "1".
	/// </summary>
	protected void setTextFromNumber(int number)
	{
	    string format = "1";            // default
	    if (getHasProperty((int)ePropertyNames.FORMAT))
	    {
		var p = get((int)ePropertyNames.FORMAT);
		format = p.getString(this);
	    }
	    else
	    {
		FOPageSequence ps = getContainingPageSequence();
		if (ps != null)
		{
		    var p = ps.get((int)ePropertyNames.FORMAT);
		    format = p.getString(ps);
		}
	    }

	    // The number is formatted by IntHelper according to the chosen format string, which may
	    // produce Roman numerals.
	    string numberstring = IntHelper.formatNumberMaybeRoman(format, number);
	    setTextFromNumber(numberstring);
	}
	/// <summary>
	/// Fixes the text to the given number and clears the dynamic flag.
	/// </summary>
	public void resolve(int logicalPageNumber)
	{
	    setTextFromNumber(logicalPageNumber);
	    setHasDynamicContent(false);
	}
	/// <summary>
	/// Leaves the text unchanged when there is no containing page.
	/// </summary>
	public override void updateDynamicContent(RenderingContext rc)
	{
	    LogicalPage p = getContainingPage();
	    if (p != null)
	    {
		setTextFromNumber(p.getPageNumberLogical());
	    }
	}
	/// <summary>
	/// A null string leaves the current characters in place; otherwise the old characters are
	/// cleared and the new ones are pushed one by one.
	/// </summary>
	protected void setTextFromNumber(string number)
	{
	    if (number == null)
	    {
		return;
	    }
	    clearchars();
	    for (int i = 0; i < StringHelper.length(number); i++)
	    {
		push_back(number[i]);
	    }
	}
    }
    internal class FOPageNumber : FOBaseForNumbering
    {

	internal FOPageNumber(RenderingContext rc) : base(rc)
	{
	    setHasDynamicContent(true);
	}

	public override string getDescriptionForErrorMessages()
	{
	    return "page-number";
	}
    }

    internal class IbexVersion : FOPageNumber
    {
	internal IbexVersion(RenderingContext rc) : base(rc)
	{
	    setHasDynamicContent(true);
	}
	public override string getDescriptionForErrorMessages()
	{
	    return "version";
	}
	/// <summary>
	/// Shows the build-independent version string instead of a page number.
	/// </summary>
	public override void updateDynamicContent(RenderingContext rc)
	{
	    setTextFromNumber(XVersion.GetBuildIndependentVersion());
	}
    }
}
