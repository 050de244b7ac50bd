/*
 * Inline container that takes whitespace, linefeed and collapse rules from its containing block
 * when that block is an ITextDestination, and uses fixed defaults otherwise. Each instance gets an
 * id from a static counter starting at 101. Width calculation and bidi type collection are left
 * empty here, and the node accepts character data, inline children and block children.
 */
using System;
using ibex4.collections;
using ibex4.renderer;
using ibex4.destinations.pdf.writers;
using ibex4.constants;
using ibex4.interfaces;
using ibex4.utils;

namespace ibex4.formattingobjects.inline 
{
	/// <summary>
	/// Summary description for FOInline.
	/// </summary>
	class FOInline : InlineLevelNode, System.ICloneable, ITreatAsWrapper, ITextGoesInParentBlock
	{
		private bool _first_child_assigned;
		private long _id;

		/// <summary>
		/// Shared by every FOInline, including subclasses, so ids run in creation order across the
		/// whole program.
		/// </summary>
		private static long __idseed = 101;

		public FOInline(RenderingContext rc)
			: base(rc)
		{
			// Once the counter passes Int32.MaxValue it restarts at 0, so ids stay within int
			// range but can repeat.
			if(__idseed > Int32.MaxValue) __idseed = 0L;
			this._id = __idseed++;
		}

		public long getInlineId()
		{
			return this._id;
		}

		/// <summary>
		/// Without a containing ITextDestination, the default is ignore_if_surrounding_linefeed.
		/// </summary>
		public eWhitespaceTreatment getWhitespaceTreatment()
		{
			BlockLevelNode n = getContainingBlockLevelNode();
			if((null!=n) && (n is ITextDestination))
				return ((ITextDestination)n).getWhitespaceTreatment();

			// should never happen
			return eWhitespaceTreatment.ignore_if_surrounding_linefeed;
		}

		public eLinefeedTreatment getLinefeedTreatment()
		{
			BlockLevelNode n = getContainingBlockLevelNode();
			if((null != n) && (n is ITextDestination))
				return ((ITextDestination)n).getLinefeedTreatment();

			return eLinefeedTreatment.ignore;
		}

		/// <summary>
		/// No width is computed here; this override leaves the fields as they are.
		/// </summary>
		public override void calculateWidth(RenderingContext rc, InlineLevelNode previousOnLine)
		{
		}

		public eWhitespaceCollapse getWhitespaceCollapse()
		{
			BlockLevelNode n = getContainingBlockLevelNode();
			if((null != n) && (n is ITextDestination))
				return ((ITextDestination) n).getWhitespaceCollapse();
			return eWhitespaceCollapse.collapse;
		}
		
		public override void appendBidiTypes(RenderingContext rc, GenericList types, GenericList chars)
		{
		}


		public override bool getCanContainCharacterData()
		{
			return true;
		}

		public override bool getAllowsText()
		{
			return true;
		}

		public override string getDescriptionForErrorMessages()
		{
			return "inline";
		}

		public override bool getCanContainBlockLevelChildren()
		{
			return true;
		}
		
		public override bool getCanContainInlineLevelChildren()
		{
			return true;
		}

		public override bool getHeightPropertyAppliesToThisElement()
		{
			return true;
		}

		/// <summary>
		/// Flag the caller sets and reads; this class does not change it on its own.
		/// </summary>
		public bool getFirstChildHasBeenAssigned()
		{
			return _first_child_assigned;
		}

		public void setFirstChildHasBeenAssigned(bool value)
		{
			_first_child_assigned = value;
		}
	}
}
