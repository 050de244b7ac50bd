/*
 * Enumerates the Unicode bidirectional character classes, from strong L and R through to neutral
 * ON.
 */
using System.Linq;

namespace ibex4.constants {
	/// <summary>
	/// Table 4.1 from http://www.unicode.org/reports/tr9/
	/// </summary>
	enum BidiType { 
        /// <summary>
        /// First member, so it is zero and the default of any unset BidiType.
        /// </summary>
        UNKNOWN
        , L
        , LRE
        , LRO
        , R
        , AL
        , RLE
        , RLO
        , PDF
        , EN
        , ES
        , ET
        , AN
        , CS
        , NSM
        , BN
        , B
        , S
        , WS
        , ON 
    }
}
