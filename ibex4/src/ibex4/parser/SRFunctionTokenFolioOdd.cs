/*
 * Prefix function token for folio-odd. On evaluation it pushes a scalar number token that depends
 * on the logical page number of the container being parsed.
 */
using System.Collections;
using ibex4.constants;
using ibex4.utils.helpers;

namespace ibex4.parser
{
    internal class SRFunctionTokenFolioOdd : SRFunctionToken
    {
        public SRFunctionTokenFolioOdd()
        {
            group= TokenGroup.prefix;
            type= eTokenType.FN_FOLIO_ODD;
            precedence= 5;
            chars = "folio-odd";
        }

        public override void evaluate(ShiftReduceParser parser, Stack operands)
        {
            bool isOdd = false;
            logical.ObjectWithAttributes container = parser.getContainer();
            if (container != null)
            {
                renderer.RenderingContext rc = container.getRC();
                if (rc != null)
                {
                    int p = rc.getLogicalPageNumber();
                    // An even logical page number sets isOdd. The result is then 0 for even pages
                    // and 1 for odd pages, and also 1 when there is no container or rendering
                    // context. Page 4 gives 0 and page 5 gives 1.
                    if (0 == (p%2))
                    {
                        isOdd = true;
                    }
                }
            }          

            int ansval=1;
            if (isOdd) ansval=0;
            // The token's text records the computed value, for example folio-odd(0), and the value
            // is stored as a float scalar.
            SRToken token = new SRToken(eTokenType.NUMBER, eUnits.SCALAR,"folio-odd(" + ansval + ")", (float)ansval );
            operands.Push(token);
        }
    }
}
