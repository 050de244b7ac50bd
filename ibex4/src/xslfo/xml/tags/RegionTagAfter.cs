/*
 * Region tag variant that defaults to the after region name and registers the template at index 1.
 */
namespace xslfo.xml.tags
{
    using xslfo.constants;
    
    internal class RegionTagAfter : RegionTag
    {
        internal override string getDefaultName()
        {
            return RegionNames.XSL_REGION_AFTER;
        }

        internal override int getIndex()
        {
            return 1;
        }

    }
}
