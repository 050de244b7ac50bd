namespace ibex4.constants {
    /// <summary>
    /// http://www.w3.org/TR/2006/REC-xsl11-20061205/#d0e30400
    /// </summary>
    enum eRegionType { start, end, before, after, body, footnote, footnote_separator, extension_start, extension_end }
}
