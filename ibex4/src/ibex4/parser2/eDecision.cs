namespace ibex4.parser2 {
    /// <summary>
    /// This is the return result from the dynamic decision matrix, 
    /// which is used to analyse the text elements which can be inside an 
    /// XPath attribute, e.g. @attr = '234 - 4 mod 23' 
    /// You are most likely to encounter this directly in ibex.properties.LengthConditional
    /// </summary>
    enum eDecision { undefined = 0, push, operate, oops, oops_associativity, discard }
}
