/*
 * Holds the named functions and the punctuation tokens of the property expression parser. Each
 * evaluating class pops its arguments from the OperandStack, with the last argument coming off
 * first, and pushes one Token back. The math functions work on operand values, while body-start,
 * label-end, folio-even and folio-odd read layout or page state through the parser's current
 * container. The from-parent variants share TokenWithIdEvaluation, which climbs the container's
 * ancestors and turns the property found there into a token through
 * Operator.makeTokenFromProperty.
 */
using System;
using ibex4.logical;
using ibex4.properties;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.renderer;
using ibex4.logging;
using ibex4.utils.helpers;

namespace ibex4.parser2
{
	/// <summary>
	/// Max.
	/// </summary>
	class Function_Max : Operator
	{
        public Function_Max() : base( eTokenType.FN, eOperatrClassifictn.function_open , MathPrecedence.MATH_FUNC, "max" )
		{}
		/// <summary>
		/// Two arguments are needed, and the second was pushed last, so it is popped first.
		/// Example: max(3, 5) pops 5, then 3, and pushes a token of value 5 with the text
		/// "max(3,5)".
		/// </summary>
		public override void evaluate( ShiftReduceParser parser, OperandStack operands )
		{
            if (operands.size() < 2)
            {
                throw new Exception( "not enough operands for max() function" );
            }
            Token tokenOperand2 = operands.pop();
            Token tokenOperand1 = operands.pop();

            // The comparison happens only after this call has seen both tokens, and the result
            // takes the units tokenOperand2 holds afterwards.
            ParserHelper.makeUnitsSame( tokenOperand2, tokenOperand1 );

            Token resultToken = new Token( eTokenType.FN, tokenOperand2.units, "max(" + tokenOperand1.chars + "," + tokenOperand2.chars + ")", Math.Max(tokenOperand2.value, tokenOperand1.value) );
            operands.push(resultToken);
		}	
	}

	class Function_Min : Operator
	{
        public Function_Min() : base( eTokenType.FN_MIN, eOperatrClassifictn.infix , MathPrecedence.MATH_FUNC, "min" )
		{}
		/// <summary>
		/// Works like max but keeps the smaller value, e.g. min(4, 7) pushes 4 with the text
		/// "min(4,7)".
		/// </summary>
		public override void evaluate( ShiftReduceParser parser, OperandStack operands )
		{
            if (operands.size() < 2)
            {
                throw new Exception( "not enough operands for min() function" );
            }
            Token tokenOperand2 = operands.pop();
            Token tokenOperand1 = operands.pop();

            ParserHelper.makeUnitsSame( tokenOperand2, tokenOperand1 );

            Token resultToken = new Token( eTokenType.FN, tokenOperand2.units, "min(" + tokenOperand1.chars + "," + tokenOperand2.chars + ")", Math.Min(tokenOperand2.value, tokenOperand1.value) );
            operands.push(resultToken);
		}	
	}

	/// <summary> round.
	/// </summary>
	class Function_Round : Operator
	{
        public Function_Round() : base( eTokenType.FN_ROUND, eOperatrClassifictn.prefix, MathPrecedence.MATH_FUNC, "round" )
		{}
		public override void evaluate( ShiftReduceParser parser, OperandStack operands )
		{
            if (operands.size() < 1)
            {
                throw new Exception( "not enough operands for round()" );
            }
            Token tokenOperand1 = operands.pop();
            // The sum is a double, so Math.Round's default round-half-to-even applies. The tiny
            // offset also tips exact halves upward: 2.5 becomes 2.500000001 and rounds to 3 rather
            // than 2. The result has null text and keeps the operand's units.
            Token resultToken = new Token( eTokenType.NUMBER, tokenOperand1.units, null, (float)Math.Round (tokenOperand1.value + 0.000000001));
            // we add 0.000000001 to the value so that 9.99999999999999 is still 10
            operands.push(resultToken);	

		}
	}



	/// <summary> abs.
	/// </summary>
	class Function_Abs : Operator
	{
        public Function_Abs() : base( eTokenType.FN, eOperatrClassifictn.prefix, MathPrecedence.MATH_FUNC, "abs" )
		{}
		public override void evaluate( ShiftReduceParser parser, OperandStack operands )
		{
            if (operands.size() < 1)
            {
                throw new Exception( "not enough operands for abs()" );
            }
            Token tokenOperand1 = operands.pop();
            // The popped token is changed in place and pushed back as the same object, so only its
            // value changes (-4 becomes 4), and its text and units stay as they were.
            tokenOperand1.value = Math.Abs(tokenOperand1.value);
            operands.push(tokenOperand1);	

		}
	}



	class Function_BodyStart : Operator
	{
        public Function_BodyStart() : base( eTokenType.FN_BODY_START, eOperatrClassifictn.prefix, MathPrecedence.FO_FUNC, "body-start" )
        {}

	    /// <summary>
	    /// The result is indent start plus start intrusion plus property 218 of the list block, all
	    /// in MPS, and no operand is popped. Example: 10000 + 5000 + 20000 gives 35000.
	    /// </summary>
	    public override void evaluate( ShiftReduceParser parser, OperandStack operands )
		{
            ObjectWithAttributes currentFO = parser.getContainer();

            ObjectWithAttributes listBlock = currentFO.getContainingListBlock(parser.getPropertyBeingParsed() );
            int rdLBIndentStart = 0;
            int rdLBBlockProgDim = 0;
            // Only footnotes get this second search; any other container without a list block
            // leaves both list terms at zero.
            if (listBlock == null && currentFO is FOFootnote)
            {
                    FOFootnote fns = (FOFootnote) currentFO;
                    // fn do not have list blocks.  they're in the footnote body
                    listBlock = fns.getClosestAncestorListBlock();
            }
            if (listBlock != null)
            {
                Property p = listBlock.get((short)218);
                rdLBBlockProgDim = p.getMps(listBlock);
                rdLBIndentStart = listBlock.getIndentStart();
            }
            int reaStartIntrusion = LayoutManager.getMaxStartIntrusion(currentFO.getRC(), null, currentFO);
            if (listBlock != null)
            {
                // Inside a list block, the block's start encroachment is subtracted and the result
                // is floored at zero, so an intrusion of 3000 with an encroachment of 5000 gives
                // 0. Without a list block the raw intrusion is used.
                reaStartIntrusion = Math.Max(0, reaStartIntrusion - listBlock.start_encroachment);
            }
            int nm = rdLBIndentStart + reaStartIntrusion + rdLBBlockProgDim;
		    Token resultToken = new Token( eTokenType.NUMBER, eUnits.MPS, "", nm );
			operands.push( resultToken );

		}	
	}


	class Function_LabelEnd : Operator
	{

        public Function_LabelEnd() : base( eTokenType.FN_LABEL_END, eOperatrClassifictn.prefix, MathPrecedence.FO_FUNC, "label-end" )
        {}

	    /// <summary>
	    /// The result is the reference area's content width minus property 218, the indent start
	    /// and the start intrusion, plus property 217, in MPS. Example: 400000 - 20000 - 10000 - 0
	    /// + 5000 = 375000.
	    /// </summary>
	    public override void evaluate( ShiftReduceParser parser, OperandStack operands )
		{
            ObjectWithAttributes currentFO = parser.getContainer();
            // Without a container there is nothing to measure, so the function logs and pushes 0
            // MPS instead of throwing.
            if (currentFO == null)
            {
                Logger.getLogger().severe("label-end has no container");
                operands.push(new Token(eTokenType.NUMBER, eUnits.MPS, "", 0));
                return;
            }
            ObjectWithAttributes currentFOOrNeighbour = currentFO;
            ObjectWithAttributes referenceArea = currentFO;

            // The loop climbs until it reaches a reference area or a node with no parent. The
            // first FOListBlock it passes becomes the source of the list values, unless the
            // starting node is already an FOListBlock.
            while (referenceArea != null
                && ! (referenceArea is AReferenceArea)
                && referenceArea.getParent() != null)
            {
                referenceArea = referenceArea.getParent();
                if (!(currentFOOrNeighbour is FOListBlock) && referenceArea is FOListBlock)
                    currentFOOrNeighbour = referenceArea;
            }

            Property rdLBlockProgDim = currentFOOrNeighbour.get((short)218);
            int rdLBIndentStart =currentFOOrNeighbour.getIndentStart();
            Property trade_rdLabelWidth = currentFOOrNeighbour.get((short)217); 
		
            // The intrusion is measured for the original container, but the encroachment
            // subtracted is that of the node chosen in the walk above.
            int reaStartIntrusion = LayoutManager.getMaxStartIntrusion(currentFO.getRC(), null, currentFO);
            if (currentFOOrNeighbour != null)
            {
                reaStartIntrusion = Math.Max(0, reaStartIntrusion - currentFOOrNeighbour.start_encroachment);
            }

            if ( ! (referenceArea is AReferenceArea))
            {
                Logger.getLogger().severe( "refarea is not a reference area");
            }
            int rdBlockProgDim = referenceArea.content_inline_progression_dimension;

            if (rdBlockProgDim <= 0)
            {
                Logger.getLogger().severe("width of reference area is <= 0");
                rdBlockProgDim = 300000;
            }
		
            // check setting to get label width and listitembodyindent
					
            int iLabelProgDim = rdLBlockProgDim.getMps(currentFOOrNeighbour);
            int iIndentStart = rdLBIndentStart;
            int iIndentEnd = trade_rdLabelWidth.getMps(currentFOOrNeighbour);
            int reaProgDim = rdBlockProgDim - iLabelProgDim - iIndentStart - reaStartIntrusion + iIndentEnd;

            Token prt = new Token( eTokenType.NUMBER, eUnits.MPS, "", reaProgDim);
            operands.push( prt );

		}	
	}

    
    class Function_FolioEven : Operator
	{
        public Function_FolioEven() : base( eTokenType.FN_FOLIO_EVEN, eOperatrClassifictn.prefix, MathPrecedence.FO_FUNC, "folio-even" )
        {}

	    /// <summary>
	    /// Pushes 1 when the logical page number of the container's rendering context is even and 0
	    /// otherwise, with the text recording it, e.g. "folio-even(1)" for page 4. A missing
	    /// container or rendering context also gives 0.
	    /// </summary>
	    public override void evaluate( ShiftReduceParser parser, OperandStack operands )
		{

            bool isEven = false;

            ObjectWithAttributes currentFO = parser.getContainer();

            if (currentFO != null)
            {
                RenderingContext rc = currentFO.getRC();
                if (rc != null)
                {
                    int page = rc.getPageNumberLogical();
                    if (page % 2 == 0)
                    {
                        isEven = true;
                    }
                }
            }
		    int isEven_ = 0;
            if (isEven) 
            {
                isEven_ = 1;
            }
			Token prt = new Token( eTokenType.NUMBER, eUnits.SCALAR, "folio-even(" + isEven_ + ")", isEven_);
			operands.push( prt );

		}	
	}

    
    class Function_FolioOdd : Operator
	{
        public Function_FolioOdd() : base( eTokenType.FN_FOLIO_ODD, eOperatrClassifictn.prefix, MathPrecedence.FO_FUNC, "folio-odd" )
        {}

	    /// <summary>
	    /// For a known page this gives the opposite of folio-even. With no container or rendering
	    /// context the page counts as not even, so this function gives 1 where folio-even gives 0.
	    /// </summary>
	    public override void evaluate( ShiftReduceParser parser, OperandStack operands )
		{

            bool isEven = false;

            ObjectWithAttributes currentFO = parser.getContainer();

            if (currentFO != null)
            {
                RenderingContext rc = currentFO.getRC();
                if (rc != null)
                {
                    int page = rc.getPageNumberLogical();
                    if (page % 2 == 0)
                    {
                        isEven = true;
                    }
                }
            }
            int iIsOddOrEven = 1;
            if (isEven)
            {
                iIsOddOrEven = 0;
            }

            Token prt = new Token( eTokenType.NUMBER, eUnits.SCALAR , "folio-odd(" + iIsOddOrEven + ")", iIsOddOrEven);
			operands.push( prt );

		}	
	}

	
	abstract class TokenWithIdEvaluation : Operator
	{
		public TokenWithIdEvaluation(eTokenType intype, eOperatrClassifictn classif, int aprecedence, string text) : base(intype, classif, aprecedence, text)
		{}
		
        /// <summary>
        /// The search starts at the container's parent, never the container itself. In the first
        /// mode, ancestors that hold this same instance of the property being parsed are skipped,
        /// and the first other ancestor that has property id is chosen. In the second mode, the
        /// first ancestor that does not hold that instance is chosen, whether or not it sets id.
        /// </summary>
        protected void evaluateSpecifiedId(ShiftReduceParser parser, OperandStack operands, short id, bool use_parent_where_attribute_exists)
        {
            ObjectWithAttributes specifiedIn = parser.getContainer();
            // Here, and when the search finds no ancestor, the method returns without pushing a
            // token.
            if( specifiedIn == null )
                return;
            ObjectWithAttributes container = specifiedIn.getParent();
            if (use_parent_where_attribute_exists)
            {
                while( container != null )
                {
                    if (container.getHasThisInstanceOfAProperty( parser.getPropertyBeingParsed()))
                    {
                        container = container.getParent();
                        continue;
                    }
                    if (container.getHasProperty(id))
                        break;
                    container = container.getParent();
                }
            }
            else
            {
                while (container != null )
                {
                    if( ! container.getHasThisInstanceOfAProperty( parser.getPropertyBeingParsed() ))
                        break;
                    container = container.getParent();
                }
            }
            
            if( container == null )
                return;

			Property trade_prt_numerator = container.get( id );
            // The property is parsed on demand before its specified text with units is read. That
            // text, e.g. "12pt", is what makeTokenFromProperty converts, with the original
            // container given as context.
            trade_prt_numerator.parseIfRequired(container);

            Property propertybeingparsed = parser.getPropertyBeingParsed();
            string value = trade_prt_numerator.getSpecifiedWithUnits();
            Token tokenOperand2 = makeTokenFromProperty(trade_prt_numerator, specifiedIn, value);
            operands.push( tokenOperand2 );
		}
	}
		
    class Function_FromParent_NoArgs : TokenWithIdEvaluation
	{
        public Function_FromParent_NoArgs() : base( eTokenType.FN_FROM_PARENT, eOperatrClassifictn.infix,  MathPrecedence.FO_FUNC, "from-parent" )
        { }

	    /// <summary>
	    /// Handles the empty form "from-parent()". The id is that of the property being parsed, so
	    /// the value comes from the nearest ancestor not sharing this property instance. If no
	    /// property is being parsed, nothing is pushed.
	    /// </summary>
	    public override void evaluate( ShiftReduceParser parser, OperandStack operands )
		{
            Property pbb = parser.getPropertyBeingParsed();
            if( pbb == null )
              return;
        	short id = pbb.getId();
    		evaluateSpecifiedId( parser, operands, id, false );
		}
	}
	
    class Function_FromParent_OneArg : TokenWithIdEvaluation
	{

        public Function_FromParent_OneArg() : base( eTokenType.FN_FROM_PARENT, eOperatrClassifictn.infix, MathPrecedence.FO_FUNC, "from-parent" )
		{ }

	    /// <summary>
	    /// The popped argument's text is taken as a property name and mapped to an id through the
	    /// rendering context's factory. A missing container, rendering context or factory, or an
	    /// empty name, ends the call without pushing. An unknown name is also logged at info level
	    /// first.
	    /// </summary>
	    public override void evaluate( ShiftReduceParser parser, OperandStack operands )
		{
		    Token tokenOperand = operands.pop();
		    string str = tokenOperand.chars;
	        if (!StringHelper.empty(str))
	        {
		        ObjectWithAttributes specifiedIn = parser.getContainer();
		        if( specifiedIn != null )
		        {
    		        RenderingContext renderContext = specifiedIn.getRC();
                    if (renderContext != null)
	                {
	                    NewFactory factory = renderContext.getFactory();
	                    if (factory != null)
	                    {
	                        Object oid = factory.nameToId[str];
	                        if (oid == null)
	                        {
	                            Logger.getLogger().info("cannot parse from-parent() with argument " + str);
		        				return;
	                        }
	                        else
	                        {
	                         		short id = IntHelper.shortFromObject(oid);
		        					evaluateSpecifiedId( parser, operands, id, false );
	                        }
                        }
    		        }
		        }
		    }
		}
	}

	/// <summary>
	/// This is returned when the tokens in the expression are exhausted.
	/// </summary>
    class EofToken : Operator
	{
        public EofToken() : base( eTokenType.EOF, eOperatrClassifictn.end_of_input, MathPrecedence.IRRELEVANT, "eof" )
        { }
	}

	/// <summary>
	///  OpenBracketToken.
	/// </summary>
    class OpenBracketToken : Operator
	{
        public OpenBracketToken() : base( eTokenType.OPEN_BRACKET, eOperatrClassifictn.confix_open, MathPrecedence.IRRELEVANT, "(" )
        { }
	}


	/// <summary>
	///  CloseBracketToken.
	/// </summary>
	class CloseBracketToken : Operator
	{
        public CloseBracketToken() : base( eTokenType.CLOSE_BRACKET, eOperatrClassifictn.confix_or_function_close, MathPrecedence.IRRELEVANT, ")" )
        { }
	}

	/// <summary>
	///  CommaToken.
	/// </summary>
    class CommaToken : Operator
	{
        public CommaToken() : base( eTokenType.COMMA, eOperatrClassifictn.comma, MathPrecedence.MATH_FUNC, "," )
        { }
	}

	
	
	class Operator_Mod : Operator
	{

        /// <summary>
        /// Mod has precedence 0, which is below every MathPrecedence constant. It has no evaluate
        /// of its own, so reducing it throws from Operator.evaluate.
        /// </summary>
        public Operator_Mod() : base( eTokenType.MOD, eOperatrClassifictn.infix, 0, "mod" )
        {}
    }

	/// <summary>
	/// Operator_UnaryPlus.
	/// </summary>
    class Operator_UnaryPlus : Operator
	{

        public Operator_UnaryPlus() : base( eTokenType.PLUS, eOperatrClassifictn.prefix, MathPrecedence.PLUS_MINUS, "+" )
        {}
    
		/// <summary>
		/// The operand is popped and pushed back as the same object. The only effect is the check
		/// that an operand exists.
		/// </summary>
		public override void evaluate( ShiftReduceParser parser, OperandStack operands )
		{
            if (operands.size() < 1)
            {
                throw new System.Exception( "not enough operands for addition" );
            }
            Token token = operands.pop();
			operands.push(token);	
		}
	}
	
	
	/// <summary> floor.
	/// </summary>
	class Function_Floor : Operator
	{

        public Function_Floor() : base( eTokenType.FN, eOperatrClassifictn.prefix, MathPrecedence.MATH_FUNC, "floor" )
        {}
		public override void evaluate( ShiftReduceParser parser, OperandStack operands )
		{
            if (operands.size() < 1)
            {
                throw new Exception( "not enough operands for floor()" );
            }
            Token tokenOperand1 = operands.pop();
            // Like abs, the value is rewritten in place and the text and units are kept, e.g. -2.5
            // becomes -3.
            tokenOperand1.value = (float)Math.Floor(tokenOperand1.value);
            operands.push(tokenOperand1);	

		}	
	}


	/// <summary> ceiling.
	/// </summary>
	class Function_Ceiling : Operator
	{
        public Function_Ceiling() : base( eTokenType.FN, eOperatrClassifictn.prefix, MathPrecedence.MATH_FUNC, "ceiling" )
		{}
		public override void evaluate( ShiftReduceParser parser, OperandStack operands )
		{
            if (operands.size() < 1)
            {
                throw new Exception( "not enough operands for ceiling()" );
            }
            Token tokenOperand1 = operands.pop();
            // Rounds up in place, e.g. -2.5 becomes -2 and 2.1 becomes 3.
            tokenOperand1.value = (float)Math.Ceiling(tokenOperand1.value);
            operands.push(tokenOperand1);	

		}	
	}
}
