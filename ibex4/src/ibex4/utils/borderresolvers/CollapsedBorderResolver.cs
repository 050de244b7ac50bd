/*
 * Declares the step that resolves collapsed table borders for one row, given the rows, the table's
 * header and footer, and whether the row's body is the first or last.
 */
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
namespace ibex4.utils.borderresolvers
{
    abstract class CollapsedBorderResolver
    {
        public abstract void collapse(GListBase<FOTableRow> rows, int row_index, FOTableHeader header, FOTableFooter footer, bool is_first_body, bool is_last_body);
    }
}
