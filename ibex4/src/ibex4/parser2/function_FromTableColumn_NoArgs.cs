/*
 * Evaluates from-table-column with no argument. It takes the name of the property being parsed,
 * finds the table column whose number falls inside the containing cell's column span, and pushes
 * that column's value for the same property. The result starts as the string "auto". Each failure
 * on the way logs a warning and keeps that default: an unknown name, or a missing container, cell,
 * table, column list or matching column. When evaluation completes, one operand is pushed either
 * way.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.logging;
using ibex4.logical;
using ibex4.properties;
using ibex4.utils.helpers;
using System;
namespace ibex4.parser2
{
    internal class Function_FromTableColumn_NoArgs : Operator
    {
        public Function_FromTableColumn_NoArgs()
            : base(eTokenType.FN, eOperatrClassifictn.prefix, 21, "from-table-column")
        {
        }
        public override void evaluate(ShiftReduceParser parser, OperandStack operands)
        {
            String name = null;
            //find the current column name, the current containing cell must be in a table column
            Property propHolder = parser.getPropertyBeingParsed();
            if (propHolder != null)
            {
                name = propHolder.getName();
            }
            // This is the default result for every failure path below.
            Token ret = new Token(eTokenType.STRING, eUnits.STRING, "auto", 0);//use Auto for width);
            // An id of 0 is treated as an unknown property name.
            short enumId = IntHelper.shortFromObject(Ids.nameToId[name]);
            if (enumId == 0)
            {
                Logger.getLogger().warning("cannot parse from-table-column  '" + name + "'");
            }
            else
            {
                ObjectWithAttributes owa = parser.getContainer();
                if (owa == null)
                {
                    Logger.getLogger().warning("cannot parse from-table-column  '" + name + "' - container is null");
                }
                else
                {
                    //this returns the nested most table cell
                    ibex4.formattingobjects.tables.FOTableCell cell = owa.getContainingCell();
                    if (cell == null)
                    {
                        Logger.getLogger().warning("cannot parse from-table-column  '" + name + "' - cannot find containing cell");
                    }
                    else
                    {
                        // A cell can span several columns, so its zero-based low and high numbers
                        // form an inclusive range. For example, a cell covering 2 to 4 matches a
                        // column numbered 3.
                        int myLowCol = cell.getColumnNumberLowestZeroBased();
                        int myHighCol = cell.getColumnNumberHighestZeroBased();
                        //now we know the column number of the container, iterate backwards
                        //through the rows of the table looking for a cell/column to ask
                        //get a table and table iterator...
                        ibex4.formattingobjects.tables.FOTable tbl = cell.getContainingTable();
                        if (tbl == null)
                        {
                            Logger.getLogger().warning("cannot parse from-table-column  '" + name + "' - cannot find containing table");
                        }
                        else
                        {
                            //do we have columns
                            GenericList columns = tbl.getColumns();
                            if (columns == null
                                || columns.empty())
                            {
                                Logger.getLogger().warning("cannot parse from-table-column  '" + name + "' - containing table has no columns");
                            }
                            else
                            {
                                //find a column that fits...
                                ibex4.formattingobjects.tables.FOTableColumn col = null;
                                // Columns are scanned in list order, and the first one whose
                                // zero-based number lies within the cell's range wins. Any later
                                // matches are ignored.
                                foreach (ibex4.formattingobjects.tables.FOTableColumn thisCol in columns)
                                {
                                    int corc = ((ibex4.formattingobjects.tables.FOTableColumn)thisCol).getCorrectColumnNumberZeroBased();
                                    if (corc >= myLowCol
                                        && corc <= myHighCol)
                                    {
                                        //found it...
                                        col = thisCol;
                                        break;
                                    }
                                }
                                // If no column number falls inside the cell's range, the warning
                                // includes that range to help trace the mismatch.
                                if (col == null)
                                {
                                    Logger.getLogger().warning("cannot parse from-table-column  '" +  name + "' - cell is column# " + myLowCol + "-" + myHighCol + " cannot find matching column");
                                }
                                else
                                {
                                    Property prop = col.get(enumId);
                                    // The column's property is resolved against the container, not
                                    // the column, and then turned into a token.
                                    ret = makeTokenFromProperty(prop, owa, prop.getString(owa));
                                }
                            }
                        }
                    }
                }
            }
            // Marking the token as an operand lets the parser treat it as a value rather than as
            // an operator.
            ret.is_operand = true;
            operands.push(ret);
        }
    }
}
