namespace ibex4.utils.helpers
{
	/// <summary>
	/// Helper methods for qualified XML names such as "fo:block" or "xmlns:fo".
	/// </summary>
	internal class XMLHelper
	{
		/// <summary>
		/// prevent this class from being instantiated
		/// </summary>
		private XMLHelper()
		{
		}

		/// <summary>
		/// The part after the first colon, e.g. "fo:block" gives "block" and "xmlns:fo" gives "fo";
		/// a name without a colon is returned as it is.
		/// </summary>
		public static string removePrefix(string name)
		{
			int colon = name.IndexOf(':');
			return colon < 0 ? name : name.Substring(colon + 1);
		}

		/// <summary>
		/// The part before the first colon, e.g. "fo:block" gives "fo"; a name without a colon has
		/// the empty prefix "".
		/// </summary>
		public static string getPrefix(string name)
		{
			int colon = name.IndexOf(':');
			return colon < 0 ? "" : name.Substring(0, colon);
		}
	}
}
