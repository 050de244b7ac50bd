/*
 * Collects indirect references, or stubs that stand in for them, and writes them as one PDF array.
 * The array is the entries in square brackets, separated by single spaces. A line break follows
 * the entries at indices 12, 24, 36 and so on, so a long array spans several lines.
 */
using ibex4.collections;
using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.destinations.pdf.primitives
{
   /// <summary>Many primitives are lists of indirect references, this class alows
   /// lazy evaluation of the object number.
   ///</summary>
   internal class ListOfIndirectReferences:
      Primitive
   {
      /// <summary>
      /// Holds only what the two add overloads push, in insertion order, which is also the order
      /// they are written.
      /// </summary>
      private GenericList data = new GenericList();

      public void add( IndirectReference reference )
      {
         data.push_back( reference );
      }

      public void add( IndirectReferenceStub reference )
      {
         data.push_back( reference );
      }

      /// <summary>
      /// Returns the number of entries added so far; duplicates count once per add.
      /// </summary>
      public long size()
      {
         return data.Count;
      }

      public override void writeAsPDF( RenderingContext rc )
      {
         rc.openSquare();
         for ( int i = 0; i < data.Count; i++ )
         {
            if ( i > 0 )
            {
               rc.space();
            }
            // The cast relies on every stored entry being writeable as PDF, which holds only while
            // entries come in through the add overloads.
            IWriteableAsPDF i2 = (IWriteableAsPDF)data[i];
            i2.writeAsPDF( rc );
            // With 30 entries, breaks come after indices 12 and 24. The break is written after the
            // entry, so the space before the next entry starts the new line.
            if ( i != 0 && i % 12 == 0 )
            {
               rc.cr();
            }
         }
         rc.closeSquare();
      }
   }
}
