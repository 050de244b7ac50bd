/*
 * Token kinds: numbers, quoted and plain strings, brackets, comma, arithmetic operators with
 * separate unary and infix minus, and function tokens.
 */
namespace ibex4.parser
{
	enum eTokenType
	{
		NUMBER,
		UNKNOWN,
		FN_MAX,
		FN_MIN,
		FN_ROUND,
		FN_ABS,
		FN_LABEL_END,
		FN_BODY_START,
		FN_LARGER,
		FN_INHERITED_PROPERTY_VALUE,
		FN_FROM_TABLE_COLUMN,
		QUOTED_STRING,
		STRING,
		EOF,
		OPEN_BRACKET,
		CLOSE_BRACKET,
		COMMA,
		TIMES,
		DIVIDE,
		UNARY_MINUS,
		INFIX_MINUS,
		MOD,
		PLUS,
		FN_FOLIO_EVEN,
		FN_FOLIO_ODD,
		FN_FROM_PARENT,
		FN_FROM_NEAREST_SPECIFIED_VALUE
	};
}
