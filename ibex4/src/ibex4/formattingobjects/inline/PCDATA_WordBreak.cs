/*
 * Word break that writes itself out only when needed. The decision is cached in _needsToBeWritten:
 * it becomes true if any of three looked-up properties is underline, overline or line-through, and
 * otherwise stays false unless the font is a symbol font. Its width is the base space width
 * multiplied by space_count, so one node can stand for several collapsed spaces.
 */
using System;
using ibex4.renderer;
using ibex4.destinations.pdf.writers;
using ibex4.constants;
using ibex4.interfaces;

namespace ibex4.formattingobjects.inline 
{
	/// <summary>
	/// Summary description for PCDATA_WordBreak.
	/// </summary>
	class PCDATA_WordBreak : PCDATA_WordBreakBase, IExtractable
	{
		/// <summary>
		/// Starts unevaluated; once true it stays true, and a false result still allows the symbol
		/// font check on later calls.
		/// </summary>
		TriState _needsToBeWritten = TriState.not_yet_evaluated;
		/// <summary>
		/// Multiplier applied in recalculateWidth; 1 keeps the width of a single space.
		/// </summary>
		public int space_count = 1;


		public PCDATA_WordBreak(RenderingContext rc, float _fs, ibex4.logical.LogicalPage page)
			: base(rc, _fs, page)
		{
		}

		public PCDATA_WordBreak(RenderingContext rc)
			: base(rc)
		{
		}

		public override bool getShouldCreateTextObject(RenderingContext rc)
		{
			if(TriState.not_yet_evaluated == _needsToBeWritten)
			{
				string td = get((short)118).getString(this);
				if("underline".Equals(td))
				{
					_needsToBeWritten = TriState.tru;
				}
				else
				{
					td = get((short)119).getString(this);
					if("overline".Equals(td))
					{
						_needsToBeWritten = TriState.tru;
					}
					else
					{
						td = get((short)120).getString(this);
						if("line-through".Equals(td))
						{
							_needsToBeWritten = TriState.tru;
						}
						else
						{
							_needsToBeWritten = TriState.flse;
						}
					}
				}
			}
			if(_needsToBeWritten != TriState.tru)
			{
				// symbol fonts are from the free cmex fonts pack do not render using the same 
				// widths as the base fonts so we need to render them

				short fh = getFontHandle();
				// With a null context the font check is skipped and the cached decoration result
				// stands.
				if(null != rc)
				{
					ibex4.interfaces.ILogicalFont lf = rc.getFont(fh);
					if((null != lf) && (lf.getIsSymbol()))
					{
						_needsToBeWritten = TriState.tru;
					}
				}
			}
			return (_needsToBeWritten == TriState.tru);
		}

		/// <summary>
		/// Example: a base width of 250 with space_count 3 gives 750.
		/// </summary>
		public override int recalculateWidth()
		{
			base.recalculateWidth();
			allocation_inline_progression_dimension *= space_count;
			return allocation_inline_progression_dimension;
		}

		// overridden from PCDATA
		public override bool getNaturalLanguageBreaksKeepWithNext()
		{
			return false;
		}

		// overridden from PCDATA
		public override bool getNaturalLanguageBreaksKeepWithPrev()
		{
			return false;
		}

	}
}
