/*
 * Handles fo:single-page-master-reference. It requires a master-reference attribute and a
 * PageSequenceMaster at the top of the context stack, then appends a new SinglePageMasterReference
 * to that master and pushes it.
 */
namespace xslfo.xml.tags {
    using System;
    using torbera.logging;
    using xslfo.collections;
    using xslfo.masters;
    using torbera.exceptions;
    using xslfo.logical;
    using xslfo.renderer;
    using xslfo.utils;

    /// <summary>
    /// <p>
    /// Implements fo:single-page-master-reference
    /// tag's functionality
    /// </p>
    /// </summary>
    /// <seealso cref="xslfo.xml.tags.Tag">Tag</seealso>
    class SinglePageMasterReferenceTag : Tag {
        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override void start(XMLContext context, GenericMap attrs) {
            // The attribute is checked before the parent, so a misplaced element that also lacks
            // master-reference reports the missing attribute.
            String name = attrs.getString("master-reference");
            if (name == null) {
                throw new Exception("fo:single-page-master-reference is missing master-reference");
            }
            Object o = context.peek();
            if ((!(o is PageSequenceMaster))) {
                throw new TORBERAException(context.getXMLLocation() + " Found fo:single-page-master-reference not contained in a fo:page-sequence-master");
            }
            PageSequenceMaster pageSequenceMaster = (PageSequenceMaster)o;
            SinglePageMasterReference singlePageMasterReference = new SinglePageMasterReference(context.rc);
            singlePageMasterReference.createProperties(context, attrs);
            // Appended in document order, which is the order in which the master gives out pages
            // from its subsequences; addSubsequence also records the master as the container.
            pageSequenceMaster.addSubsequence(singlePageMasterReference);
            // Pushed onto the context stack above the master, so it is what context.peek returns
            // next.
            context.push(singlePageMasterReference);
        }
    }
}
