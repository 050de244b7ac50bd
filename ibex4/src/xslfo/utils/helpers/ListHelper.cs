using xslfo.collections;

namespace xslfo.utils.helpers
{
	/// <summary> Helper class for Lists.
	/// </summary>
	
	class ListHelper
	{
		/// <summary>
		/// Private constructor: the class only holds static helpers.
		/// </summary>
		private ListHelper()
		{
		}

		/// <summary>
		/// Puts all entries of source collection into addee collection
		/// </summary>
		/// <param name="addee"></param>
		/// <param name="source"></param>
		public static void addAll(GenericList addee, GenericList source) 
		{
			// Entries are appended in source order, and duplicates already in addee are kept.
			System.Collections.IEnumerator it = source.GetEnumerator(); 
			while (it.MoveNext()) {
				addee.Add(it.Current);
			}
		}

		/// <summary>
		/// Puts all entries of source collection into addee collection
		/// </summary>
		/// <param name="addee"></param>
		/// <param name="source"></param>
		public static void addAll(GenericMap addee, GenericMap source)
		{
			// Assigning by key overwrites any existing value, so on a shared key the source entry
			// wins.
			foreach (System.Collections.DictionaryEntry entry in source) {
				addee[entry.Key] = entry.Value;
			}
		}
	}
}
