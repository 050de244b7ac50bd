namespace ibex4.utils.helpers
{
	using System;
	using ibex4.formattingobjects;
	using ibex4.formattingobjects.tables;
	using ibex4.logical;

	using ibex4.logging;

	/// <summary>
	/// Workhorse for this tag
	/// </summary>
	internal class TableHelper 
	{
		/// <summary>
		/// prevent this class from being instatiated
		/// </summary>
		private TableHelper()
		{
		}

		/// <summary>
		/// Search for the table that contains this object
		/// </summary>
		/// <param name="source">the FO</param>
		/// <returns>the containing table (or null if not)</returns>
		public static FOTable getContainingTable(ObjectWithAttributes source)
		{
			// Null is returned after logging a severe message, so every caller has to handle a
			// missing table.
			FOTable table = source.getContainingTable();
			if (table == null)
			{
				Logger.getLogger().severe("Cannot find containing table for an Object of type "+source.GetType().Name);
			}
			return table;
		}
	}
}
