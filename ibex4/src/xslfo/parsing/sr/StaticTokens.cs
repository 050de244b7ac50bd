/*
 * Shares one instance of each fixed SR token and maps source spellings to them. The static
 * constructor fills statics after the field initialisers have created the tokens, so "/" and "div"
 * give the same divide token, and "%" and "mod" the same mod token.
 */
namespace xslfo.parsing.sr
{
	using GenericMap = xslfo.collections.GenericMap;

	/// <summary>
	/// Provides all the unchangeable 'static' tokens for SR.
	/// </summary>
	internal class StaticTokens
	{
		public static GenericMap statics = new GenericMap();


		public static SRToken EOF_TOKEN = new SRToken(TK.EOF, "eof", TokenGroup.end_of_input);
		public static SRToken OPEN_BRACKET = new SRToken(TK.OPEN_BRACKET, "(", TokenGroup.confix_open);
		public static SRToken CLOSE_BRACKET = new SRToken(TK.CLOSE_BRACKET, ")", TokenGroup.confix_close);

		public static SRToken COMMA = new SRToken(TK.COMMA, ",", TokenGroup.comma);

		public static SRToken TIMES = new OperatorTimes();
		public static SRToken DIVIDE = new OperatorDivide();
		public static SRToken MOD = new SRToken(TK.MOD, "mod", TokenGroup.infix);
		/// <summary>
		/// Plus and minus each have separate unary and infix tokens and no entry in statics, and
		/// neither does EOF_TOKEN.
		/// </summary>
		public static SRToken UNARY_PLUS = new OperatorUnaryPlus();
		public static SRToken INFIX_PLUS = new OperatorBinaryPlus();
		public static SRToken UNARY_MINUS = new OperatorUnaryMinus();
		public static SRToken INFIX_MINUS = new OperatorBinaryMinus();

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
