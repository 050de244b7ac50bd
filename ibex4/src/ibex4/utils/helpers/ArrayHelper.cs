namespace ibex4.utils.helpers
{
	/// <summary>
	/// Helper methods for arrays.
	/// </summary>
	internal class ArrayHelper
	{
		/// <summary>
		/// prevent this class from being instantiated
		/// </summary>
		private ArrayHelper()
		{
		}

		/// <summary>
		/// True when one of the items equals the value; a null array contains nothing.
		/// </summary>
		public static bool contains(string[] items, string value)
		{
			return items != null && System.Array.IndexOf(items, value) >= 0;
		}
	}
}
