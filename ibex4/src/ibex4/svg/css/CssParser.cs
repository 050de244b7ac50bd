using System.Text;

using ibex4.collections;

namespace ibex4.svg.css
{
	/// <summary>
	/// reads the text of a css style sheet, such as the content of an svg style
	/// element, into a CssStyleSheet. Comments are skipped. Each rule set keeps
	/// its selectors, split at commas, and its declarations; a declaration's value
	/// is held whole, as one CssString, without any "!important". An at-rule keeps
	/// its ident and the text before its block or semicolon; a media block holds
	/// the statements inside it and any other block holds declarations.
	/// </summary>
	internal class CssParser
	{
		static readonly FilterTrie _comments = new FilterTrie(new ReadFilter[] { new ReadFilter("/*", "*/") });

		private string _file;
		private string _source;
		private int _position = 0;
		private CssStyleSheet _style_sheet;

		/// <summary>
		/// file names the source in error messages and may be null. A block or
		/// comment left open at the end throws UnexpectedEndOfFile.
		/// </summary>
		public CssParser(string file, string source)
		{
			_file = file;
			_source = removeComments(source);
			_style_sheet = new CssStyleSheet();
			readStatements(_style_sheet.getStatements(), false);
		}

		public CssStyleSheet getStyleSheet()
		{
			return _style_sheet;
		}

		/// <summary>
		/// Each comment becomes one space, so "a/* x */b" reads as "a b". Line
		/// breaks inside a comment are kept so error positions stay right.
		/// </summary>
		string removeComments(string source)
		{
			StringBuilder result = new StringBuilder();
			int i = 0;
			while (i < source.Length)
			{
				ITrieNode node = _comments;
				int j = i;
				while (j < source.Length && node.get(source[j]) != null && !node.getHasValue())
				{
					node = node.get(source[j]);
					j++;
				}
				if (!node.getHasValue())
				{
					result.Append(source[i]);
					i++;
					continue;
				}
				int end = source.IndexOf(node.getValue(), j);
				if (end < 0)
				{
					throw new UnexpectedEndOfFile("unclosed comment", _file, getLine(source, i), getColumn(source, i));
				}
				result.Append(' ');
				for (int k = i; k < end; k++)
				{
					if (source[k] == '\n')
					{
						result.Append('\n');
					}
				}
				i = end + node.getValue().Length;
			}
			return result.ToString();
		}

		/// <summary>
		/// Reads statements up to the end of the source, or, inside a block, up to
		/// and past its closing brace.
		/// </summary>
		void readStatements(GenericList statements, bool in_block)
		{
			while (true)
			{
				skipWhiteSpaceAndMarkers();
				if (_position >= _source.Length)
				{
					if (in_block)
					{
						throw new UnexpectedEndOfFile("missing }", _file, getLine(_source, _position), getColumn(_source, _position));
					}
					return;
				}
				char c = _source[_position];
				if (c == '}')
				{
					if (!in_block)
					{
						throw new SyntaxError("unexpected }", _file, getLine(_source, _position), getColumn(_source, _position));
					}
					_position++;
					return;
				}
				if (c == '@')
				{
					statements.push_back(readAtRule());
				}
				else
				{
					statements.push_back(readRuleSet());
				}
			}
		}

		/// <summary>
		/// The markers "&lt;!--" and "--&gt;" may wrap a style sheet and are skipped.
		/// </summary>
		void skipWhiteSpaceAndMarkers()
		{
			while (_position < _source.Length)
			{
				if (char.IsWhiteSpace(_source[_position]))
				{
					_position++;
				}
				else if (string.CompareOrdinal(_source, _position, "<!--", 0, 4) == 0)
				{
					_position += 4;
				}
				else if (string.CompareOrdinal(_source, _position, "-->", 0, 3) == 0)
				{
					_position += 3;
				}
				else
				{
					return;
				}
			}
		}

		CssAtRule readAtRule()
		{
			CssAtRule rule = new CssAtRule();
			_position++;
			int start = _position;
			while (_position < _source.Length && (char.IsLetterOrDigit(_source[_position]) || _source[_position] == '-'))
			{
				_position++;
			}
			rule.setIdent(_source.Substring(start, _position - start));
			start = _position;
			int end = indexOfOutsideQuotes(_source, _position, "{;");
			if (end < 0)
			{
				throw new UnexpectedEndOfFile("missing ; or { after @" + rule.getIdent(), _file, getLine(_source, start), getColumn(_source, start));
			}
			rule.setValue(_source.Substring(start, end - start).Trim());
			_position = end + 1;
			if (_source[end] == '{')
			{
				if (CssAtRule.MediaIdent.Equals(rule.getIdent()))
				{
					readStatements(rule.getBlock().getValues(), true);
				}
				else
				{
					readDeclarations(rule.getBlock().getValues());
				}
			}
			return rule;
		}

		CssRuleSet readRuleSet()
		{
			CssRuleSet rule_set = new CssRuleSet();
			int start = _position;
			int open = indexOfOutsideQuotes(_source, _position, "{");
			if (open < 0)
			{
				throw new UnexpectedEndOfFile("missing {", _file, getLine(_source, start), getColumn(_source, start));
			}
			foreach (string selector_text in _source.Substring(start, open - start).Split(','))
			{
				string value = selector_text.Trim();
				if (value.Length > 0)
				{
					CssSelector selector = new CssSelector();
					selector.setValue(value);
					rule_set.getSelectors().push_back(selector);
				}
			}
			_position = open + 1;
			readDeclarations(rule_set.getDeclarations());
			return rule_set;
		}

		/// <summary>
		/// Reads "property: value" pairs separated by semicolons up to and past the
		/// closing brace. A pair without a colon is skipped.
		/// </summary>
		void readDeclarations(GenericList declarations)
		{
			int close = indexOfOutsideQuotes(_source, _position, "}");
			if (close < 0)
			{
				throw new UnexpectedEndOfFile("missing }", _file, getLine(_source, _position), getColumn(_source, _position));
			}
			int start = _position;
			while (start < close)
			{
				int end = indexOfOutsideQuotes(_source, start, ";");
				if (end < 0 || end > close)
				{
					end = close;
				}
				string text = _source.Substring(start, end - start);
				int colon = text.IndexOf(':');
				if (colon > 0)
				{
					string value = text.Substring(colon + 1).Trim();
					if (value.EndsWith("!important"))
					{
						value = value.Substring(0, value.Length - "!important".Length).Trim();
					}
					CssString css_string = new CssString();
					css_string.setValue(value);
					CssValueList values = new CssValueList();
					values.getValues().push_back(css_string);
					CssDeclaration declaration = new CssDeclaration();
					declaration.setProperty(text.Substring(0, colon).Trim());
					declaration.setValue(values);
					declarations.push_back(declaration);
				}
				start = end + 1;
			}
			_position = close + 1;
		}

		/// <summary>
		/// Index of the first of the given characters at or after start that is
		/// not inside a quoted string, or -1.
		/// </summary>
		static int indexOfOutsideQuotes(string s, int start, string chars)
		{
			char quote = (char)0;
			for (int i = start; i < s.Length; i++)
			{
				char c = s[i];
				if (quote != 0)
				{
					if (c == '\\')
					{
						i++;
					}
					else if (c == quote)
					{
						quote = (char)0;
					}
				}
				else if (c == '"' || c == '\'')
				{
					quote = c;
				}
				else if (chars.IndexOf(c) > -1)
				{
					return i;
				}
			}
			return -1;
		}

		static int getLine(string s, int position)
		{
			int line = 1;
			for (int i = 0; i < position && i < s.Length; i++)
			{
				if (s[i] == '\n')
				{
					line++;
				}
			}
			return line;
		}

		static int getColumn(string s, int position)
		{
			int line_start = s.LastIndexOf('\n', System.Math.Max(0, System.Math.Min(position, s.Length) - 1)) + 1;
			return position - line_start + 1;
		}
	}
}
