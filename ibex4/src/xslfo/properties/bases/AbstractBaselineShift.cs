/*
 * Parses a baseline-shift value, with percentages referring to height. It records which keyword
 * was used in _shift, which getShift reports, and hands the matching length to the
 * length-percentage base.
 */
using System;
using xslfo;
using xslfo.logical;
using xslfo.constants;
using xslfo.renderer;
using xslfo.utils;
using xslfo.properties.generated;

namespace xslfo.properties.bases
{
	/// <summary>
	/// Summary description for AbstractBaselineShift.
	/// </summary>
  internal abstract class AbstractBaselineShift : LengthPercentageInherit
  {
    private eBaselineShift _shift;
    
    public AbstractBaselineShift(RenderingContext rc) : base (rc, ePercentRefersTo.height)
    {

    }

    public override void setSpecified(RenderingContext rc, String s)
    {
	if ("baseline".Equals(s)) {
		_shift = eBaselineShift.baseline;
		base.setSpecified(rc, "0pt");
		return;
	}

	if ("sub".Equals(s)) {
		_shift = eBaselineShift.subscript;
		// With a null rc, "sub" and "super" set _shift but pass nothing to the base, because the
		// user-agent length cannot be read.
		if (rc != null) {
			base.setSpecified (rc,rc.getUserAgent().BaselineShiftSub);
			return;
		}
	}
	else if ("super".Equals(s)) {
		_shift = eBaselineShift.superscript;
		if (rc!=null) {
			base.setSpecified (rc,rc.getUserAgent().BaselineShiftSuper);
			return;
		}
	}
	else {
		base.setSpecified (rc, s);
	}
    }
	
    public eBaselineShift getShift()
    {
	    return _shift;
    }
  }
}
