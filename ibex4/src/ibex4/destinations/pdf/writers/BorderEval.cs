namespace ibex4.destinations.pdf.writers
{
	using ibex4.collections;
	using ibex4.formattingobjects.tables;
	using ibex4.logical;
	using ibex4.utils;

	class BorderEval
	{
		private BorderEval()
		{
		}

		/// <summary>
		/// Returns true for null, for a table with collapsed borders, and for other non-cell
		/// objects. Cells and tables with separate borders return false.
		/// </summary>
		public static bool getIsBackgroundOnly(AreaStack stack, ObjectWithAttributes candidate)
		{
			//currently known to be collapsed, 
			if (candidate == null)
				return true;
			if (candidate is FOTableCell)
				return false;
			
			//FOTable Body is no longer allowed to be writable from a stack, because we cannot
			//at this stage know if we're within one or to.
			if (candidate is FOTable)
			{
				FOTable tbl = (FOTable) candidate;
				if (!tbl.getBordersAreCollapsed())
					return false;
			}
			
			return true;
		}
	}
}
