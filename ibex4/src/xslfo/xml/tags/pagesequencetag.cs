using System;
using torbera.logging;
using torbera.exceptions;
using xslfo.collections;
using xslfo.logical;
using xslfo.layout.footnotes;
using xslfo.utils;
using xslfo.masters;

namespace xslfo.xml.tags {

    internal class PageSequenceTag : Tag {

        public override void start(XMLContext context, GenericMap attrs) {
            // The clone is taken before the previous sequence is ended, so the new one starts from
            // the attributes as they arrived.
            GenericMap attrsCloneForNextStaticContent = (GenericMap)attrs.Clone();
            endPreviousPageSequence(context, attrs);
            startPageSequence(context, attrsCloneForNextStaticContent);
        }

        private void startPageSequence(XMLContext context, GenericMap attrs) {
            // master-name is accepted as a fallback with a warning; with neither attribute the
            // parse stops.
            String mastername = attrs.getString("master-reference");
            if (mastername == null) {
                mastername = attrs.getString("master-name");
                if (mastername == null) {
                    throw new TORBERAException("fo:page-sequence has no master-reference attribute");
                } else {  // I guess we could just silently deal with this situation - we have not recorded 
                    //any serious bugs as yet because there is no layout for master-name - the application will 
                    //fail to find any corresponding page-master
                    //hence the warning instead of throwing an exception that does not mirror the behaviour of the //application.
                    Logger.getLogger().warning("fo:page-sequence has no master-reference attribute, using master-name");
                }
            }
            // get the pagemaster for this page sequence
            InternalFODocument doc = context.document;
            doc.getPageMasters();
            GenericMap masters = doc.getPageMasters();
            AbstractPageMaster p = (AbstractPageMaster)masters[mastername];
            if (p == null) {
                throw new Exception(context.getXMLLocation() + " fo:page-sequence has master-reference attribute '" + mastername + "' which does not exist");
            }
            // The master is reset so each page sequence starts from its first page position.
            p.reset();
            PageSequence ps = new PageSequence(context.rc);
            ps.setProperties_ZOrder_Parent(attrs, context);
            ps.setPageMaster(p);
            context.push(ps);
            // The assembler gets the new sequence only after it is on the context stack.
            context.saxloaderimpl.setCurrentPageSequenceInAssember(ps);
        }
        public override void end(XMLContext context) {
            Object peeked = context.peek();
            // Ending needs the page sequence on top of the stack; anything else means broken
            // nesting and stops the parse.
            if (!(peeked is PageSequence)) {
                if (peeked is ObjectWithAttributes) {
                    ObjectWithAttributes o = (ObjectWithAttributes)peeked;
                    o.getXMLLocation();
                }
                String msg = "error in XML, expected a PageSequence but did not find one, cannot continue";
                Logger.getLogger().severe(msg);
                throw new TORBERAException(msg);
            }
        }
    }
}
