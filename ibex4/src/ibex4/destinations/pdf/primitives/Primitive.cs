using System;
using System.Collections;
using System.Text;

using ibex4.collections;
using ibex4.renderer;
using ibex4.logging;

namespace ibex4.destinations.pdf.primitives { 
	abstract class Primitive : ibex4.interfaces.IWriteableAsPDF {
		private PDFObject _containingObject;

		/// <summary> Constructs a Primitive that isn't inside of an PDFObject.</summary>
		protected Primitive() {
		}

		/// <summary> Constructs a Primitive that is contained inside an PDFFile object.</summary>
		protected Primitive(PDFObject container) {
			_containingObject = container;
		}

		public abstract void writeAsPDF(RenderingContext rc);

		protected PDFObject getContainingObject() {
			return this._containingObject;
		}
	}


	/// <summary> The dictionary external form consists of a series of keyly_value pairs enclosed in double
	/// angular brackets (<<...>>). Example:
	/// <<
	///     /Type /Font
	///     /Subtype /Type1
	///     /Name /F13
	///     /BaseFont /Helvetica
	///     /Encoding /WinAnsiEncoding
	/// >></summary>
	class PrimitiveDictionary : Primitive {
		private GenericMap map = new GenericMap();
		/// <summary>
		/// A null key or value is ignored. An existing key is replaced, so each name appears at
		/// most once.
		/// </summary>
		public PrimitiveDictionary addEntry(Name key, PDFObject obj) {
			if (key != null && obj != null) {
				map[key] = obj;
			}
			return this;
		}

		public bool contains(Name key) {
			return map.ContainsKey(key);
		}

		public PrimitiveDictionary addEntry(Name key, Primitive obj) {
			if (key != null && obj != null) {
				map[key] = obj;
			}
			return this;
		}

		public PrimitiveDictionary addEntry(Name key, IndirectReference obj) {
			if (key != null && obj != null) {
				map[key] = obj;
			}
			return this;
		}

		protected void appendHashtableToBuffer(RenderingContext rc) {
			appendHashtableToBuffer(rc, map);
		}

		private void appendHashtableToBuffer(RenderingContext rc, GenericMap _map) {
			if (_map == null) {
				return;
			}

			// Writes each entry as "name value " in the order the map enumerates its entries.
			foreach (DictionaryEntry e in _map) {
				var name = (Name) e.Key;
				var obj = (ibex4.interfaces.IWriteableAsPDF) e.Value;
				name.writeAsPDF(rc);
				rc.space();
				obj.writeAsPDF(rc);
				rc.space();
			}
		}

		public override void writeAsPDF(RenderingContext rc) {
			rc.startMap();

			appendHashtableToBuffer(rc, map);

			rc.endMap();
		}

		public bool getIsEmpty() {
			return map.Count == 0;
		}
	}
}
