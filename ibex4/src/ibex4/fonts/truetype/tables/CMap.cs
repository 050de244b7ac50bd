using System.Text;

namespace ibex4.fonts.truetype.tables
{
  // this file describes the cmap objects stored within a truetype font


  /// <summary>
  /// class describing a concrete instance of the cmap table
  /// </summary>
  internal class CMap
  {
	/// <summary>
	/// offset from the beginning of the file to the header of the cmap table
	/// </summary>
	public int offset;
	
	/// <summary>
	/// the count of the number of encodings stored in this class
	/// </summary>
	public int nTables;
	
	/// <summary>
	/// array describing all the encodings stored in this cmap
	/// </summary>
	public CMapEncoding[] encodings;
	
	public string toString()
	{
	  StringBuilder sb = new StringBuilder();
	  sb.Append("CMap offset=").Append(offset)
		.Append(" nTables=")	.Append(nTables).Append("\n");
	  
	  // The loop uses nTables, not encodings.Length, so nTables must not be larger than the array;
	  // a null array prints only the header.
	  for (int i=0; encodings != null && i<nTables; i++)
	  {
	  sb.Append( encodings[i].toString() );
	  }
	  return sb.ToString();
	}
  }

  /// <summary>
  /// static class describing list of enconding ids 
  /// for all encodings that are not formated for a specfied
  /// platform (ISO, unicode etc), this list has no meaning
  /// </summary>
  internal abstract class EncodingIDS
  {
	/// <summary>
	/// These ids only make sense together with a platform id in the same encoding record.
	/// </summary>
	public const int SYMBOL = 0;
	public const int UNICODE = 1;
	public const int ShiftJIS = 2;
	public const int Big5 = 3;
	public const int PRC = 4;
	public const int Wansung = 5;
	public const int Johab = 6;
	/// <summary>
	/// Value 10 is the full UCS-4 repertoire, usually paired with format 12.
	/// </summary>
	public const int UNICODE_UCS_4 = 10;
  }
  
  /// <summary>
  /// static class describing a list of platform ids for the 
  /// cmap table (valid for format 4 and 12 only)
  /// </summary>
  internal abstract class Platforms
  {
	/// <summary>
	/// These are the platform ids that CMapEncoding.platformID is compared against.
	/// </summary>
	public const int APPLE_UNICODE = 0;
	public const int MAC = 1;
	public const int ISO = 2;
	public const int WINDOWS = 3;
  }

  /// <summary>
  /// this describes a cmap encoding, which is also described as a 
  /// subtable
  /// </summary>
  internal class CMapEncoding
  {
	public int platformID;
	public int encodingID;
	/// <summary>
	/// relativeOffset is counted from the start of the cmap table, and absoluteOffset from the
	/// start of the font file.
	/// </summary>
	public int relativeOffset;
	public int absoluteOffset;

  #region cmap formats
	/// <summary>
	/// format-0 cmap's and post-table 1.0 format integer ids
	/// </summary>
	public const int FORMAT0_APPLE = 0;

	/// <summary>
	/// format-4 cmap tables integer id 
	/// </summary>
	public const int FORMAT4 = 4;

	/// <summary>
	/// format-12 cmap tables integer id 
	/// </summary>
	public const int FORMAT12 = 12;
  #endregion

	public string toString()
	{
	  StringBuilder sb = new StringBuilder();
	  sb.Append("CMapEncoding absoluteOffset=").Append(absoluteOffset)
		.Append(" platform=").Append(platformID)
		.Append(" encodingID=").Append(encodingID)
		.Append("\n");
	  return sb.ToString();
	}
  }
}
