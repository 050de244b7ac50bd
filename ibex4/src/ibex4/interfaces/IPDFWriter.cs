/*
 * Writes an object to PDF through an adapter, using the area and transformation stacks and the
 * current pass type.
 */
using ibex4.collections;
using ibex4.utils;
using ibex4.destinations;
using ibex4.constants;
using ibex4.renderer;

namespace ibex4.interfaces {
    interface IPDFWriter {
		void write(WriterAdapter adapter,
						AreaStack stack,
						TransformationStack tstack,
						object obj,
						bool add_objects, 
						epass_type pass_type);
	}
}
