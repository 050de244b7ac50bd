using System.Text;

namespace ibex4.xml
{
    /// <summary>
    /// Summary description for JavascriptCodeBlock.
    /// </summary>
    class JavascriptCodeBlock
    {
        /// <summary>
        /// Collects script text as it is read in.
        /// </summary>
        public StringBuilder code = new StringBuilder();
    }
}
