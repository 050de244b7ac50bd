/*
 * Turns a property expression string into a typed property value by operator-precedence
 * shift-reduce parsing. parse normalises whitespace and returns early for empty input and a few
 * preset literals. Otherwise it pulls tokens from getNextToken: operands go onto _operands, and
 * each operator is shifted or reduced according to a static table keyed by the classifications of
 * the stack-top operator and the incoming one, with precedence comparison as the fallback.
 * Operators evaluate themselves against the operand stack and receive the parser, whose getters
 * expose the property being parsed and its container. At end of input the remaining operators are
 * reduced, and the units of the surviving operand choose the property type to set. The keyword and
 * decision tables are static and filled under a lock, while the stacks, offset, expression and
 * current token are per-instance and reset by each parse call.
 */
using System;
using System.Text;
using ibex4.collections;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.logging;
using ibex4.logical;
using ibex4.parser;
using ibex4.properties;
using ibex4.properties.bases;
using ibex4.regularex;
using ibex4.utils.helpers;
namespace ibex4.parser2 {
    internal class ShiftReduceParser : ParserBase {
        /// <summary>
        /// Characters that end a word in getNextToken. Space and tab are skipped between tokens,
        /// and every other character here becomes a one-character token. A '-' is exempt when the
        /// text before it is a known keyword prefix.
        /// </summary>
        private const String SPECIAL = "-+/* (),";
        /// <summary>
        /// Holds every proper prefix of each hyphenated name in Ids.names, plus aliases that map
        /// short forms to a full name, such as "from" to "from-table-column". getNextToken looks up
        /// the text before a '-' here to decide whether the hyphen stays inside the word.
        /// </summary>
        private static GenericMap _static_keywords=new GenericMap();
        /// <summary>
        /// Maps a pair (classification of the operator on top of the stack, classification of the
        /// incoming operator) to the action parse takes. Shared by every instance.
        /// </summary>
        private static DecisionTable _static_decision_table=new DecisionTable();
        /// <summary>
        /// Read position in _expression. getOffset and restoreOffset let a caller save a position
        /// and later rewind the scanner to it.
        /// </summary>
        private int _offset;
        /// <summary>
        /// The whitespace-normalised characters of the expression being parsed. getNextToken slices
        /// token text from it.
        /// </summary>
        public char[] _expression;
        /// <summary>
        /// Preset results for exact expression strings. parse copies one of these into the property
        /// instead of tokenising.
        /// </summary>
        private GenericMap _common_expressions=new GenericMap();
        /// <summary>
        /// Operand tokens waiting for an operator. When parse finishes, exactly one must remain, or
        /// two, which are then joined.
        /// </summary>
        private OperandStack _operands=new OperandStack();
        /// <summary>
        /// Pending operators. Its top is compared with each incoming operator through the decision
        /// table.
        /// </summary>
        private OperatorStack _operators=new OperatorStack();
        /// <summary>
        /// Target of the current parse. It is set before any early return so that empty input can
        /// still be written to it.
        /// </summary>
        private Property _property_being_parsed;
        private ObjectWithAttributes _container;
        /// <summary>
        /// Guards the filling of the two static tables, so that instances constructed concurrently
        /// do not interleave their writes.
        /// </summary>
        private static byte[] _lock=new byte[]{};
        /// <summary>
        /// The token most recently read. shift pushes it, and reduce checks whether it is a close
        /// bracket or end of input.
        /// </summary>
        private Token _current;
        public ShiftReduceParser() :base() {
            // Only a raw expression that is exactly one of these keys, such as "0pt", takes the
            // shortcut in parse.
            _common_expressions["0"]=new GenericProperty(ePropertyType.integer,"0");
            _common_expressions["1"]=new GenericProperty(ePropertyType.integer,"1");
            _common_expressions["0pt"]=new GenericProperty(ePropertyType.length_pt,"0");
            _common_expressions["2pt"]=new GenericProperty(ePropertyType.length_pt,"2");
            _common_expressions["0%"]=new GenericProperty(ePropertyType.percentage,"0");
            lock(_lock) {
                // Only the first construction fills the keyword set; later ones find it non-empty
                // and skip straight to the decision table.
                if (_static_keywords.size()==0) {
                    for (var i=0; i<Ids.names.Length; i++) {
                        var k=Ids.names[i];
                        if (k!=null&&k.IndexOf("-")>-1) {
                            var parts=RegexWrapper.Split(k,"-");
                            var builder=new StringBuilder();
                            // The loop stops before the last part, so the full name itself is
                            // never added, only its proper prefixes. For example, "a-b-c" splits
                            // into [a, b, c] and adds "a" and then "a-b".
                            for (var j=0; j<parts.Length-1; j++) {
                                if (j>0) {
                                    builder.Append("-");
                                }
                                builder.Append(parts[j]);
                                var key=builder.ToString();
                                _static_keywords.setString(key,key);
                            }
                        }
                    }
                    // Each alias chain also adds the intermediate prefixes, so that scanning
                    // "inherited-property-value" keeps its hyphens at "inherited" and again at
                    // "inherited-property".
                    _static_keywords.setString("inherited-property-value","inherited-property-value");
                    _static_keywords.setString("inherited-property","inherited-property-value");
                    _static_keywords.setString("inherited","inherited-property-value");
                    _static_keywords.setString("from-table-column","from-table-column");
                    _static_keywords.setString("from-table","from-table-column");
                    _static_keywords.setString("from","from-table-column");
                    _static_keywords.setString("from-nearest-specified","from-nearest-specified-value");
                    _static_keywords.setString("from-nearest","from-nearest-specified-value");
                    _static_keywords.setString("label","label-start-and-end");
                    _static_keywords.setString("body","body-start-and-end");
                    _static_keywords.setString("proportional-column-width","proportional-column-width");
                    _static_keywords.setString("proportional-column","proportional-column-width");
                    _static_keywords.setString("proportional","proportional-column-width");
                    _static_keywords.setString("folio","folio-odd");
                    _static_keywords.setString("folio","folio-even");
                }
                // The first argument is the classification of the stack top and the second that of
                // the incoming operator. push shifts; operate reduces; oops and oops_associativity
                // fall back to precedence comparison; discard matches none of parse's branches, so
                // that token is dropped. These rows are written on every construction, outside the
                // size check but still under the lock, with the same values each time.
                _static_decision_table.set(eOperatrClassifictn.prefix,eOperatrClassifictn.prefix,eDecision.push);
                // A prefix on top meeting a postfix, infix or function_open goes to the precedence
                // comparison instead of a fixed action.
                _static_decision_table.set(eOperatrClassifictn.prefix,eOperatrClassifictn.postfix,eDecision.oops);
                _static_decision_table.set(eOperatrClassifictn.prefix,eOperatrClassifictn.infix,eDecision.oops);
                _static_decision_table.set(
                    eOperatrClassifictn.prefix,eOperatrClassifictn.confix_open,eDecision.push);
                _static_decision_table.set(eOperatrClassifictn.prefix,eOperatrClassifictn.confix_or_function_close,
                    eDecision.operate);
                _static_decision_table.set(
                    eOperatrClassifictn.prefix,eOperatrClassifictn.function_open,eDecision.oops);
                _static_decision_table.set(
                    eOperatrClassifictn.prefix,eOperatrClassifictn.end_of_input,eDecision.operate);
                _static_decision_table.set(eOperatrClassifictn.prefix,eOperatrClassifictn.comma,eDecision.operate);
                // With a postfix on top, every incoming class set in this row reduces it first.
                // Prefix and confix_open are not set for this row.
                _static_decision_table.set(eOperatrClassifictn.postfix,eOperatrClassifictn.postfix,eDecision.operate);
                _static_decision_table.set(eOperatrClassifictn.postfix,eOperatrClassifictn.infix,eDecision.operate);
                _static_decision_table.set(eOperatrClassifictn.postfix,eOperatrClassifictn.confix_or_function_close,
                    eDecision.operate);
                _static_decision_table.set(
                    eOperatrClassifictn.postfix,
                    eOperatrClassifictn.function_open,
                    eDecision.operate);
                _static_decision_table.set(
                    eOperatrClassifictn.postfix,
                    eOperatrClassifictn.end_of_input,
                    eDecision.operate);
                _static_decision_table.set(eOperatrClassifictn.postfix,eOperatrClassifictn.comma,eDecision.operate);
                _static_decision_table.set(eOperatrClassifictn.infix,eOperatrClassifictn.prefix,eDecision.push);
                _static_decision_table.set(eOperatrClassifictn.infix,eOperatrClassifictn.postfix,eDecision.oops);
                // Two infix operators go through precedenceAssociativity, which treats an incoming
                // CommaToken differently from a plain precedence comparison.
                _static_decision_table.set(
                    eOperatrClassifictn.infix,
                    eOperatrClassifictn.infix,
                    eDecision.oops_associativity);
                _static_decision_table.set(
                    eOperatrClassifictn.infix,
                    eOperatrClassifictn.confix_open,
                    eDecision.push);
                _static_decision_table.set(
                    eOperatrClassifictn.infix,
                    eOperatrClassifictn.confix_or_function_close,
                    eDecision.operate);
                _static_decision_table.set(
                    eOperatrClassifictn.infix,
                    eOperatrClassifictn.function_open,
                    eDecision.oops);
                _static_decision_table.set(
                    eOperatrClassifictn.infix,
                    eOperatrClassifictn.end_of_input,
                    eDecision.operate);
                _static_decision_table.set(eOperatrClassifictn.infix,eOperatrClassifictn.comma,eDecision.operate);
                // Anything arriving above an open bracket is pushed, except a close (reduced), end
                // of input (reduced) and comma (discarded).
                _static_decision_table.set(eOperatrClassifictn.confix_open,eOperatrClassifictn.prefix,eDecision.push);
                _static_decision_table.set(
                    eOperatrClassifictn.confix_open,
                    eOperatrClassifictn.postfix,
                    eDecision.push);
                _static_decision_table.set(eOperatrClassifictn.confix_open,eOperatrClassifictn.infix,eDecision.push);
                _static_decision_table.set(
                    eOperatrClassifictn.confix_open,
                    eOperatrClassifictn.confix_open,
                    eDecision.push);
                _static_decision_table.set(
                    eOperatrClassifictn.confix_open,eOperatrClassifictn.confix_or_function_close,
                    eDecision.operate);
                _static_decision_table.set(
                    eOperatrClassifictn.confix_open,
                    eOperatrClassifictn.function_open,
                    eDecision.push);
                _static_decision_table.set(
                    eOperatrClassifictn.confix_open,
                    eOperatrClassifictn.end_of_input,
                    eDecision.operate);
                // A comma directly above an open bracket is dropped, and the bracket stays on the
                // stack.
                _static_decision_table.set(eOperatrClassifictn.confix_open,eOperatrClassifictn.comma,
                    eDecision.discard);
                // A close on top is reduced before any following operator. The comma column is not
                // set for this row.
                _static_decision_table.set(
                    eOperatrClassifictn.confix_or_function_close,
                    eOperatrClassifictn.prefix,
                    eDecision.operate);
                _static_decision_table.set(
                    eOperatrClassifictn.confix_or_function_close,
                    eOperatrClassifictn.postfix,
                    eDecision.operate);
                _static_decision_table.set(
                    eOperatrClassifictn.confix_or_function_close,
                    eOperatrClassifictn.infix,
                    eDecision.operate);
                _static_decision_table.set(
                    eOperatrClassifictn.confix_or_function_close,
                    eOperatrClassifictn.confix_open,
                    eDecision.operate);
                _static_decision_table.set(
                    eOperatrClassifictn.confix_or_function_close,
                    eOperatrClassifictn.confix_or_function_close,
                    eDecision.operate);
                _static_decision_table.set(
                    eOperatrClassifictn.confix_or_function_close,
                    eOperatrClassifictn.function_open,
                    eDecision.operate);
                _static_decision_table.set(
                    eOperatrClassifictn.confix_or_function_close,
                    eOperatrClassifictn.end_of_input,
                    eDecision.operate);
                // Above a function open, every incoming class is pushed, including a close; only
                // end of input reduces. Comma is not set for this row.
                _static_decision_table.set(
                    eOperatrClassifictn.function_open,
                    eOperatrClassifictn.prefix,
                    eDecision.push);
                _static_decision_table.set(
                    eOperatrClassifictn.function_open,
                    eOperatrClassifictn.postfix,
                    eDecision.push);
                _static_decision_table.set(
                    eOperatrClassifictn.function_open,
                    eOperatrClassifictn.infix,
                    eDecision.push);
                _static_decision_table.set(
                    eOperatrClassifictn.function_open,
                    eOperatrClassifictn.confix_open,
                    eDecision.push);
                _static_decision_table.set(
                    eOperatrClassifictn.function_open,
                    eOperatrClassifictn.confix_or_function_close,
                    eDecision.push);
                _static_decision_table.set(
                    eOperatrClassifictn.function_open,
                    eOperatrClassifictn.function_open,
                    eDecision.push);
                _static_decision_table.set(
                    eOperatrClassifictn.function_open,
                    eOperatrClassifictn.end_of_input,
                    eDecision.operate);
                // A comma on top is always reduced before the incoming operator is considered.
                _static_decision_table.set(eOperatrClassifictn.comma,eOperatrClassifictn.prefix,eDecision.operate);
                _static_decision_table.set(eOperatrClassifictn.comma,eOperatrClassifictn.postfix,eDecision.operate);
                _static_decision_table.set(eOperatrClassifictn.comma,eOperatrClassifictn.infix,eDecision.operate);
                _static_decision_table.set(
                    eOperatrClassifictn.comma,
                    eOperatrClassifictn.confix_open,
                    eDecision.operate);
                _static_decision_table.set(
                    eOperatrClassifictn.comma,
                    eOperatrClassifictn.confix_or_function_close,
                    eDecision.operate);
                _static_decision_table.set(
                    eOperatrClassifictn.comma,
                    eOperatrClassifictn.function_open,
                    eDecision.operate);
                _static_decision_table.set(
                    eOperatrClassifictn.comma,
                    eOperatrClassifictn.end_of_input,
                    eDecision.operate);
            }
        }
        public Token additiveExpression() {
            return null;
        }
        /// <summary>
        /// Gives two tokens common units before arithmetic. A unitless or scalar side adopts the
        /// other side's units unchanged, so with a = 2cm and b = 3 (NONE), b becomes 3cm with no
        /// numeric change. Otherwise b is converted to a's units, so with a = 1in and b = 10mm,
        /// b.convertUnitsTo(IN) is called. A null token does nothing.
        /// </summary>
        public void makeUnitsSame(Token a,Token b) {
            if (a==null||b==null) {
                return;
            }
            if (a.units==b.units) {
                return;
            }
            // This check comes first, so when a is NONE and b is SCALAR, a takes SCALAR and b is
            // left alone.
            if (a.units==eUnits.NONE||a.units==eUnits.SCALAR) {
                a.units=b.units;
                return;
            }
            if (b.units==eUnits.NONE||b.units==eUnits.SCALAR) {
                b.units=a.units;
                return;
            }
            b.convertUnitsTo(a.units);
        }
        public int getOffset() {
            return _offset;
        }
        public void restoreOffset(int value) {
            _offset=value;
        }
        /// <summary>
        /// Scans one token starting at _offset and leaves _offset just past it. For "12pt + 3",
        /// successive calls return "12pt" (stopped by the space), "+" (the leading space is skipped
        /// by moving start), "3", and then an EofToken once nothing but the end remains.
        /// </summary>
        public Token getNextToken(eStates state) {
            int start=_offset;
            while (_offset<_expression.Length) {
                if (_offset-start==1) {
                    if (_expression[start]=='(') {
                        return new OpenBracketToken();
                    }
                    if (_expression[start]==')') {
                        return new CloseBracketToken();
                    }
                }
                if (_offset>=_expression.Length) {
                    break;
                }
                char c=_expression[_offset];
                var special=false;
                if (SPECIAL.IndexOf(c)>=0) {
                    special=true;
                }
                // A hyphen is kept inside the word when the text read so far is a keyword prefix.
                // In "from-table-column", "from" and then "from-table" are both keys, so the whole
                // name becomes one token. In "a-b", where "a" is not a key, "a" ends and '-'
                // becomes its own token.
                if (c=='-') {
                    var s=new String(_expression,start,_offset-start);
                    if (_static_keywords.ContainsKey(s)) {
                        special=false;
                    }
                    // A leading quote is ignored for the keyword test, so a quoted name such as
                    // 'from-table-column also keeps its hyphens.
                    if (s.Length>1&&s.StartsWith("\'")) {
                        s=s.Substring(1);
                        if (_static_keywords.ContainsKey(s)) {
                            special=false;
                        }
                    }
                }
                if (!special) {
                    _offset++;
                } else if (c==' '||c=='\t') {
                    if (_offset>start) {
                        break;
                    }
                    start++;
                    _offset++;
                } else {
                    // A special character ends a pending word without being consumed. If nothing
                    // is pending, it is consumed alone as a one-character token.
                    if (_offset-start!=0) {
                        break;
                    }
                    _offset++;
                    break;
                }
            }
            // Nothing was consumed, which happens at the end of the expression or when only
            // whitespace is left, so the caller sees end of input.
            if (_offset==start) {
                return new EofToken();
            }
            // The scanner only slices text. Token.make decides the token's kind from the text and
            // the parser state.
            String t=new String(_expression,start,_offset-start);
            return Token.make(this,state,t);
        }
        public ibex4.properties.Property getPropertyBeingParsed() {
            return _property_being_parsed;
        }
        public ObjectWithAttributes getContainer() {
            return _container;
        }
        /// <summary>
        /// Reached only for a non-operand token: parse calls it from its operator branch, and
        /// precedence calls it after checking that _current is an Operator.
        /// </summary>
        private void shift() {
            _operators.push((Operator)_current);
        }
        /// <summary>
        /// Evaluates one operator against the operand stack. With check_current true, as on parse's
        /// operate path, an incoming close bracket unwinds to its open bracket instead, and so does
        /// end of input meeting a close bracket popped from the top. An end-of-input operator is
        /// popped and discarded without being evaluated.
        /// </summary>
        private void reduce(bool check_current) {
            if (check_current&&_current is CloseBracketToken) {
                reduceCloseBracket();
                return;
            }
            // An empty operator stack throws here; parse's catch turns this into a log line.
            if (_operators.size()<1) {
                throw new Exception("not enough operators on stack");
            }
            Operator op=_operators.pop();
            if (check_current&&_current is EofToken&&op is CloseBracketToken) {
                reduceCloseBracket();
                return;
            }
            if (op.classification==eOperatrClassifictn.end_of_input) {
                return;
            }
            op.evaluate(this,_operands);
        }
        /// <summary>
        /// Evaluates operators down to the nearest open bracket and then pops that bracket as well.
        /// The close bracket itself is never pushed. In "(1 + 2) * 3", the ')' evaluates '+' to
        /// leave 3 and removes '(', so '*' later meets an empty stack and is shifted.
        /// </summary>
        private void reduceCloseBracket() {
            while (!(_operators.peek() is OpenBracketToken)) {
                Operator op=_operators.pop();
                // An end-of-input operator met while unwinding stops the unwinding without being
                // evaluated.
                if (op.classification==eOperatrClassifictn.end_of_input) {
                    return;
                }
                op.evaluate(this,_operands);
            }
            _operators.pop();
            if (_operators.empty()) {
                return;
            }
            Object top=_operators.peek();
        }
        /// <summary>
        /// Used for the infix-over-infix case. An incoming comma reduces at most one infix operator
        /// and is itself not shifted; any other operator goes through the full precedence
        /// comparison.
        /// </summary>
        private void precedenceAssociativity() {
            if (_current is CommaToken) {
                precedenceAssociativity_Comma();
                return;
            }
            precedence();
        }
        private void precedenceAssociativity_Comma() {
            var op=_operators.peek();
            // Only an infix top is reduced, so a comma after "a + b" evaluates the sum and leaves
            // other stacked operators alone.
            if (op.classification==eOperatrClassifictn.infix) {
                reduce(false);
            }
        }
        /// <summary>
        /// A larger precedence value binds tighter. If the top binds less tightly than the incoming
        /// operator, the incoming one is simply pushed. Otherwise the top is reduced, followed by
        /// the loop below, and then the incoming operator is pushed. Equal values reduce first, so
        /// "a - b + c" is computed as (a - b) + c.
        /// </summary>
        private void precedence() {
            var op=_operators.peek();
            // An operand reaching this point means two operands met with no operator the table
            // could place, so the whole expression is reported as unparsable.
            if (!(_current is Operator)) {
                throw new ParseFailedException(new String(_expression));
            }
            var current=(Operator)_current;
            if (op.precedence<current.precedence) {
                shift();
                return;
            }
            reduce(false);
            // Operators below that bind at least as tightly are reduced too, so "a - b * c + d"
            // applies the subtraction before the addition is shifted.
            while (!_operators.empty()) {
                op=_operators.peek();
                if (op.classification!=eOperatrClassifictn.infix&&op.classification!=eOperatrClassifictn.prefix) {
                    break;
                }
                if (op.precedence<current.precedence) {
                    break;
                }
                reduce(false);
            }
            shift();
        }
        /// <summary>
        /// Parses expr for property within container and writes the result into property. Any
        /// failure after normalisation is caught and logged, and then the property keeps whatever
        /// value it had before this call.
        /// </summary>
        public override void parse(
            ObjectWithAttributes container,
            ibex4.properties.Property property,
            String expr) {
            // Clearing the stacks lets one instance be reused across calls without leftovers from
            // an earlier failed parse.
            _operands.clear();
            _operators.clear();
            this._property_being_parsed=property;
            if (expr==null||expr.Length==0) {
                this._property_being_parsed.set(ePropertyType.strng,"");
                return;
            }
            if (StringHelper.empty(expr)) {
                this._property_being_parsed.set(ePropertyType.strng,"");
                return;
            }
            // Newline, carriage return and tab are dropped outright rather than turned into
            // spaces, and runs of spaces collapse to one. For example, "1\t+  2" becomes "1+ 2":
            // the tab is removed, the first space after '+' is kept, and the second is dropped.
            var cc=new char[expr.Length];
            int i=0;
            for (var j=0; j<expr.Length; j++) {
                var c=expr[j];
                switch (c) {
                    case '\n':
                    case '\r':
                    case '\t': {
                        break;
                    }
                    default: {
                        if (c==' ') {
                            // A leading space is kept once, because i == 0 allows the first
                            // character through.
                            if (i==0||(i>0&&cc[i-1]!=' ')) {
                                cc[i]=c; i++;
                            }
                        } else {
                            cc[i]=c; i++;
                        }
                        break;
                    }
                }
            }
            // The buffer was sized for the raw input, so it is cut down to the i characters kept.
            // Later length checks and new String(_expression) then see only the normalised text.
            if (i<cc.Length) {
                var c1=cc;
                cc=new char[i];
                Array.Copy(c1,0,cc,0,i);
            }
            this._expression=cc;
            // Covers input made only of the dropped control characters, which is empty after
            // normalisation.
            if (StringHelper.empty(new String(this._expression))) {
                this._property_being_parsed.set(ePropertyType.strng,"");
                return;
            }
            // The lookup uses the raw expr, not the normalised one, so " 0pt" misses the preset
            // and goes through the full parse.
            var gp=(GenericProperty)_common_expressions[expr];
            if (gp!=null) {
                this._property_being_parsed.setFrom(gp);
                return;
            }
            this._offset=0;
            this._container=container;
            bool end_of_input=false;
            // Parsing starts expecting an operand. The state is handed to getNextToken for each
            // token.
            eStates state=eStates.pre_operand;
            try {
                while (!end_of_input) {
                    _current=getNextToken(state);
                    // Unrecognised tokens become string operands, so a plain word parses as a
                    // string value instead of failing.
                    if (_current.type==eTokenType.UNKNOWN) {
                        _current.type=eTokenType.STRING;
                        _current.is_operand=true;
                    } else if (_current.type==eTokenType.NUMBER||_current.type==eTokenType.STRING) {
                        _current.is_operand=true;
                    }
                    if (_current.is_operand) {
                        _operands.push(_current);
                    } else {
                        // With no pending operator, there is nothing to compare against, so the
                        // operator is always pushed.
                        if (_operators.empty()) {
                            shift();
                        } else {
                            var top=_operators.peek();
                            var current=(Operator)_current;
                            eOperatrClassifictn topClass=top.classification;
                            eOperatrClassifictn currentClass=current.classification;
                            // For example, an infix operator on top meeting end of input gives
                            // operate, which evaluates the infix operator.
                            eDecision d=_static_decision_table.get(topClass,currentClass);
                            if (d==eDecision.undefined) {
                                throw new ParseFailedException("unable to parse " + (new String(_expression)) +
                                                               " (decision table empty)");
                            }
                            // A discard decision matches none of these branches, so that token is
                            // neither pushed nor reduced.
                            if (d==eDecision.push) {
                                shift();
                            } else if (d==eDecision.operate) {
                                reduce(true);
                            } else if (d==eDecision.oops) {
                                precedence();
                            } else if (d==eDecision.oops_associativity) {
                                precedenceAssociativity();
                            }
                        }
                    }
                    // An operand moves the state from pre_operand to post_operand. From
                    // post_operand, only an infix or function-open operator returns it to
                    // pre_operand; postfix and close tokens keep post_operand.
                    var last_state=state;
                    switch (last_state) {
                        case eStates.pre_operand: {
                            if (_current.is_operand) {
                                state=eStates.post_operand;
                            }
                            break;
                        }
                        case eStates.post_operand: {
                            if (_current is Operator) {
                                var op=(Operator)_current;
                                if (op.classification
                                    ==eOperatrClassifictn.infix||op.classification
                                       ==eOperatrClassifictn.function_open) {
                                    state=eStates.pre_operand;
                                }
                            }
                            break;
                        }
                        default: {
                            break;
                        }
                    }
                    if (_current is EofToken) {
                        end_of_input=true;
                    }
                }
                // Drains the remaining operators one at a time. An end-of-input operator popped
                // here is discarded rather than evaluated.
                if (end_of_input) {
                    while (_operators.size()>0) {
                        reduce(false);
                    }
                }
                // Two operands with no operator left to join them are combined by pushing an
                // implicit binary plus and reducing it.
                if (_operands.size()>1) {
                    if (_operands.size()==2) {
                        _operators.push(new Operator_BinaryPlus());
                        reduce(false);
                    } else {
                        // Three or more leftover operands are treated as a failure, and the catch
                        // below logs it.
                        throw new Exception("more than one operand left on stack");
                    }
                }
                if (_operands.size()<1) {
                    throw new Exception("no operands left on stack");
                }
                // The units of the final operand choose the property type. Numeric values are
                // formatted with ByteHelper.NZFormat; strings and colours use the token's chars.
                var v=_operands.peek();
                switch (v.units) {
                    case eUnits.CM: {
                        _property_being_parsed.set(ePropertyType.length_cm,v.value.ToString(ByteHelper.NZFormat));break;
                    }
                    case eUnits.PX: {
                        _property_being_parsed.set(ePropertyType.length_px,v.value.ToString(ByteHelper.NZFormat));break;
                    }
                    case eUnits.EM: {
                        _property_being_parsed.set(ePropertyType.length_em,v.value.ToString(ByteHelper.NZFormat));break;
                    }
                    case eUnits.MM: {
                        _property_being_parsed.set(ePropertyType.length_mm,v.value.ToString(ByteHelper.NZFormat));break;
                    }
                    // Points go through setPts with a "pt" suffix appended, instead of set with a
                    // length type like the other units.
                    case eUnits.PT: {
                        _property_being_parsed.setPts(v.value.ToString(ByteHelper.NZFormat)+"pt");break;
                    }
                    case eUnits.PC: {
                        _property_being_parsed.set(ePropertyType.length_pc,v.value.ToString(ByteHelper.NZFormat));break;
                    }
                    case eUnits.IN: {
                        _property_being_parsed.set(ePropertyType.length_in,v.value.ToString(ByteHelper.NZFormat));break;
                    }
                    // Both unitless and scalar results are stored as a plain number.
                    case eUnits.NONE: case eUnits.SCALAR: {
                        _property_being_parsed.set(ePropertyType.number,v.value.ToString(ByteHelper.NZFormat));break;
                    }
                    case eUnits.MPS: {
                        _property_being_parsed.set(ePropertyType.length_mps,v.value.ToString(ByteHelper.NZFormat));break;
                    }
                    case eUnits.STRING: {
                        _property_being_parsed.set(ePropertyType.strng,v.chars);break;
                    }
                    case eUnits.COLOR: {
                        _property_being_parsed.set(ePropertyType.color,v.chars);break;
                    }
                    // Units not listed here leave the property unset, and only a severe log entry
                    // records it.
                    default: {
                        Logger.getLogger().severe(
                            "Failed to set property, missing units in case statement result.= "+v.units);
                        break;
                    }
                }
            } catch (Exception e) {
                // Every exception, including ParseFailedException, stops here and is logged at
                // info level with the raw expression, so callers never see a parse failure.
                Logger.getLogger().info("error parsing expression "+expr+" ["+e.Message+"]");
            }
        }
    }
}
