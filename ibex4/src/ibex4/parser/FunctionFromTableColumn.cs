/*
 * Evaluates the from-table-column() function. It takes a property name from the operand stack, or
 * from the property being parsed when the stack is empty, and looks that property up on the table
 * column the current cell sits in. The search runs from the parser's container to its containing
 * cell, then to the cell's zero-based column range and its table, and finally through the table's
 * columns to the first one inside that range. Each failed step logs a warning and keeps the
 * default result, a STRING token reading "auto". The result is pushed back as an operand on every
 * path.
 */
using System;
using ibex4.parser;
using ibex4.interfaces;
using ibex4.renderer;
using ibex4.fonts;
using ibex4.formattingobjects;
using ibex4;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.collections;
using ibex4.utils;
using System.Collections;
using ibex4.logical;
using ibex4.logging;
using ibex4.properties;
using ibex4.utils.helpers;
using ibex4.regularex;

namespace ibex4.parser {
internal class FunctionFromTableColumn:SRFunctionToken {
		
	public FunctionFromTableColumn() : base() {
		this.group = TokenGroup.prefix;
		this.type = eTokenType.FN_FROM_TABLE_COLUMN;
		this.precedence = 5;
		this.chars = "from-table-column";
	}
	
	
	/// <summary>
	/// takes the named property (or the property being parsed) from the
	/// table column that the containing cell belongs to
	/// </summary>
    /// <param name="operands">operands is a Stack with SRTokens</param>
	public override void evaluate(ShiftReduceParser parser, Stack operands) {
		String colheading = null;
			// With no argument, the function means the property currently being parsed, so that
			// property's own name is used.
			if(operands.Count<1) {
					Property prop = parser.getPropertyBeingParsed();
					if(prop!=null) {
							colheading = prop.getName();
						}
				} else {
					SRToken t = (SRToken)operands.Pop();
					if(t.chars==null) {
							Logger.getLogger().warning("cannot parse from-table-column '"
									 + t.chars + "' - parent property name is null");
						} else {
							// One leading quote and one trailing quote are stripped independently,
							// so 'x' and "x" both become x, and a token with only one quote loses
							// just that one.
							if(t.chars.StartsWith("'") || t.chars.StartsWith("\"")) {
									t.chars = t.chars.Substring(1, (t.chars.Length - 1));
								}
							if(t.chars.EndsWith("'") || t.chars.EndsWith("\"")) {
									t.chars = t.chars.Substring(0, ((t.chars.Length - 1)));
								}
							colheading = t.chars;
						}
				}
			// This default is the result for every failure path; only a matching column replaces
			// it.
			SRToken result = new SRToken(eTokenType.STRING,
				eUnits.STRING, "auto", ((float)0));
			// A zero id ends the search with a warning, and none of the container, cell or table
			// steps run.
			short propid = IntHelper.shortFromObject(Ids.nameToId
                [colheading]);
			if(propid==0) {
					Logger.getLogger().warning("cannot parse from-table-column  '"
						 + colheading + "'");
				} else {
					ObjectWithAttributes container = parser.getContainer();
					if(container==null) {
							Logger.getLogger().warning("cannot parse from-table-column  '"
									 + colheading + "' - container is null");
						} else {
							/**
					* 1. find the cell context
					* 2. find the column number(s) from the cell context
					*/
							FOTableCell askingElem = container.getContainingCell();
							if(askingElem==null) {
									Logger.getLogger().warning("cannot parse from-table-column  '"
											 + colheading + "' - cannot find containing cell");
								} else {
									int colNumberLowest = askingElem.getColumnNumberLowestZeroBased();
									int colNumberHighest = askingElem.getColumnNumberHighestZeroBased();
									FOTable tableasking = askingElem.getContainingTable();
									if(tableasking==null) {
											Logger.getLogger().warning("cannot parse from-table-column  '"
												 + colheading + "' - cannot find containing table");
										} else {
											GenericList cols = tableasking.getColumns();
											if(cols==null || cols.empty()) {
													Logger.getLogger().warning("cannot parse from-table-column  '"
														 + colheading + "' - containing table has no columns");
												} else {
													FOTableColumn col = null;
													// Columns are scanned in list order, and the first
													// one whose zero-based number falls inside the
													// cell's span wins. For a cell spanning columns 2 to
													// 3, a column numbered 3 that is listed before one
													// numbered 2 is the one chosen.
													foreach(FOTableColumn c in cols) {								
															
														int x=c.getCorrectColumnNumberZeroBased();
														if (x>=colNumberLowest && x<=colNumberHighest) {
															col = c;
															break;
														}
														
													}
													if(col==null) {
															Logger.getLogger().warning("cannot parse from-table-column  '"
																 + colheading + "' - cell is column# " + colNumberLowest
																 + "-" + colNumberHighest + " cannot find matching column");
														} else {
															Property prop = col.get(propid);
															// The found column supplies the property, and its
															// string value is computed in the container's
															// context before being turned into a token.
															result = makeTokenFromProperty(prop,
																container, prop.getString(container));
														}
												}	// cols not empty
										} // has table
								} // has cell
						}	// has container
				}
			// The group is set here on every path, so the pushed value is always marked as an
			// operand for the parser.
			result.group = TokenGroup.operand;
			operands.Push(result);
		}
}

}
