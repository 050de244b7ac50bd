/*
 * Handles the start of an fo:simple-page-master element. It checks that the element sits inside
 * fo:layout-master-set and has a master-name, then creates the page master, registers it and
 * pushes it onto the context stack.
 */
namespace xslfo.xml.tags {
    using System;
    using xslfo.masters;
    using xslfo.collections;
    using torbera.exceptions;
    using xslfo.utils;
    using xslfo.logical; /// <summary>
    /// <p>
    /// Implements functionality for the &lt;fo:simple-page-master>
    /// tag.
    /// </p>
    /// </summary>
    /// <seealso cref="xslfo.xml.tags.Tag">Tag</seealso>
    class SimplePageMasterTag : Tag {
        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override void start(XMLContext context, GenericMap attrs) {
            if ((!context.saxloaderimpl.getInLayoutMasterSet())) {
                throw new TORBERAException((context.getXMLLocation() + " found fo:simple-page-master element not inside fo:layout-master-set element "));
            }
            String name = attrs.getString("master-name");
            // A missing master-name throws a plain Exception rather than a TORBERAException.
            if (name == null) {
                throw new Exception("fo:simple-page-masteris missing master-name");
            }
            SimplePageMaster page = new SimplePageMaster(context.rc, name);
            page.createProperties(context , attrs);
            // The z-order is taken from the current element nesting depth.
            page.area_zOrder = context.getDepth();
            context.saxloaderimpl.addPageMaster(page);
            // Pushed after registration, so it is what context.peek returns next.
            context.push(page);
        }
    }
}
