/*
 * Builds a PDF FontDescriptor dictionary. Each setter adds or replaces one entry, and render turns
 * the descriptor, plus any embedded TrueType file, into rendered objects. Call render after the
 * setters: it gives the descriptor and the file object numbers before it adds the FontFile2
 * reference, and it emits the descriptor first. Clone copies the embedded file as well.
 */
using System;
using torbera.destinations.pdf.primitives;
using torbera.interfaces;
using xslfo.collections;
using xslfo.renderer;
using xslfo.utils;

namespace torbera.destinations.pdf.fonts
{
   internal class FontDescriptor : PDFDictionary, ICloneable 
   {	
      /**
       * For TTF fonts, we include a FontFile2 entry with the contents of the font.
       */
      private EmbeddedTTFFile embeddedFile_ = null;
      
      public FontDescriptor() : base(0) {
         addEntry(Names.TYPE, Names.NAME_FONTDESCRIPTOR);
      }

      public FontDescriptor(int _number) : base(_number) {
         addEntry(Names.TYPE, Names.NAME_FONTDESCRIPTOR);
      }

      public void setAscent(int n) {
         addEntry(new Name("Ascent"), new PrimitiveInteger(n));
      }

      public void setDescent(int n) {
         addEntry(Names.DESCENT, new PrimitiveInteger(n));
      }

      public void setFontName(Name s) {
         if (s == null) {
            // A null name is replaced by the name unknown, so the FontName entry is always
            // present.
            s = new Name("unknown");
         }
         addEntry(Names.NAME_FONTNAME, s);
      }

      public void setCapHeight(int n) {
         addEntry(Names.CAPHEIGHT, new PrimitiveInteger(n));
      }

      public void setBBox(int[] values) {
         addEntry(Names.NAME_FONTBBOX, new PrimitiveArrayOfInts(values));
      }

      public void setItalicAngle(float d) {
         addEntry(Names.NAME_ITALICANGLE, new PrimitiveInteger(d));
      }

      public void setFlags(int n) {
         addEntry(Names.NAME_FLAGS, new PrimitiveInteger(n));
      }

      public void setStemV(int n) {
         addEntry(Names.NAME_STEMV, new PrimitiveInteger(n));
      }

      public void setFontFile2(EmbeddedTTFFile file) {
         embeddedFile_ = file;
      }
      
      /// <summary>
      /// Declared with new, so this version runs only when it is called through a FontDescriptor
      /// reference, not through the base type.
      /// </summary>
      public new GenericList render(RenderingContext rc) {
         GenericList objects = new GenericList();
         if (getNumber() == 0) {
            setNumber(rc.getNext());
         }
         // Numbers are assigned only while they are still zero, so rendering again reuses the same
         // numbers.
         if ((embeddedFile_ != null) && (embeddedFile_.getNumber() == 0)) {
            embeddedFile_.setNumber(rc.getNext());
         }
         if (embeddedFile_ != null) {
            addEntry(Names.NAME_FONTFILE2, new IndirectReference(embeddedFile_));
         }
         objects.Add(new RenderedObject(rc, this));
         if (embeddedFile_ != null) {
            objects.Add(new RenderedObject(rc, embeddedFile_));
         }
         return objects;
      }
		
      public override Object Clone() {
         // The embedded file is cloned too, so a change to one copy's file does not reach the
         // other.
         FontDescriptor fd = (FontDescriptor)(base.Clone());
         if (embeddedFile_ != null) {
            fd.embeddedFile_ = (EmbeddedTTFFile)embeddedFile_.Clone();
         }
         return fd;
      }
   }
}
