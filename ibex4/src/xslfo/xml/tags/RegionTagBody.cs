/*
 * Region tag variant that defaults to the body region name and uses index 4.
 */
namespace xslfo.xml.tags
{
    using xslfo.constants;
    
    internal class RegionTagBody : RegionTag
    {
        internal override string getDefaultName()
        {
            return RegionNames.XSL_REGION_BODY;
        }

        internal override int getIndex()
        {
            return 4;
        }
    }
}
