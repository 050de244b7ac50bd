/*
 * Adapts a fixed-header table for splitting: headers report as fixed, the always-split path is
 * skipped, and after a split the header or footer is removed when its omit-on-break flag is set.
 */
using System;
using ibex4.collections;
using ibex4.layout;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
	internal abstract class SolutionHelperAdaptor_FOTable_Fixed : SolutionHelperAdaptor_FOTable
	{
		protected FOTableWithFixedHeaders _fixed_table;
		public SolutionHelperAdaptor_FOTable_Fixed(FOTableWithFixedHeaders block) : base (block) { 
			_fixed_table = block;
		}


		public override bool getHeadersAreFixed () {
			return true;
		}

		public override bool getAlwaysUseSplitCode () {
			return false;
		}
		
		/// <summary>
		/// head_table must be a FOTableWithFixedHeaders, and the cast runs before the early return.
		/// </summary>
		protected void postSplitProcessing_setHeadersOnRemainderAndHead (RenderingContext rc, AreaStack stack, FOTable head_table) {
			FOTableWithFixedHeaders fht = (FOTableWithFixedHeaders) (Object) head_table;
		
			FOTableHeader header = _fixed_table.getHeader ();
			FOTableFooter footer = _fixed_table.getFooter ();

			if (header == null && footer == null) {
				return; // No header or footer...
			}
		
			// The header is cleared on this adaptor's own table, the footer on head_table.
			if (header != null && _fixed_table.getOmitHeaderOnBreak()) {
				_fixed_table.setHeader (null);
			}
			if (footer != null && _fixed_table.getOmitFooterOnBreak()) {
				fht.setFooter (null);
			}
		}
	}
}
