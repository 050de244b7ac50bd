/*
 * Integer codes for the record kinds of the intermediate format, plus NULL_INDEX for an absent
 * index.
 */
namespace ibex4.intermediateformat
{
	abstract internal class IFConstants
	{
		public const int START_OF_ELEMENT_MARKER = 1;
		public const int END_OF_ELEMENT_MARKER = 2;
		public const int CHARACTERS_MARKER = 3;
		public const int ATTRIBUTE_MARKER = 4;
		public const int UNCOMPRESSED_ELEMENT_MARKER = 5;
		public const int UNCOMPRESSED_ATTRIBUTE_MARKER = 6;
		public const int END_OF_ATTRIBUTES_MARKER = 7;
		public const int CDATA_MARKER = 8;
		public const int END_OF_FILE_MARKER = 41;
		/// <summary>
		/// This value is negative, so it never equals any marker code above.
		/// </summary>
		public const int NULL_INDEX = -1;
	}
}
