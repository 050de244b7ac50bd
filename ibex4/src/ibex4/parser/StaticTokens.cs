/*
 * Shared, one-per-kind token instances for the shift-reduce parser; its lexer returns EOF_TOKEN
 * and the bracket tokens directly, and statics maps their source spellings to the same objects.
 */
using ibex4.collections;

namespace ibex4.parser
{
	internal class StaticTokens 
	{
		/// <summary>
		/// Keyed by text image; "%" and "mod" both map to MOD, and "/" and "div" both map to
		/// DIVIDE.
		/// </summary>
		public static GenericMap statics = new GenericMap();
		/// <summary>
		/// Its end_of_input group is what lets the parse loop set done and finish reducing.
		/// </summary>
		public static SRToken EOF_TOKEN              = new SRToken(eTokenType.EOF, "eof", TokenGroup.end_of_input);
		public static SRToken OPEN_BRACKET           = new SRToken(eTokenType.OPEN_BRACKET, "(", TokenGroup.confix_open);
		public static SRToken CLOSE_BRACKET          = new SRToken(eTokenType.CLOSE_BRACKET, ")", TokenGroup.confix_close);
		public static SRToken COMMA                  = new SRToken(eTokenType.COMMA, ",", TokenGroup.comma);
		public static SRToken TIMES                  = new OperatorTimes();
		public static SRToken DIVIDE                 = new OperatorDivide();
		public static SRToken MOD                    = new SRToken(eTokenType.MOD, "mod", TokenGroup.infix);
		public static SRToken UNARY_PLUS             = new OperatorUnaryPlus();
		public static SRToken INFIX_PLUS             = new OperatorBinaryPlus();
		public static SRToken UNARY_MINUS            = new OperatorUnaryMinus();
		public static SRToken INFIX_MINUS            = new OperatorBinaryMinus();
		
		/// <summary>
		/// Runs before any member is first used, so statics is filled before any lookup.
		/// </summary>
		static StaticTokens()
		{
			statics["%"] = MOD;
			statics["*"] = TIMES;
			statics["("] = OPEN_BRACKET;
			statics[")"] = CLOSE_BRACKET;
			statics["/"] = DIVIDE;
			statics["div"] = DIVIDE;
			statics["mod"] = MOD;
			statics[","] = COMMA;
		}
	}
}
