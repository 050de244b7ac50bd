namespace torbera.fonts.truetype.tables
{
    /** PostScript Information.

    The table (labelled "post" in the Tagged Table Directory)
    contains information needed to use a TrueType font on a
    PostScript printer.

    TABLE VERSION is the version of the PostScript "post" specification
    adhered to by the table(s) named "post" and should not be confused
    with the "version" entry on the TrueType Font Header (which must be
    $00010000) or the "version" entry in the Naming Table.

    Version numbers are the ordinary kind:

        - Version 1.0 as a ULONG would be 0x00010000.
        - Version 2.5 as a ULONG would be 0x00025000.
    */

    internal class PostTable
    {
        /// <summary>
        /// This is the italic angle in degrees from the vertical; it is 0 for upright fonts.
        /// </summary>
        public double italicAngle;
        public long fixedPitch;
        public short underlinePosition;
        public short underlineThickness;

        public bool isFixedPitch()
        {
            // Any non-zero value means the font is monospaced, not just 1.
            return fixedPitch != 0;
        }
    }
}
