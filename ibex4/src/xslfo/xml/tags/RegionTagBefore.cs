/*
 * Region tag variant that defaults to the before region name and uses index 0.
 */
namespace xslfo.xml.tags
{
    using xslfo.constants;

    internal class RegionTagBefore : RegionTag
    {

        internal override string getDefaultName()
        {
            return RegionNames.XSL_REGION_BEFORE;
        }

        internal override int getIndex()
        {
            return 0;
        }
    }
}
