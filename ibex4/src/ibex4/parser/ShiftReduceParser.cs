using System;
using System.Collections;
using System.Text;
using ibex4.collections;
using ibex4.constants;
using ibex4.formatters;
using ibex4.layout;
using ibex4.logging;
using ibex4.logical;
using ibex4.properties;
using ibex4.properties.bases;
using ibex4.regularex;
using ibex4.utils.helpers;

namespace ibex4.parser
{
	/// <summary>
	/// Shift-reduce evaluator for property expressions: operands go on _operandStack, operators on
	/// _operatorStack, and function tokens reduce them. The typed result is written to the
	/// property. Instances hold per-parse state, so one parser runs one parse at a time.
	/// </summary>
	internal class ShiftReduceParser 
	{
		private const string           SPECIAL                = "-+/* (),";
        /// <summary>
        /// Static and shared by every parser instance. It is filled once, under _lock, by the first
        /// constructor that finds it empty.
        /// </summary>
        private static GenericMap      _keywords              = new GenericMap();
        private int		 _offset;
		public  char[]               _expression;
		private Property	 _propertyBeingParsed;
		private ObjectWithAttributes _container;
		private SRToken	 _current;
		private static byte[]          _lock                  = new byte[0];

		/// <summary>
		/// Per-instance shortcut table. Only an exact match of the whole expression string hits, so
		/// "0 pt" or " 0" still go through the full parse.
		/// </summary>
		private GenericMap _commonExpressions = new GenericMap();


		#region Operand Stack
			
			private readonly Stack _operandStack = new Stack();

			#endregion

		#region Operator Stack
			
		private readonly Stack _operatorStack = new Stack();

		#endregion

		public ShiftReduceParser() 
		{

			_commonExpressions["0"] 	= new GenericProperty(ePropertyType.integer, "0");
			_commonExpressions["1"]		= new GenericProperty(ePropertyType.integer, "1");
			_commonExpressions["0pt"] 	= new GenericProperty(ePropertyType.length_pt, "0");
			_commonExpressions["2pt"] 	= new GenericProperty(ePropertyType.length_pt, "2");
			_commonExpressions["0%"] 	= new GenericProperty(ePropertyType.percentage, "0");

			// create a hashed set of keywords for fast lookup; each keyword consists of multiple words separated by dashes;
			// every proper dash-separated prefix of a keyword is added, so the lexer knows it may continue past a dash
			
			lock(_lock)
			{
				// The emptiness test is inside the lock, so only the first constructor fills the
				// set and later ones skip it.
				if ( _keywords.size() == 0 ) 
				{
					
					// teach lexer about keywords we use; these are just dash separations of property names with
					// with special handling for link ids ("from-table" equivalent to "from-table-column")

					for (int i = 0; i < Ids.names.Length; i++) 
					{
						string name = Ids.names[i];
						if ( name != null && name.IndexOf("-") > -1 ) 
						{
							string[] words = RegexWrapper.Split (name, "-");
							StringBuilder keyword = new StringBuilder();
							// Stops before the last word, so only proper prefixes are added. For
							// example, "a-b-c" adds "a" and "a-b" but not "a-b-c" itself.
							for (int j = 0; j < words.Length-1; j++) 
							{
								if ( j > 0 ) keyword.Append ("-");
								keyword.Append(words[j]);

								// add all possible prefixes to the set
								string test = keyword.ToString();
								_keywords.setString (test,test);
							}
						}
					}

					// add keyword "inherited-property-value" to the set (and for spec conding compliance "inherited")
					_keywords.setString ("inherited-property-value", "inherited-property-value");
					// Aliases map to the full keyword name. For lexing, only the presence of the
					// key matters.
					_keywords.setString ("inherited-property", "inherited-property-value");
					_keywords.setString ("inherited", "inherited-property-value");

					// add keyword "from-table-column" to the set (strip off "-column" part)
					_keywords.setString ("from-table-column", "from-table-column");
					_keywords.setString ("from-table", "from-table-column");
					_keywords.setString ("from", "from-table-column");

					// add keyword "from-nearest-specified-value" to the set (strip off "-value" part)
					_keywords.setString ("from-nearest-specified", "from-nearest-specified-value");
					_keywords.setString ("from-nearest", "from-nearest-specified-value");

					// add keyword "label-start-and-end" to the set (strip off "-and-end" part)
					_keywords.setString ("label", "label-start-and-end");

					// add keyword "body-start-and-end" to the set (strip off "-and-end" part)
					_keywords.setString ("body", "body-start-and-end");

					// add keyword "proportional-column-width" to the set (strip off "-width" part)
					_keywords.setString ("proportional-column-width", "proportional-column-width");
					_keywords.setString ("proportional-column", "proportional-column-width");
					_keywords.setString ("proportional", "proportional-column-width");

					// add keyword "folio" to the set
					_keywords.setString ("folio", "folio-odd");
					_keywords.setString ("folio", "folio-even");
				}
			}
		}

		public SRToken additiveExpression() 
		{
			return null;
		}

		//
		// a and b are 2 operands - if their units are not same, we want to normalize one of
		// them to another (unless result unit is UNKNOWN - then we want to convert
		// either lower precision unit (mm <-> px) to higher precision or PX to UNKNOWN (absolute)
		//
		public void makeUnitsSame(SRToken a, SRToken b)
		{
			// are operands present?
			if ( a == null || b == null ) return;

			// are the units the same?
			if ( a.units == b.units ) return;

			// is a's units unknown? - use b's units for normalization
			if ( a.units == eUnits.NONE || a.units == eUnits.SCALAR ) 
			{
				// The unitless operand adopts the other's units with its value unchanged. For
				// example, 2 and 3mm become 2mm and 3mm.
				a.units = b.units;
				return;
			}

			// is b's units unknown? - use a's units for normalization
			if ( b.units == eUnits.NONE || b.units == eUnits.SCALAR )
			{ 
				b.units = a.units;
				return;
			}

			// convert b to a's units
			b.convertUnitsTo(a.units);
			return;
		}

		///////////////////////////////////////////////////////////////////////////////////
		private SRToken nextToken(eStates state) 
		{

			// save the initial place in input stream
			int start = _offset;

			// loop over input stream, jumping over space suffixes
			while ( _offset < _expression.Length ) 
			{
				// is this a single-char delimiter?
				if ( _offset-start == 1 ) 
				{
					if ( _expression[start] == '(' ) return StaticTokens.OPEN_BRACKET;
					else if ( _expression[start] == ')' ) return StaticTokens.CLOSE_BRACKET;
				}
				if ( _offset >= _expression.Length ) break;

				char c = _expression[_offset];

				bool stop = false;

				// check if char is special
				if ( SPECIAL.IndexOf(c) >= 0 ) stop = true;

				// special handling for dash, which is allowed in identifiers
				if ( c == '-' ) 
				{
					string soFar = new string(_expression, start, _offset - start);

					// if so far there is a complete keyword prefix, do not stop
					if (_keywords.ContainsKey(soFar)) stop = false;

					// also ignore a leading quote
					if ( soFar.Length > 1 && soFar.StartsWith("'") ) 
					{
						soFar = soFar.Substring(1);

						// if so far there is a complete keyword prefix, do not stop
						if (_keywords.ContainsKey(soFar)) stop = false;
					}
				}

				// if this char should not stop lexing process, skip it
				if ( !stop ) 
				{
					_offset++;
					continue;
				}

				// if this char is space, is special: if we have already lexed something
				// stop here to get nextToken; if not skip to next nonspace char
				else if ( c == ' ' || c == '\t' ) 
				{
					if ( _offset > start ) break;
					else 
					{
						start++;
						_offset++;
						continue;
					}
				}
				// this char is special and is not whitespace:
				// if nothing was lexed so far, advance and stop (to avoid lexing
				// the adjacent char next time); if we have lexed something so farm stop
				else 
				{
					// A special char seen first becomes a one-char token such as "*". The offset
					// passes it so the next call starts after it.
					if ( _offset - start == 0 ) 
					{
						_offset++;
						break;
					}
					else break;
				}
		  }

			// Nothing consumed means the input ran out. A trailing run of whitespace also ends
			// here.
			if ( _offset == start ) return StaticTokens.EOF_TOKEN;

			string image = new string(_expression, start, _offset - start);
			return SRToken.make(this, state, image);
		}

		public Property getPropertyBeingParsed()
		{
			return _propertyBeingParsed;
		}

		public ObjectWithAttributes getContainer()
		{
			return _container;
		}

		#region Stack operations

			#region Operator Stack

				private void shift()
				{
					_operatorStack.Push(_current);
				}

				/// <summary>
				/// Throws on a short stack. parse catches the exception and logs it.
				/// </summary>
				private void reduce()
				{
					if ( _operatorStack.Count < 1 ) throw new Exception("not enough operators on stack");

					// evaluate top operator and remove it from the stack
					SRToken operator_codeonly = (SRToken) _operatorStack.Pop();

					// if we are closing something, we have to check if this is 
					// a closing confix or function
					if ( operator_codeonly.group == TokenGroup.confix_open 
						|| operator_codeonly.group == TokenGroup.function_open) 
					{
						// also pop open operator under it since we need its operands
						if ( _operatorStack.Count < 1 ) throw new Exception("not enough operators on stack");

						operator_codeonly = (SRToken) _operatorStack.Pop();
					}

					// A closing token also drops the opening bracket or function token left on
					// top, so the pair leaves no residue.
					if ( _current.group == TokenGroup.function_close || _current.group == TokenGroup.confix_close ) 
					{
						if ( _operatorStack.Count > 0 ) 
						{
							SRToken t = (SRToken) _operatorStack.Peek();
							if ( t.group == TokenGroup.function_open || t.group == TokenGroup.confix_open ) _operatorStack.Pop();
						}
					}

					// if EOF, we are done
					if ( operator_codeonly.group == TokenGroup.end_of_input ) return;

					// should be function now
					if ( !(operator_codeonly is SRFunctionToken) ) throw new Exception("expected function on operator stack");
					SRFunctionToken function = (SRFunctionToken) operator_codeonly;

					// evaluate the function against the operand stack
					function.evaluate(this, _operandStack);
				}

				/// <summary>
				/// Every infix operator is handled as left-associative. No right-associative case
				/// exists.
				/// </summary>
				private void precedenceAssociativity()
				{
					precedence();
				}

				private void precedence()
				{
					// Needs a non-empty operator stack. Callers only reach this after checking the
					// count.
					SRToken top_of_stack = (SRToken) _operatorStack.Peek();
					if ( top_of_stack.precedence < _current.precedence ) 
					{
						// current token has higher precedence, shift
						shift();
						return;
					}

					// current token has lower or the same precedence: reduce, together with every operator
					// below that binds at least as tightly, then shift
					reduce();
					while ( _operatorStack.Count > 0 )
					{
						top_of_stack = (SRToken) _operatorStack.Peek();
						if ( top_of_stack.group != TokenGroup.infix && top_of_stack.group != TokenGroup.prefix ) break;
						if ( top_of_stack.precedence < _current.precedence ) break;
						reduce();
					}
					shift();
				}

			#endregion

		#endregion

		/// <summary>
		/// Exceptions are caught and logged, never rethrown. A failure before the final set leaves
		/// the property as it was.
		/// </summary>
		public void	parse(ObjectWithAttributes container, Property property, String expr) 
		{
				// reset operator and operand stacks
				_operandStack.Clear();
				// Stacks are instance fields and are cleared here, so the same parser can be
				// reused across calls.
				_operatorStack.Clear();

				// store property we are working on
				_propertyBeingParsed = property;

				// if expression is null or length zero bail - clear property and return
				if (expr == null || expr.Length == 0) 
				{
					// A null or zero-length expression stores an empty string property rather than
					// failing.
					_propertyBeingParsed.set(ePropertyType.strng, "");
					return;
				}

				_expression = expr.ToCharArray(); 

				// if the expression is empty, clear property and return
				if ( StringHelper.empty(_expression) ) 
				{
					_propertyBeingParsed.set(ePropertyType.strng, "");
					return;
				}

				// check if this is a common expression
				var common = (Property) _commonExpressions[expr];
				if ( common != null ) 
				{
					_propertyBeingParsed.setFrom(common);
					return;
				}

				// reset index and store container
				_offset = 0;
				_container = container;

				bool done = false;
				// Parsing begins expecting an operand.
				eStates state = eStates.pre_operand;

				try 
				{
					
					//
					// while we are not done with the expression
					//
					while ( !done ) 
					{
						// get next token from expression based on our state
						_current = nextToken(state);

						bool is_operand = false;

						// treat unknown tokens as strings
						if ( _current.type == eTokenType.UNKNOWN ) 
						{
							_current.type = eTokenType.STRING;
						}
						
						switch( _current.type ) 
						{
							
							// number/string operand
							case eTokenType.NUMBER:
							case eTokenType.STRING:
								is_operand = true;
								break;

							// do nothing
							default:
								break;

						}

						// if we have operand on hand push it onto the operand stack, if its 
						// not, yet we have operator(s) on the operator stack, do something
						// with current token based on top token in operator stack
						if ( is_operand ) _operandStack.Push(_current);
						
						// if operator stack is empty, just shift the operator to the stack and wait for next round
						else if ( _operatorStack.Count == 0 ) 
						{
							// operator, just shift
							shift();
						}

						// if we are here, we have at least 1 token in our operator stack
						else 
						{
							// source operator's on top of operator stack
							var operator_codeonly = (SRToken) _operatorStack.Peek();

							// otherwise operator precedence comes into play

							switch ( operator_codeonly.group ) 
							{
								//
								// close op
								//
								case TokenGroup.confix_close:
								case TokenGroup.function_close:
									reduce();
									break;

								// prefix operator on top of stack 
								case TokenGroup.prefix:
									switch ( _current.group ) 
									{
										case TokenGroup.prefix:
										case TokenGroup.confix_open:
											shift();
											break;
										case TokenGroup.postfix:
										case TokenGroup.infix:
										case TokenGroup.function_open:
											precedence();
											break;

										case TokenGroup.confix_close:
										case TokenGroup.function_close:
											reduce();
											break;

										// eof matched
										case TokenGroup.end_of_input:
											reduce();
											done = true;
											break;
									}
									break;

								// infix op
								case TokenGroup.infix:
									switch ( _current.group ) 
									{
											
										// prefix op
										case TokenGroup.prefix:
											shift();
											break;

										// postfix op
										case TokenGroup.postfix:
											precedence();
											break;

										// other infix op?
										case TokenGroup.infix:
											precedenceAssociativity();
											break;

										// open confix
										case TokenGroup.confix_open:
											shift();
											break;

										// close confix or function
										case TokenGroup.confix_close:
										case TokenGroup.function_close:
											reduce();
											break;

										// function open
										case TokenGroup.function_open:
											precedence();
											break;

										// end of input
										case TokenGroup.end_of_input:
											reduce();
											done = true;
											break;
										
										default :
											throw new Exception("infix/???");
									}
									break;

								// open confix
								case TokenGroup.confix_open:
									switch ( _current.group ) 
									{
										// Commas inside brackets are dropped, so arguments just
										// accumulate on the operand stack.
										case TokenGroup.comma:
											// ignore comma
											break;

										case TokenGroup.prefix:
										case TokenGroup.postfix:
										case TokenGroup.infix:
										case TokenGroup.confix_open:
										case TokenGroup.function_open:
											shift();
											break;

										// close confix
										case TokenGroup.confix_close:
										case TokenGroup.function_close:
											reduce();
											break;

										// end of input
										case TokenGroup.end_of_input:
											reduce();
											done = true;
											break;

										default :
											throw new Exception("confix_open/???");
									}
									break;

								// end of input
								case TokenGroup.end_of_input:
									// The end-of-input token already on the stack finishes the
									// loop without another reduce.
									done = true;
									break;

								default:
									throw new Exception("???");
							}
						}

						// prepare for the next round
						switch ( state ) 
						{
							// after an operand, look for operators
							case eStates.pre_operand:
							{
								switch( _current.group ) 
								{
									case TokenGroup.operand:
										state = eStates.post_operand;
										break;

									default:
										break;
								}
							}
							break;

							// after an infix operator or function open, look for operands
							case  eStates.post_operand:
							{
								switch( _current.group ) 
								{
									case TokenGroup.infix:
									case TokenGroup.function_open:
										state = eStates.pre_operand;
										break;

									default:
										break;
								}
							}
							break;
						}
					}

					//
					// reduce each op on stack
					//
					if ( done == true ) 
					{
						// Drains every operator still on the stack after end of input.
						while ( _operatorStack.Count > 0 ) 
						{
							reduce();
						}
					}

					//
					// two operands left: assume plus
					//
					if ( _operandStack.Count > 1 ) 
					{
						if ( _operandStack.Count == 2 ) 
						{
							_operatorStack.Push(new OperatorBinaryPlus());
							reduce();
						}
						else
							throw new Exception("more than one operand left on stack");
					}

					if ( _operandStack.Count < 1 ) throw new Exception("no operands left on stack");

					// Peek leaves the result on the stack. The next parse clears it.
					SRToken result = (SRToken) _operandStack.Peek();

					// The result's units pick the property type. Values are formatted with
					// ByteHelper.NZFormat.
					switch ( result.units ) 
					{
						case eUnits.CM:
							_propertyBeingParsed.set(ePropertyType.length_cm, Convert.ToString(result.value, ByteHelper.NZFormat));
							break;
						case eUnits.PX:
							_propertyBeingParsed.set(ePropertyType.length_px, Convert.ToString(result.value, ByteHelper.NZFormat));
							break;
						case eUnits.EM:
							_propertyBeingParsed.set(ePropertyType.length_em, Convert.ToString(result.value, ByteHelper.NZFormat));
							break;
						case eUnits.MM:
							_propertyBeingParsed.set(ePropertyType.length_mm, Convert.ToString(result.value, ByteHelper.NZFormat));
							break;
						case eUnits.PT:
							// Points go through setPts as a string with "pt" appended, unlike the
							// other units.
							_propertyBeingParsed.setPts(Convert.ToString(result.value, ByteHelper.NZFormat) + "pt");
							break;
						case eUnits.PC:
							_propertyBeingParsed.set(ePropertyType.length_pc, Convert.ToString(result.value, ByteHelper.NZFormat));
							break;
						case eUnits.IN:
							_propertyBeingParsed.set(ePropertyType.length_in, Convert.ToString(result.value, ByteHelper.NZFormat));
							break;
						case eUnits.NONE:
						case eUnits.SCALAR:
							_propertyBeingParsed.set(ePropertyType.number, Convert.ToString(result.value, ByteHelper.NZFormat));
							break;

						case eUnits.MPS:
							_propertyBeingParsed.set(ePropertyType.length_mps, Convert.ToString(result.value, ByteHelper.NZFormat));
							break;
						case eUnits.STRING:
						{
							_propertyBeingParsed.set(ePropertyType.strng, result.chars);
							break;
						}
						
							// Unhandled units are logged, and the property is left unchanged.
							default:
							Logger.getLogger().severe("Failed to set property, missing units in case statement result.= " + result.units);
							break;
					}
				}
				catch (Exception e) 
				{
					// Parse errors are logged at info level only, so callers see no failure.
					Logger.getLogger().info("error parsing expression " + expr + " [" + e.Message + "]");
				}
		}
	}
}
