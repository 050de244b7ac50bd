/*
 * Region tag variant that defaults to the start region name and registers at index 2.
 */
namespace xslfo.xml.tags
{
    using xslfo.constants;
    
    internal class RegionTagStart : RegionTag
    {
        internal override string getDefaultName()
        {
            return RegionNames.XSL_REGION_START;
        }

        internal override int getIndex()
        {
            return 2;
        }

    }
}
