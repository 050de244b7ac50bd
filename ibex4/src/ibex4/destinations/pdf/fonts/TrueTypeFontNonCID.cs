/*
 * Builds a PDF simple-font dictionary for a TrueType font. The constructor points the
 * FontDescriptor entry at the base class's descriptor and wraps a 255-slot widths array in a
 * separately numbered object. setFirstChar and setLastChar keep the range both in fields and in
 * dictionary entries, and setWidths fills the array and only then adds the Widths reference.
 * render numbers the font (only if it has no number yet), the widths wrapper and the descriptor,
 * then emits them in that order, followed by whatever the descriptor renders.
 */
using System;
using System.Runtime.CompilerServices;
using ibex4.exceptions;
using ibex4.fonts;
using ibex4.collections;
using ibex4.renderer;
using ibex4.utils.helpers;
using ArrayHelper = ibex4.utils.helpers.ArrayHelper;

namespace ibex4.destinations.pdf.fonts
{
    using ibex4.destinations.pdf.primitives;

    /**
    Font types other than Type0 under PDF 1.4 cannot contain or refer to embedded
    CMaps, and must be non-CID type fonts.
*/

    internal class TrueTypeFontNonCID : TrueTypeFont, ICloneable
    {
            /// <summary>
            /// Length of the widths array allocated in the constructor, so its indexes run 0 to
            /// 254; being a mutable static, a change affects only fonts constructed afterwards.
            /// </summary>
            public static int MAX_WIDTHS = 255;
            private int firstChar;
            private int lastChar;
            private PrimitiveArrayOfInts widths;
            private PrimitiveWrapper widthsWrapper;

        public TrueTypeFontNonCID(LogicalFont logical) : base(logical)
        {
            // The array starts as all zeros; setWidths later replaces its values through this same
            // PrimitiveArrayOfInts, so the wrapper made below keeps seeing the current widths.
            widths = new PrimitiveArrayOfInts(new int[MAX_WIDTHS]);
            addEntry(Names.FONTDESCRIPTOR, new IndirectReference(getDescriptor()));
            widthsWrapper = new PrimitiveWrapper(widths);
        }

        public void setFirstChar(int n)
        {
            firstChar = n;
            addEntry(Names.FIRSTCHAR, new PrimitiveInteger(n));
        }

        public void setLastChar(int n)
        {
            lastChar = n;
            addEntry(Names.LASTCHAR, new PrimitiveInteger(n));
        }

        /// <summary>
        /// The Widths entry is added here rather than in the constructor, so a font rendered
        /// without this call has no Widths key in its dictionary; a second call just adds the entry
        /// again.
        /// </summary>
        public void setWidths(int[] _new)
        {
            widths.setValues(_new);
            addEntry(Names.WIDTHS, new IndirectReference(widthsWrapper));
        }

        public override GenericList render(RenderingContext rc)
        {
            GenericList result = new GenericList();
            // A number of 0 means unassigned, so an already numbered font keeps its number, while
            // the widths wrapper and descriptor below take a fresh number from the context on
            // every render call.
            if (getNumber() == 0)
            {
                setNumber(rc.getNext());
            }
            widthsWrapper.setNumber(rc.getNext());
            getDescriptor().setNumber(rc.getNext());

            // The font dictionary goes first, then the widths object, then every object the
            // descriptor renders.
            result.Add(new RenderedObject(rc, this));
            result.Add(new RenderedObject(rc, widthsWrapper));
            ListHelper.addAll(result, getDescriptor().render(rc));
            return result;
        }

        public Object Clone()
        {
            try
            {
                // MemberwiseClone leaves the copy sharing the widths array and the descriptor with
                // this font; only the wrapper is replaced, and the Widths entry is added again so
                // the copy's reference points at its own wrapper, which gets its own number when
                // the copy renders.
                TrueTypeFontNonCID clone = (TrueTypeFontNonCID) MemberwiseClone();
                clone.widthsWrapper = new PrimitiveWrapper(clone.widths);
                clone.addEntry(Names.WIDTHS, new IndirectReference(clone.widthsWrapper));
                return clone;
            }
            catch (Exception ioe)
            {
                throw new IbexException(ioe);
            }
        }
    }
}
