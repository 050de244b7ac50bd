/*
 * Provides two sort orders. AnnotationComparer puts annotations in descending order of getMaxY,
 * and CellByStartColumnComparer puts table cells in ascending order of their zero-based lowest
 * column.
 */
using ibex4.constants;
using System.Collections;
using System.Collections.Generic;

namespace ibex4.utils
{
    internal class AnnotationComparer : IComparer
    {
        /// <summary>
        /// Arguments that are not annotations compare as equal. Example: maxY values 500 and 300
        /// give 300 - 500 = -200, so the annotation with 500 sorts first.
        /// </summary>
        public int Compare(object o1, object o2)
        {
            if (object.ReferenceEquals(o1, o2))
            {
                return 0;
            }
            int res = 0;
            destinations.pdf.Annotation A = o1 as destinations.pdf.Annotation;
            destinations.pdf.Annotation B = o2 as destinations.pdf.Annotation;
            if (A == null || B == null)
            {
                return res;
            }

            return B.getMaxY() - A.getMaxY();
        }
    }

    internal class CellByStartColumnComparer : IComparer<formattingobjects.tables.FOTableCell>
    {
        public int Compare(ibex4.formattingobjects.tables.FOTableCell o1, ibex4.formattingobjects.tables.FOTableCell o2)
        {
            if (object.ReferenceEquals(o1,o2))
            {
                return 0;
            }
            // Example: cells starting at columns 3 and 1 give 2, so the column-1 cell sorts first.
            return o1.getColumnNumberLowestZeroBased() - o2.getColumnNumberLowestZeroBased();
        }

    }
}
