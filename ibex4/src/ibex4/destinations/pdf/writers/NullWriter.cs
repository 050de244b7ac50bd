using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.interfaces;

namespace ibex4.destinations.pdf.writers {
    /// <summary>
    /// Simply does Nothing, because the object being given this IPDFWriter doesn't
    /// output at this stage.
    ///<p>
    ///<b>If this kind of object should be output at this time,
    ///a writer should be written for it</b>
    ///</p> 
    /// </summary>
    internal class NullWriter : IPDFWriter {
        static NullWriter _instance = new NullWriter();
        private NullWriter() {}

        public static NullWriter getInstance() {
            return _instance;
        }

        /// <summary>
        /// Writes nothing, so types mapped to this writer produce no PDF output at this stage.
        /// </summary>
        public void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, Object obj, bool add_objects, epass_type pass_type) {
        }
    }//NullWriter
}
