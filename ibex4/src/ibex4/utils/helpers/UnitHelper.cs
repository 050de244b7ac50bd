namespace ibex4.utils.helpers
{
	/// <summary>
	/// Helper methods for values written with units, such as "12pt".
	/// </summary>
	internal class UnitHelper
	{
		/// <summary>
		/// prevent this class from being instantiated
		/// </summary>
		private UnitHelper()
		{
		}

		/// <summary>
		/// Drops a unit or percent sign from the end, e.g. "12pt" gives "12", "1.5em" gives "1.5"
		/// and "50%" gives "50"; a value without a unit is returned as it is.
		/// </summary>
		public static string removeUnits(string value)
		{
			int end = value.Length;
			while (end > 0 && (char.IsLetter(value[end - 1]) || value[end - 1] == '%'))
			{
				end--;
			}
			return value.Substring(0, end);
		}
	}
}
