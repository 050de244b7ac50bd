/*
 * Holds a PDF dictionary as a map from Name keys to writable values and writes it as a numbered
 * indirect object, one entry per line between the map delimiters; merging, cloning and freeing all
 * act on that map.
 */
using System;
using System.Collections;
using xslfo.collections;
using xslfo.renderer;
using xslfo.utils.renderer;
using torbera.destinations.pdf.primitives;
using torbera.interfaces;

namespace torbera.destinations.pdf
{
	class PDFDictionary : PDFObject, ICloneable
	{
		protected GenericMap _map = new GenericMap ();

		public PDFDictionary () : base (0)
		{
		}

		public PDFDictionary (int number) : base (number)
		{
		}

		public virtual void addEntry (Name key, PDFObject obj)
		{
			_map [key] = obj;
		}

		public bool contains (Name key)
		{
			return _map.ContainsKey (key);
		}

		/// <summary>
		/// A null key or value is ignored here and in the IndirectReference overload, while the
		/// PDFObject overload stores whatever it is given.
		/// </summary>
		public virtual void addEntry (Name key, Primitive obj)
		{
			if ((key == null) || (obj == null))
				return;
			_map [key] = obj;
		}

		public virtual void addEntry (Name key, IndirectReference obj)
		{
			if ((key == null) || (obj == null))
				return;
			_map [key] = obj;
		}

		protected void writeOutTheEntriesInTheMap (RenderingContext rc)
		{
			foreach (DictionaryEntry de in _map) {
				IWriteable key = (IWriteable)de.Key;
				IWriteable value = (IWriteable)de.Value;
				// Entries with a null key or value are skipped, so every written line is a key, a
				// space and its value.
				if ((key != null) && (value != null)) {
					key.writeAsPDF (rc);
					rc.space ();
					value.writeAsPDF (rc);
					rc.cr ();
				}
			}
		}

		public override void writeAsPDF (RenderingContext rc)
		{
			rc.openObject (getNumber ());
			rc.startMap ();
			writeOutTheEntriesInTheMap (rc);
			rc.endMap ();
			rc.closeObject ();
		}

		public void addAll (PDFDictionary other)
		{
			GenericMap map = other._map;
			foreach (DictionaryEntry de in map) {
				// Entries taken from the other dictionary replace any existing entry with the same
				// key.
				_map [de.Key] = de.Value;
			}
		}

		public override Object Clone ()
		{
			PDFDictionary clone = (PDFDictionary) base.Clone ();
			// MemberwiseClone would leave both objects sharing one map, so the clone gets a new
			// GenericMap constructed from this one's.
			clone._map = new GenericMap (_map);
			return clone;
		}

		public override void freeSpace ()
		{
			_map.Clear ();
			base.freeSpace ();
		}
	}
}
