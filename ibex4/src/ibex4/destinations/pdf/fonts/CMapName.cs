using ibex4.renderer;


namespace ibex4.destinations.pdf.fonts
{
  /// <summary>
  /// for files like pdf, exact character mappings
  /// need to be specified so that pdf output can be matched to
  /// exact character codes.
  /// ordering tries to be set as unicodes
  /// </summary>
  class CMapName
  {
	/// <summary>
	/// The registry is static and public, so any change to it affects every name built by this
	/// class.
	/// </summary>
	public static string _registry = "Adobe";
	public int _supplement;

	private string _ordering_ucs = "UCS";
	private string _ordering_identity = "Identity";

	public CMapName()
	{
	}
	
	/// <summary>
	/// returns full name of cmap
	/// </summary>
	public string getFullName()
	{
	  string base_name = "";
	  // The name always uses the UCS ordering whatever getOrdering returns; for example, a
	  // supplement of 0 gives "Adobe-UCS-0".
	  base_name = base_name + _registry + "-" + _ordering_ucs + "-" + _supplement;
	  return base_name;
	}
	
	/// <summary>
	/// returns the ordering to use, depending on whether truetype fonts are embedded
	/// </summary>
	/// <returns></returns>
	public string getOrdering(RenderingContext rc)
	{
	  // Embedded TrueType fonts use the UCS ordering, and all other fonts fall back to Identity.
	  if (rc.Settings.EmbedTrueTypeFonts)
		return _ordering_ucs;

		
	  // this way we use winansi to encode
	  // strings at output time
	  // because no cmap is going to be emmbedded
	  // that maps bytes to unicode as we are assuming
	  // winansi character encoding (the default in the
	  // windows characer set)
	  return _ordering_identity;
	}
  }
}
