/*
 * Copies every element of one GenericList onto the end of another, or every entry of one
 * GenericMap into another. The private constructor leaves only the static methods usable.
 */
using System.Collections;
using ibex4.collections;

namespace ibex4.utils.helpers
{
   internal class ListHelper
   {
      private ListHelper()
      {
      }

      public static void addAll( GenericList addee, GenericList source )
      {
         System.Collections.IEnumerator e = source.GetEnumerator();
         while ( e.MoveNext() )
         {
            addee.push_back( e.Current );
         }
      }

      public static void addAll( GenericMap addee, GenericMap source )
      {
         foreach ( DictionaryEntry o in source )
         {
            // Indexer assignment replaces the value of a key already present in addee instead of
            // adding a duplicate.
            addee[o.Key] = o.Value;
         }
      }
   }
}
