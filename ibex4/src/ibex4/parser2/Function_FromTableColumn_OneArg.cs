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
	//actually, the grammar doesnt allow for pname
	//this will be the prop
	internal class Function_FromTableColumn_OneArg : Operator
	{
		/// <summary>
		/// Evaluates from-table-column(name), stripping one pair of quotes from the argument and
		/// reading that property from the column covering the containing cell.
		/// </summary>
		public Function_FromTableColumn_OneArg() : base(eTokenType.FN, eOperatrClassifictn.prefix, 21, "from-table-column")
		{ }
		
		public override void evaluate(ShiftReduceParser parser, OperandStack operands)
		{
            String name = null;
			if (operands.size() < 1)
			{
				// Unlike the other failures here, a missing operand throws instead of falling back
				// to "auto".
				throw new IbexException("Missing argument for from-table-column function");
			}
			Token obj = operands.pop();
			if (obj.chars == null)
			{
				Logger.getLogger().warning("cannot parse from-table-column '" + obj.chars + "' - parent property name is null");
			}
			else
			{
				//could be quoted
				if (obj.chars.StartsWith("'")
					|| obj.chars.StartsWith("\""))
				{
					// Removes a single leading quote; the trailing quote is handled independently,
					// so the two quotes do not have to match.
					obj.chars  = obj.chars.Substring(1, obj.chars.Length - 1);
				}
				if (obj.chars.EndsWith("'")
					|| obj.chars.EndsWith("\""))
				{
					obj.chars  = obj.chars.Substring(0, obj.chars.Length - 1);
				}
				name = obj.chars;
			}
			
			// "auto" is pushed on every failure path, including a null argument, for which name
			// stays null.
			Token ret = new Token(eTokenType.STRING, eUnits.STRING, "auto", 0);//use Auto for width);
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
						//we want the column at the level of the cell
						//if the cell is the containing cell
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
								// The columns are scanned in list order and the first one that
								// falls inside the cell's span is used.
								foreach(ibex4.formattingobjects.tables.FOTableColumn thisCol in columns)
								{
									int corc = ((ibex4.formattingobjects.tables.FOTableColumn) thisCol).getCorrectColumnNumberZeroBased();
									if (corc >= myLowCol
										&& corc <= myHighCol)
									{
										//found it...
										col = thisCol;
										break;
									}
								}
                                if (col == null)
                                {
                                    Logger.getLogger().warning("cannot parse from-table-column  '" + name + "' - cell is column# " + myLowCol + "-" + myHighCol + " cannot find matching column");
                                }
                                else
                                {
                                    Property prop = col.get(enumId);
                                    // Unlike the no-argument form, a null property keeps "auto"
                                    // rather than being dereferenced.
                                    if (prop != null)
                                    {
                                        ret = makeTokenFromProperty(prop, owa, prop.getString(owa));
                                    }
                                }
							}
						}
					}
				}
			}
			ret.is_operand = true;
			operands.push(ret);
		}
	}
}
