/*
 * Holds one word's counts of ASCII, Unicode and soft hyphens. ZERO is a shared instance whose
 * counts are all zero.
 */
namespace ibex4.formattingobjects.inline
{
    class HyphenCounts
    {
       public static HyphenCounts ZERO = new HyphenCounts();
        public int ascii;
        public int unicode;
        public int soft;

        public bool getHasAnyHyphens()
        {
            return ascii + unicode + soft > 0;
        }
    }
}
