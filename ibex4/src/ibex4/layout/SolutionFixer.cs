using ibex4.formatters;

namespace ibex4.layout 
{
	//
	// This is a bit silly, as the result of each fixers action will have already been merged into the solution.
	// Only to be called internally by the Arranger.
	//
	internal class SolutionFixer 
	{
		/// <summary>
		/// A null best solution is ignored. Otherwise consolidate is called with a null first
		/// argument.
		/// </summary>
		public void fix(Solution best, FormattingResult result_of_layout) 
		{
			if (best == null) return;
			best.consolidate(null, result_of_layout);
		}
	}
}
