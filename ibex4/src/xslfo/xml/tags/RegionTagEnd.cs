/*
 * Region tag variant that defaults to the end region name and uses index 3.
 */
namespace xslfo.xml.tags
{
    using xslfo.constants;
    
    internal class RegionTagEnd : RegionTag
    {
        internal override string getDefaultName()
        {
            return RegionNames.XSL_REGION_END;
        }

        internal override int getIndex()
        {
            return 3;
        }
    }
}
