/*
 * Handles the start of a region element inside a simple page master. It checks the enclosing
 * object, fills in a default region-name, builds a region template from the attributes and
 * registers it with the page master at the subclass's index. Finally it pushes the template onto
 * the context stack.
 */
namespace xslfo.xml.tags
{
    using torbera.exceptions;

    using xslfo.utils;
    using xslfo.masters;
    using xslfo.collections;

    internal abstract class RegionTag : Tag
    {
        internal abstract string getDefaultName();

        internal abstract int getIndex();

        public override void start(XMLContext context, GenericMap attrs)
        {
            object o = context.peek();
            if (!(o is SimplePageMaster))
            {
                throw new TORBERAException(context.getXMLLocation()+" Found region-* element not inside a fo:simple-page-master element");
            }
            SimplePageMaster pm = (SimplePageMaster)o;
            // region-name is not required: if not found in attribute set it to the default
            // name (region-body, etc.)
            string name = attrs.getString("region-name");
            if (name == null)
            {
                name = getDefaultName();
                // Written back into attrs, which are then passed to the new template's property
                // setup below.
                attrs.setString("region-name", name);
            }
            RegionTemplateInPageMaster region = new RegionTemplateInPageMaster(context.rc);
            region.setProperties_ZOrder_Parent(attrs, context);
            pm.addRegion(getIndex(), region);
            context.push(region);
        }
    }
}
