/*
 * Keeps a static lookup of the accepted region names, with each name registered as both key and
 * value. Callers can test a name against it or get all accepted names as one comma-separated
 * string.
 */
namespace xslfo.masters
{
    using System.Collections;
    using System.Text;

    using xslfo.collections;
    using xslfo.constants;
    using xslfo.logical;
    using xslfo.renderer;

    internal class RegionTemplateInPageMaster : ObjectWithAttributes
    {
        public static GenericMap _names;

        /// <summary>
        /// Filled once before first use; a name is valid only if one of these seven assignments
        /// added it.
        /// </summary>
        static RegionTemplateInPageMaster()
        {
            _names = new GenericMap();
            _names[RegionNames.XSL_REGION_BODY] = RegionNames.XSL_REGION_BODY;
            _names[RegionNames.XSL_REGION_BEFORE] = RegionNames.XSL_REGION_BEFORE;
            _names[RegionNames.XSL_REGION_AFTER] = RegionNames.XSL_REGION_AFTER;
            _names[RegionNames.XSL_REGION_START] = RegionNames.XSL_REGION_START;
            _names[RegionNames.XSL_REGION_END] = RegionNames.XSL_REGION_END;
            _names[RegionNames.XSL_FOOTNOTE_SEPARATOR] = RegionNames.XSL_FOOTNOTE_SEPARATOR;
            _names[RegionNames.XSL_BEFORE_FLOAT_SEPARATOR] = RegionNames.XSL_BEFORE_FLOAT_SEPARATOR;
        
        }
        public RegionTemplateInPageMaster(RenderingContext rc)
            : base(rc)
        {
        }

        /// <summary>
        /// A name passes when the lookup yields a non-null value, which holds for every registered
        /// name because each maps to itself.
        /// </summary>
        public static bool isValidRegionName(string name)
        {
            return _names[name] != null;
        }

        public static string getAllValid()
        {
            StringBuilder all = new StringBuilder();
            foreach (DictionaryEntry de in _names)
            {
                // The separator goes only between entries: names a and b give "a,b", with no
                // trailing comma and no spaces.
                if (all.Length > 0) all.Append(",");
                all.Append(de.Key);
            }
            return all.ToString();
        }

    }
}
