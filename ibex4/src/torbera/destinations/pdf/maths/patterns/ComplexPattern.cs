/*
 * Common base for PDF pattern dictionaries. Subclasses set the protected fields in their
 * constructors and add their own entries in addChildEntries. writeAsPDF calls addChildEntries
 * after adding Type Pattern and before the base class writes the dictionary.
 */
using System;
using System.Text;
using torbera.destinations.pdf.maths.shading;
using torbera.destinations.pdf.primitives;
using xslfo.collections;
using xslfo.renderer;

namespace torbera.destinations.pdf.maths.patterns {

   abstract class ComplexPattern : MathObject
   {
      protected int _patternType = PatternTypes.SMOOTH_SHADING;
      protected int _paintType = 2;
      protected int _tilingType = 1;
      protected ResourcesDictionary _resources;
      protected GenericList _bbox;
      protected double _xStep = -1;
      protected double _yStep = -1;
      protected AbstractShadingPattern _shading;
      protected GenericList _xUID;
      protected GenericList _matrix;
      protected StringBuilder _patternDataStream;

      protected ComplexPattern(){
         
      }

      protected abstract void addChildEntries(RenderingContext rc);

      /// <summary>
      /// Lowercase cs/scn select the pattern for filling and uppercase CS/SCN select it for
      /// stroking; the pattern name comes from MathObject.
      /// </summary>
      public String getInvocationInstruction(bool fillNotStroke)
      {
         if (fillNotStroke)
         {
            return "/Pattern cs /" + getName() + " scn \n";
         }
         return "/Pattern CS /" + getName() + " SCN \n";
      }

      public override void writeAsPDF(RenderingContext rc)
      {
         addEntry(Names.TYPE, Names.PATTERN);
         addChildEntries(rc);
         base.writeAsPDF(rc);
      }
   }
}
