namespace ibex4.parser2
{
	/// <summary>
	/// What to do when an operator meets the one on top of the operator stack. Rows are the
	/// classification on top of the stack, columns the incoming one. A pair never set gives
	/// eDecision.undefined.
	/// </summary>
	class DecisionTable
	{
		private const int SIZE = (int)eOperatrClassifictn.highest + 1;
		private eDecision[,] _table = new eDecision[SIZE, SIZE];

		public void set(eOperatrClassifictn top, eOperatrClassifictn incoming, eDecision d)
		{
			_table[(int)top, (int)incoming] = d;
		}

		public eDecision get(eOperatrClassifictn top, eOperatrClassifictn incoming)
		{
			return _table[(int)top, (int)incoming];
		}
	}
}
