using System;

namespace torbera.fonts.truetype.tables
{
    /// <summary>
    /// OS/2 - OS/2 and Windows Specific Metrics Table

    ///  Offset Length Type Description
    ///  0 2 USHort  version - 0x0002
    ///  2 2 FWord xAvgCharWidth
    ///  4 2 USHort  usWeightClass
    ///  6 2 USHort  usWidthClass
    ///  8 2 FSType fsType
    /// 10 2 FWord ySubscriptXSize
    /// 12 2 FWord ySubscriptYSize
    /// 14 2 FWord ySubscriptXOffset
    /// 16 2 FWord ySubscriptYOffset
    /// 18 2 FWord ySuperscriptXSize
    /// 20 2 FWord ySuperscriptYSize
    /// 22 2 FWord ySuperscriptXOffset
    /// 24 2 FWord ySuperscriptYOffset
    /// 26 2 FWord yStrikeoutSize
    /// 28 2 FWord yStrikeoutPosition
    /// 30 2 sHort sFamilyClass
    /// 32 10  Bytes  panose
    /// 42 16  Bits Unicode Range
    /// 58 4 CHars vendId
    /// 62 2 Bits fsSelection
    /// 64 2 USHort  usFirstCodePoint
    /// 66 2 USHort  usLastCodePoint
    /// 68 2 Fword Ascender
    /// 70 2 Fword Descender
    /// 72 4 ULong  UlCodePageRange1
    /// 76 4 ULong  UlCodePageRange2

    ///  Variances for OS/2 Version 0
    /// 
    ///	If the table version == 0, then add the following straight after codepage info
    ///	USHort usDefaultChar
    ///	USHort usBreakChar
    ///	USHort usMaxConstext

    /// </summary>
    internal class OS2Table
    {

        /// <summary>
        /// Holds only the few OS/2 values the engine reads. The rest of the layout described above
        /// is not stored here.
        /// </summary>
        public bool embeddable_;
        /// <summary>
        /// The strikeout and sub/superscript values are FWord values in font design units, kept as
        /// read from the table.
        /// </summary>
        public int yStrikeoutSize;
        public int yStrikeoutPosition;
        public int ySuperscriptYOffset;
        public int ySubscriptYOffset;

    }
}
