/*
 * Builds a PDF Type0 font dictionary with Identity-H encoding around one CIDFontType2 descendant
 * made from a logical composite font. setTTFFile gives the in-memory TrueType file to both this
 * object and the descendant, and subset later passes the stored file back to the descendant.
 * render completes the dictionary at output time by filling in the name, base font, ToUnicode CMap
 * and DescendantFonts entries. It returns the CMap, the descendant's objects and this dictionary
 * for writing. The base font name and character translation both come from the descendant.
 */
using System;
using torbera.destinations.pdf.primitives;
using torbera.fonts;
using torbera.interfaces;
using xslfo.collections;
using xslfo.renderer;
using xslfo.utils.helpers;

namespace torbera.destinations.pdf.fonts {

   internal class CompositeFont : KernedFont, IWriteable, System.ICloneable, IUnicodeFont
   {
      /// <summary>
      /// CMap name that the descendant updates at render time and that is used to build the
      /// ToUnicode stream; its supplement starts at 0.
      /// </summary>
      private CMapName cmapname_;
      private ToUnicodeCMap toUnicodeCMap_;
      private CIDFontType2 descendant_;
      private TTFileInMemory source_;

      public CIDFontType2 getDescendant()
      {
         return descendant_;
      }

      public CompositeFont(LogicalCompositeFont based) : base(based)
      {
         descendant_ = new CIDFontType2(based.getDescendant());
         cmapname_ = new CMapName();
         cmapname_.supplement_ = 0;
         toUnicodeCMap_ = new ToUnicodeCMap();
         addEntry(Names.TYPE, Names.FONT);
         addEntry(Names.SUBTYPE, Names.TYPE0);
         addEntry(Names.ENCODING, Names.IDENTITYH);
      }

      public void setTTFFile(TTFileInMemory file)
      {
         source_ = file;
         descendant_.setTTFFile(file);
      }

      public override GenericList render(RenderingContext rc)
      {
         GenericList v = new GenericList();
         addEntry(Names.NAME_NAME, new Name(getUniqueName()));
         addEntry(Names.NAME_BASEFONT, new Name(descendant_.getBaseFont()));
         // The descendant updates the CMap name before the ToUnicode content is built from it, so
         // this call has to come first.
         descendant_.updateCmapName(cmapname_);
         // Both this dictionary and the CMap get object numbers here, before the indirect
         // references below point at them.
         setNumberIfZero(rc.getObjectNumberer());
         toUnicodeCMap_.setNumberIfZero(rc.getObjectNumberer());
         toUnicodeCMap_.createContent(descendant_.getMappings(), cmapname_);

         addEntry(Names.TOUNICODE, new IndirectReference(toUnicodeCMap_));
         PrimitiveArrayExpandable children = new PrimitiveArrayExpandable();
         children.add(new IndirectReference(descendant_));
         addEntry(Names.DESCENDANTFONTS, children);

         // Objects are returned in this order: the ToUnicode CMap, then every object rendered by
         // the descendant, then this dictionary.
         v.Add(new RenderedObject(rc, toUnicodeCMap_));
         ListHelper.addAll(v, descendant_.render(rc));
         v.Add(new RenderedObject(rc, this));
         return v;
      }

      public override String getBaseFont()
      {
         return descendant_.getBaseFont();
      }

      public int translate(int charCode)
      {
         return descendant_.translate(charCode);
      }

      public void subset(ObjectNumberer on)
      {
         descendant_.subset(on, source_);
      }

      public TTFileInMemory getSource()
      {
         return source_;
      }

      /// <summary>
      /// The ToUnicode CMap, the descendant and the source file are cloned separately when they are
      /// present; cmapname_ is not cloned in this method.
      /// </summary>
      public override Object Clone()
      {
         try
         {
            CompositeFont clone = (CompositeFont) base.Clone();
            if (toUnicodeCMap_ != null)
            {
               clone.toUnicodeCMap_ = (ToUnicodeCMap) toUnicodeCMap_.Clone();
            }
            if (descendant_ != null)
            {
               clone.descendant_ = (CIDFontType2) descendant_.Clone();
            }
            if (source_ != null)
            {
               clone.source_ = (TTFileInMemory) source_.Clone();
            }
            return clone;
         }
         catch(System.Exception cNSE)
         {
            // Any failure while copying, including a bad cast, is rethrown as TORBERAException.
            throw new torbera.exceptions.TORBERAException(cNSE);
         }
      }


   }
}
