/*
 * Declares one write operation taking a writer adapter, transformation stack, logical image, its
 * image block and an add_objects flag.
 */
using ibex4.destinations;
using ibex4.collections;
using ibex4.logical;
using ibex4.logical.blocks;

namespace ibex4.interfaces {
  ///<summary>
  ///<para>Operand for images.</para>
  ///</summary>
  interface IPDFImageInvocationWriter {
    
    void write(WriterAdapter adapter, TransformationStack tstack, LogicalImage image, ImageBlock block, bool add_objects);
  }
}
