/*
 * Builds the dictionary of a PDF shading. writeAsPDF adds the colour space and the optional
 * Background, BBox and AntiAlias entries, then calls the subclass's addEntries for the
 * type-specific keys, and only after that lets the base MathObject write everything out. Subclass
 * constructors fill the protected fields, and the append helpers give subclasses shared defaults
 * for Domain, Extend, Function and the bits-per sizes.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.destinations.pdf.maths.functions;
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;

namespace ibex4.destinations.pdf.maths.shading {
	internal abstract class AbstractShadingPattern : MathObject {
        /// <summary>
        /// Defaults to RGB. setColorSpace must be called before writeAsPDF for a CMYK value to be
        /// used.
        /// </summary>
        eDocumentColorSpace _colorSpace = eDocumentColorSpace.RGB;

		protected GenericList _background;
		protected GenericList _bBox;
		protected bool _antiAlia;
		protected GenericList _domain;
		protected GenericList _transformationMatrix;
		protected AbstractFunction _function;
		protected GenericList _extend;
		protected int _bitsPerCoordinate;
		protected int _bitsPerFlag;
		protected GenericList _decode;
		protected int _bitsPerComponent;
		protected int _verticesPerRow;
          
        public void setColorSpace(eDocumentColorSpace cs) {
            _colorSpace = cs;
        }

		/// <summary>
		/// When no domain was given, the inherited ZERO_ONE array is written instead.
		/// </summary>
		protected void appendDomain() {
			if(_domain!=null) {
				appendArray(Names.DOMAIN, _domain);
			} else {
				appendArray(Names.DOMAIN, ZERO_ONE);
			}
		}

		/// <summary>
		/// A given extend list is written as booleans; otherwise the inherited TRUE_TRUE array is
		/// written.
		/// </summary>
		protected void appendExtend() {
			if(_extend!=null) {
				appendArrayBoolean(Names.EXTEND, _extend);
			} else {
				appendArray(Names.EXTEND, TRUE_TRUE);
			}
		}

		/// <summary>
		/// The function is added as an indirect reference; with no function, no Function key is
		/// added.
		/// </summary>
		protected void appendFunction() {
			if(_function!=null) {
				addEntry(Names.FUNCTION, new IndirectReference(_function));
			}
		}

		protected abstract void addEntries(RenderingContext rc);

		public override void writeAsPDF(RenderingContext rc) {
            // Only CMYK gives DeviceCMYK; RGB and any other value fall through to DeviceRGB.
            switch (_colorSpace)
            {
                case eDocumentColorSpace.CMYK:
                    addEntry(Names.COLORSPACE, Names.DEVICECMYK);
                    break;
                case eDocumentColorSpace.RGB:
                default:
                    addEntry(Names.COLORSPACE, Names.DEVICERGB);
                    break;
            }

			if(_background!=null) { //optional
				appendArray(Names.BACKGROUND, _background);
			}
			if(_bBox!=null) { //optional (but always seems to be there)
				appendArray(Names.BBOX, _bBox);
			}
		    if(_antiAlia) { //optional (but always seems to be there)
				addEntry(Names.ANTIALIAS, PrimitiveBoolean.True);
			}

			// Subclass entries must be added before base.writeAsPDF, which writes out the
			// dictionary.
			addEntries(rc);

			base.writeAsPDF(rc);
		}

		/// <summary>
		/// Any size that is zero or negative is written as 1, so all three keys are always present.
		/// For example, a _bitsPerCoordinate of 0 gives a BitsPerCoordinate of 1.
		/// </summary>
		protected void appendBitsPerValues() {
			if(_bitsPerCoordinate>0) {
				addEntry(Names.BITS_PER_COORDINATE, new PrimitiveInteger(_bitsPerCoordinate));
			} else {
				addEntry(Names.BITS_PER_COORDINATE, new PrimitiveInteger(1));
			}

			if(_bitsPerComponent>0) {
				addEntry(Names.BITS_PER_COMPONENT, new PrimitiveInteger(_bitsPerComponent));
			} else {
				addEntry(Names.BITS_PER_COMPONENT, new PrimitiveInteger(1));
			}

			if(_bitsPerFlag>0) {
				addEntry(Names.BITS_PER_FLAG, new PrimitiveInteger(_bitsPerFlag));
			} else {
				addEntry(Names.BITS_PER_FLAG, new PrimitiveInteger(1));
			}
		}

	}
}
