/*
 * The token kinds an expression is split into: numbers, strings, brackets, commas, arithmetic
 * operators and named functions, with minus split into unary and infix forms.
 */
namespace ibex4.parser2 {
    enum eTokenType {
        //literal, integer
        NUMBER
        ,UNKNOWN
        ,FN_MIN
        ,FN_ROUND
        ,FN_LABEL_END
        ,FN_BODY_START
        ,FN_LARGER
        ,QUOTED_STRING
        ,STRING
        ,EOF
        ,OPEN_BRACKET
        ,CLOSE_BRACKET
        ,COMMA
        ,TIMES
        ,DIVIDE
        ,UNARY_MINUS
        ,INFIX_MINUS
        ,MOD
        ,PLUS
        ,FN_FOLIO_EVEN
        ,FN_FOLIO_ODD
        ,FN_FROM_PARENT
        ,FN_AVAILABLE
        ,FN
    }
}
