using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.interfaces;
using ibex4.logical;

namespace ibex4.destinations.pdf.writers
{   
    /// <summary>
    /// Implementation of IPDFWriter for FORoot
    /// </summary>
    internal class PDFRootWriter : IDCollector, IPDFWriter
    {
        /// <summary>
        /// Collects the ids and index keys of the document root
        /// </summary>
        public void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, Object obj, bool add_objects, epass_type pass_type) {
            // Only collects ids and index keys; nothing is drawn for the root.
            if (!(obj is FODocument_Implementation)) {
                return;
            }
            FODocument_Implementation foroot = (FODocument_Implementation)obj;
            if (foroot == null) {
                return;
            }
            collectIdsAndIndexKeys(adapter, stack, tstack, foroot, add_objects);
        }//PDFRootWriter.write
   
    }//PDFRootWriter
}
