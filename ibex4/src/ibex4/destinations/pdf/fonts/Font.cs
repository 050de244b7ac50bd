using System;
using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.destinations.pdf.fonts {
	/// <summary>
	/// A PDF Font object.
	/// </summary>
	internal abstract class Font : PDFDictionary, ICloneable, IFont {
		private ILogicalFont logical_;

		public Font(ILogicalFont logical){
			logical_ = logical;
			// Every font dictionary carries the /Type /Font entry from construction onwards.
			addEntry(Names.TYPE,(Primitive)Names.FONT);
			}
		//mandatory overrides
		/// <summary>
		/// the postscript identifieer
		/// </summary>
		/// <returns></returns>
		public abstract string getBaseFont();
		/// <summary>
		/// the logical font that was used to construct me
		/// </summary>
		/// <returns></returns>
		public ILogicalFont getLogical(){return logical_;}

		/// <summary>
		/// the suffix is the name as mentioned in the spec
		/// use to lookup resources and also to build doc resource lists
		/// </summary>
		/// <returns></returns>
		public string getUniqueName(){return "/"+logical_.getUniqueName();} 

		/// <summary>
		/// what gets linked into the main resources list belongs to us
		/// </summary>
		/// <returns></returns>
		public virtual GenericList render(RenderingContext rc){
	        GenericList l = new GenericList();
			// A single entry, wrapping this dictionary itself.
			l.push_back(new RenderedObject(rc,(PDFObject)this));
			return l;
			}
		/// <summary>
		/// For implementation of all classes that will deliver fonts
		/// </summary>
		/// <returns></returns>
		public object Clone(){
			return MemberwiseClone();
			}
		}
	}
