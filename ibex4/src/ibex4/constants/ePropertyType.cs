/*
 * Classifies parsed property values by kind: plain integers, strings and numbers, a length per
 * unit, conditional and compound lengths, colours and booleans.
 */
namespace ibex4.constants {
	/// <summary>
	/// Reasons for using LengthPair, compound and conditional lengths:
	/// http://www.w3.org/TR/2006/REC-xsl11-20061205/#compound-lengths
	/// </summary>
	internal enum ePropertyType { 
        /// <summary>
        /// Zero member, so a property whose kind was never assigned reads as unknown.
        /// </summary>
        unknown
        , keep
        , integer
        , uri
        , strng
        , expression
        , number
        , percentage
        , list_of_properties
        , length_in
        , length_pc
        , length_px
        , length_cm
        , length_em 
        , length_pt 
        , length_mps 
        , length_mm 
        , length_conditional 
        , length_percentage_conditional 
        , border_width_length_conditional
        , border_separation_compound
        , color
        , aboolean
    }
}
