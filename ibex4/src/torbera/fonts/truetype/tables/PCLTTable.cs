using System;

namespace torbera.fonts.truetype.tables
{
    /// <summary>
    /// PCLT - 5.2.2.2 PCL5 Table (Optional Table)

    /// Offset Length Type Description
    ///	  0		4	Fixed  Version number: 0x00010000 for version 1.0.
    ///	  4		4	ULong  Font Number. Set by font manufacturer.
    ///	  8		2	USHort Pitch. Vertical motion index; see below.
    ///	 10		2	USHort XHeight. Height of lowercase x; see below.
    ///	 12		2	USHort Style. Font style; see below.
    ///	 14		2	USHort Type Family. Set by font manufacturer; see below.
    ///	 16		2	UShort CapHeight. Height of uppercase H; see below.
    ///	 18		1	ULong  SymbolSet. Primary PCL symbol set related to translation tables; see below.
    ///	 19		16	Byte   TypeFace. PCL font name; see below.
    ///	 35		8	Byte   CharacterComplement. Enables or disables symbol sets; see below.
    ///	 43		6	Byte   FileName. MS-DOS file name of font source file.
    ///	 49		1	Byte   StrokeWeight. Weight of font stroke relative to height; see below.
    ///	 50		1	Byte   WidthType. Ratio of character width to height; see below.
    ///	(1) 51		1	Byte   SerifStyle. Upper two bits indicate the serif style; see below.
    ///	(2) 51		1	Byte   bit 6-7: Serif Style (defined above)
    ///				       bit 5  : Structure bit (0 = solid, 1 = open)
    ///				       bit 4  : Form Flag bit (not relevant for non-symbol set fonts; 0)
    ///	(3) 51		1	Byte   Bit 6-7 - Serif Style (defined above)
    ///				       Bit 5   - Structure bit (defined above)
    ///				       Bit 0-4 - Axis
    ///	 52		1	Byte   Body proportion.
    ///	 53		1	Byte   Waist line.
    ///	 54		1	ULong  First vertical coordinate of second bitmap segment.
    ///	 58		8	sChar  Fields required for Intellifont scaling. For other scaling technologies, set to zero.
    /// </summary>
    internal class PCLTTable
    {
        
        /// <summary>
        /// Keeps only the x-height, cap height and serif byte from the PCLT table.
        /// </summary>
        public int xHeight;
        public int capHeight;
        public byte serifStyle;

        /// <summary>
        /// bit 6 & 7 are used to create two bit serif style
        /// 
        //		 00		Serif
        //		 01		Sans Serif
        //		 10		Either Serif or Sans Serif
        //		 11		Reserved
        /// </summary>
        public bool hasSerifs()
        {
            // Shifting right by 6 leaves bits 6-7 as a value from 0 to 3. For example, serifStyle
            // 0x80 gives 2.
            int sFamily = serifStyle >> 6;
            // Only the high bit of the pair is tested. So 10 and 11 return true, while 00 and 01
            // return false.
            if ((sFamily & 0x02) != 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
