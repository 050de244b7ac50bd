/*
 * Base for named PDF dictionaries with streams. Each instance gets a generated resource name, and
 * subclasses use the appendArray helpers to turn float, bool or list values into array entries.
 * The static arrays hold the shared constants {0,1}, {false,false} and {true,true}, which the
 * static constructor fills in.
 */
using System;
using System.Text;
using torbera.destinations.pdf.primitives;
using xslfo.collections;
using xslfo.utils.helpers;

namespace torbera.destinations.pdf.maths.shading {

   internal abstract class MathObject : PDFDictionaryWithStream, torbera.interfaces.ANamedPDFObject
   {
      protected static float[] ZERO_ONE = new float[2];
      protected static bool[] FALSE_FALSE = new bool[2];
      protected static bool[] TRUE_TRUE = new bool[2];

      private String _name;
      /// <summary>
      /// Counter behind the generated names, shared by every MathObject instance.
      /// </summary>
      private static int _nameSeed = 0;

      static MathObject()
      {
         ZERO_ONE[0] = 0;
         ZERO_ONE[1] = 1;
         FALSE_FALSE[0] = false;
         FALSE_FALSE[1] = false;
         TRUE_TRUE[0] = true;
         TRUE_TRUE[1] = true;
      }

      /// <summary>
      /// Each name is "MO" plus the counter. After "MO10000" the counter becomes 10001, which
      /// exceeds 10000 and is reset, so the next name is "MO0" and names start to repeat after
      /// 10001 objects.
      /// </summary>
      public MathObject() : base(0)
      {
         StringBuilder seed = new StringBuilder("MO");
         seed.Append(_nameSeed++);
         if (_nameSeed > 10000)
         {
            _nameSeed = 0;
         }
         _name = seed.ToString();
      }

      public String getName()
      {
         return _name;
      }


      protected void appendArray(Name name, float[] values)
      {
         if (values == null) return;
         addEntry(name, new PrimitiveArrayOfFloats(values));
      }

      protected void appendArray(Name name, bool[] values)
      {
         if (values == null) return;
         addEntry(name, new PrimitiveArrayOfBooleans(values));
      }


      /// <summary>
      /// Each list item is converted through DoubleHelper and narrowed to float, in list order; an
      /// empty list gives an empty array entry.
      /// </summary>
      protected void appendArray(Name name, GenericList list)
      {
         if (list == null) return;
         int size = list.size();
         float[] floats = new float[size];
         int count = 0;
         foreach(Object item in list)
         {
            double d = DoubleHelper.doubleFromObject(item);
            floats[count++] = (float) d;
         }
         appendArray(name, floats);
      }

      /// <summary>
      /// Works like the list overload above but converts each item through BooleanHelper.
      /// </summary>
      protected void appendArrayBoolean(Name name, GenericList list)
      {
         if (list == null) return;
         int size = list.size();
         bool[] bools = new bool[size];
         int count = 0;
         foreach(Object item in list)
         {
            bool d = BooleanHelper.boolFromObject(item);
            bools[count++] = d;
         }
         appendArray(name, bools);
      }
   }
}
