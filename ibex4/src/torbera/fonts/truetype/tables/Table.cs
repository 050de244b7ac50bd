using System.Runtime.CompilerServices;

namespace torbera.fonts.truetype.tables
{
    using Files = xslfo.utils.Files;

    /**
    The Table is the basis for all((!) most) TrueType tables.  Each particular
   object of type Table is an abstract representation of the associated table with
   which all types have common structure (as specified somewhat below).
   */

    internal class Table
    {
    }
}
