/*
 * Start handler for fo:page-sequence-master. It refuses the element outside fo:layout-master-set
 * or without master-name, both by throwing. Otherwise it builds a PageSequenceMaster from the
 * attributes, registers it with the loader's page masters, and pushes it so that nested elements
 * attach to it.
 */
using System;
using torbera.exceptions;
using torbera.logging;
using xslfo.collections;
using xslfo.constants;
using xslfo.logical;
using xslfo.masters;
using xslfo.renderer;
using xslfo.utils;

namespace xslfo.xml.tags {

    /// <summary> Handles the fo:page-sequence-master element, which must occur
    /// inside fo:layout-master-set.
    /// </summary>

    internal class PageSequenceMasterTag : Tag {
        public override void start(XMLContext context, GenericMap attrs) {

            if (!context.saxloaderimpl.getInLayoutMasterSet()) {
                throw new TORBERAException("found fo:page-sequence-master element not inside fo:layout-master-set element ");
            }
            String name = attrs.getString("master-name");
            if (name == null) {
                // The XML location is prefixed so that the error points at the offending element.
                throw new TORBERAException(context.getXMLLocation() + " fo:page-sequence-master is missing master-name");
            }

            PageSequenceMaster m = new PageSequenceMaster(context.rc, name);
            m.createProperties(context, attrs);

            // Registration comes before the push, so the master is already known when its children
            // are read.
            context.saxloaderimpl.addPageMaster(m);
            context.push(m);

        }
    }
}
