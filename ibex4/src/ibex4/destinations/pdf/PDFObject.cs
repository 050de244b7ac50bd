/*
 * Base for PDF output objects. Each one carries an object number, where 0 means not yet assigned;
 * setNumberIfZero fills it from an ObjectNumberer when needed. PDFDictionary maps Name keys to
 * objects, primitives or references and writes them between openObject and closeObject on the
 * RenderingContext. Annotation turns its placement records into transformed records and then into
 * a bounding box, and these two steps must run in that order. PDFDictionaryWithStream adds lazily
 * created stream content, Flate-compressed unless turned off, and sets its Length entry before the
 * dictionary is written.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

using ibex4.collections;
using ibex4.constants;
using ibex4.destinations.pdf.primitives;
using ibex4.exceptions;
using ibex4.fonts;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.destinations.pdf
{
	abstract internal class PDFObject : IWriteableAsPDF, IHasReference
	{
		private int _number;

		public abstract void writeAsPDF (RenderingContext rc);

		public PDFObject (int number)
		{
			_number = number;
		}

		public void setNumber (int n)
		{
			_number = n;
		}
	
		// If number is 0 = not-yet-assigned then set to the next free object number
		// and return this object
		public PDFObject setNumberIfZero (ObjectNumberer on)
		{
			// A null numberer leaves the number at 0, and a number that is already non-zero is
			// never replaced.
			if (on != null && _number == 0) {
				setNumber (on.getNext ());
			}
			return this;
		}

		public PDFObject setNumberIfZero (RenderingContext rc)
		{
			// Does the same as the ObjectNumberer overload, but takes the numberer from the
			// rendering context.
			if (_number == 0) {
				ObjectNumberer on = rc.getObjectNumberer ();
				if (on != null) {
					setNumber (on.getNext ());
				}
			}
			return this;
		}

		public int getNumber()
		{
			return _number;
		}
	
		// Write a reference to this object

		public void getReference (RenderingContext rc)
		{
			// Writes whatever the number is at that moment, so the object needs numbering before
			// anything refers to it.
			rc.write (_number);
			rc.write (" 0 R ");
		}

		private void open (StringBuilder buff)
		{
			buff.Append (_number).Append (" 0 obj\n");
		}

		private void close(StringBuilder buff)
		{
			buff.Append ("endobj\n\n");
		}

		// Overridden in classes which contain other objects as values
		public virtual GenericList getRenderedObjects (RenderingContext rc)
		{
			GenericList returnList = new GenericList ();
			// The numbering happens before the RenderedObject is built, so that it sees an
			// assigned number whenever the context has a numberer.
			setNumberIfZero (rc);
			returnList.push_back (new RenderedObject(rc, this));
			return returnList;
		}
	    
		// Releases memory held by this object
		public virtual void freeSpace()
		{
		}
	}

	internal class PDFDictionary : PDFObject
	{
		protected GenericMap _map = new GenericMap ();
	    
		/// <summary>
		/// Number 0 marks the object as unnumbered until setNumberIfZero runs.
		/// </summary>
		public PDFDictionary () : base(0) // default to object number 0
		{
			return;
		}

		public PDFDictionary (int number) : base (number)
		{
			return;
		}

		/// <summary>
		/// A later add with the same key replaces the earlier value. This overload has no null
		/// guard, but null values are skipped when writing.
		/// </summary>
		public virtual PDFDictionary addEntry (Name key, PDFObject obj)
		{
			_map [key] = obj;
			return this;
		}

		public bool contains (Name key)
		{
			return _map.ContainsKey (key);
		}

		public virtual PDFDictionary addEntry (Name key, Primitive obj)
		{
			// A null key or value is ignored silently; the method still returns this so calls can
			// be chained.
			if (key == null || obj == null) {
				return this;
			}
			_map [key] = obj;
			return this;
		}

		public virtual void addEntry (Name key, IndirectReference obj)
		{
			if (key == null || obj == null) {
				return;
			}
			_map [key] = obj;
		}

		protected void writeOutTheEntriesInTheMap (RenderingContext rc)
		{
			// An entry is written only when both its key and its value are non-null. Entries
			// appear in the order the map enumerates them.
			foreach (DictionaryEntry o in _map) {
				IWriteableAsPDF key = (IWriteableAsPDF)o.Key;
				IWriteableAsPDF obj = (IWriteableAsPDF)o.Value;
				if (key != null && obj != null) {
					key.writeAsPDF (rc);
					rc.space ();
					obj.writeAsPDF (rc);
					rc.cr ();
				}
			}
		}

		// Write all the key-value pairs in this dictionary as a PDF object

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
			// Where both dictionaries hold the same key, the value from other wins.
			GenericMap m = other._map;
			foreach (DictionaryEntry o in m) {
				_map [o.Key] = o.Value;
			}
		}

		public override void freeSpace ()
		{
			// Only the entries are dropped; the object number stays as it was.
			_map.Clear ();
			base.freeSpace ();
			return;
		}
	}

	// _corners is a float[] of size 4: LLx, LLy, URx, URy
	abstract internal class Annotation : PDFDictionary
	{
		/// <summary>
		/// Holds zeros until updateCornersFromPlacementRecords runs, and holds points after it.
		/// </summary>
		private float[] _corners = new float[4];
		private GenericList _placement_records;

		public Annotation (int _number) : base (_number)
		{
			return;
		}

		public abstract void cachePropertiesOfSourceObject (RenderingContext rc, ObjectWithAttributes other);
		public abstract void makePDFObjects (RenderingContext rc, GenericList objs);

		protected float[] getCorners ()
		{
			return _corners;
		}

	    // Clear all the PlacementRecords that have been stored
	    public void clearPlacementRecords ()
	    {
		    if (!GenericList.empty (_placement_records)) {
			    _placement_records.clear ();
		    }
	    }

		public void addPlacementRecord (PlacementRecord topr)
		{
			// The list is created on the first add.
			if (_placement_records == null) {
				_placement_records = new GenericList ();
			}
			_placement_records.push_back (topr);
		}

		protected GenericList getPlacementRecords ()
		{
			return _placement_records;
		}

		protected void setFieldsInBaseClass ()
		{
			// Adds the Type entry with the annotation name that every annotation dictionary
			// carries.
			addEntry (Names.TYPE, Names.ANNOT);
		}

		// This runs through all the PlacementRecords and replaces them with TransformedPlacementRecord objects
		// so that each record has its transform applied
		public Annotation updatePlacementRecordsFromTransforms ()
		{
			// The original PlacementRecord objects are replaced by new transformed ones; a record
			// with a null transform keeps its local coordinates.
			if ( GenericList.empty (_placement_records)) {
				return this;
			}	    
			GenericList transformedRecords = new GenericList ();
			foreach (PlacementRecord pr in _placement_records) {
				Int32 height = (Int32)pr.getSourceAreaHeightMps ();
				TransformedPlacementRecord tpr = new TransformedPlacementRecord (pr.getLocalSpaceStartOffset (),
				                                                                 pr.getLocalSpaceBeforeOffset (),
				                                                                 pr.getCachedFontSize (),
				                                                                 (Int32)pr.getSourceAreaWidthMps (),
				                                                                 (Int32)height,
				                                                                 pr.getTransform ());
				transformedRecords.push_back (tpr);
			}
			_placement_records = transformedRecords;
			return this;
		}

		// This calculates the bounding box covering all the transformed placement records
		public Annotation updateCornersFromPlacementRecords ()
		{
			// The reset makes an annotation with no records end up with the box 0,0,0,0.
			_corners [0] = _corners [1] = _corners[2] = _corners[3] = 0;
			bool first = true;
			if (!GenericList.empty (_placement_records)) {
				// The foreach casts each element, so updatePlacementRecordsFromTransforms must run
				// first; a plain PlacementRecord here raises an InvalidCastException.
				foreach (TransformedPlacementRecord tpr in _placement_records) {
					XY topLeft = tpr.getTopLeft ();
					XY bottomRight = tpr.getBottomRight ();
					if (first) {
						first = false;
						// Min and max are taken over both corners because a transform can flip or
						// rotate the box, so the top-left corner is not always the smaller one.
						_corners [0] = (float)Math.Min (topLeft.ax, bottomRight.ax);
						_corners [1] = (float)Math.Min (topLeft.ay, bottomRight.ay);
						_corners [2] = (float)Math.Max (topLeft.ax, bottomRight.ax);
						_corners [3] = (float)Math.Max (topLeft.ay, bottomRight.ay);
					}
					else {
						_corners [0] = (float)Math.Min (_corners [0], Math.Min (topLeft.ax, bottomRight.ax));
						_corners [1] = (float)Math.Min (_corners [1], Math.Min (topLeft.ay, bottomRight.ay));
						_corners [2] = (float)Math.Max (_corners [2], Math.Max (topLeft.ax, bottomRight.ax));
						_corners [3] = (float)Math.Max (_corners [3], Math.Max (topLeft.ay, bottomRight.ay));
					}
				}
				// Now go from microPostScript points into points
				for (Int32 o = 0; o < _corners.Length; o++) {
					// Example: 72000 microPostScript points becomes 72 points.
					_corners [o] = _corners [o] * 0.001f;
				}
			}
			return this;
		}

		public Int32 getMaxY ()
		{
			if (_corners != null && _corners.Length == 4) {
				// The cast truncates toward zero, so 841.9 gives 841.
				return (Int32)_corners [3];
			}
			return 0;
		}
	}

	// A dictionary followed by a stream of content
	internal class PDFDictionaryWithStream : PDFDictionary
	{
		protected MemoryStream _content; // created by calling initContent ()
		private bool _never_compress;

		public PDFDictionaryWithStream (Int32 number) : base(number)
		{
			return;
		}

		public PDFDictionaryWithStream (Int32 number, bool never_compress) : base(number)
		{
			_never_compress = never_compress;
		}
	    
		public MemoryStream getContent()
		{
			if (_content == null) {
				initContent ();
			}
			return _content;
		}

		public override void writeAsPDF (RenderingContext rc)
		{
			rc.openObject (getNumber ());
			// Do this before we write out the map because we must write the ACTUAL length
			byte[] flateDecoded = null;
			if (!contentIsNull ()) {
				flateDecoded = compressIfNeeded (rc, this, _content);
			}	
			rc.startMap ();
			writeOutTheEntriesInTheMap (rc);
			rc.endMap ();
			if (!contentIsNull()) {
				rc.startStream ();
				// Writes the bytes returned by compressIfNeeded, which may be compressed or raw.
				rc.writeStreamPotentiallyEncrypted (this, flateDecoded);
				rc.endStream ();
			}
			rc.closeObject ();
		}

		/// <summary>
		/// Decides whether a stream section is written; subclasses can override it.
		/// </summary>
		protected virtual bool contentIsNull ()
		{
			return _content == null;
		}

		public void initContent ()
		{
			if (_content == null) {
				_content = new MemoryStream ();
			}
		}

		public void append (byte[] bytes) {
			if (_content == null) {
				initContent ();
			}
			ByteHelper.write(_content, bytes);	
		}

		public PDFDictionaryWithStream append(string s)
		{
			if (_content == null) {
				initContent ();
			}
			ByteHelper.write (_content, s);
			return this;
		}

		// Take the stream buffer, which is the PDF content stream. Compress it with Flate encoding, and set the
		// Length and Filter entries appropriately
		protected byte[] compressIfNeeded (RenderingContext rc, PDFDictionary map, MemoryStream stream)
		{
			// The uncompressed path covers two cases: this object opted out, or compression is off
			// for the page. It sets Length to the raw byte count, which is 0 with a null returned
			// when there is no stream. The compressed path needs a non-null stream.
			if (_never_compress || !LogicalPage.getCompressed ()) {
				long uncompressed_length = 0;
				if (stream != null) {
					uncompressed_length = stream.Length;
				}
				addEntry (Names.LENGTH, (Primitive)new PrimitiveInteger (uncompressed_length));
				if (stream == null) {
					return null;
				}	
				return stream.ToArray ();
			}
			byte[] flateDecodedBytes = Flate.compress (stream.ToArray ());
			// Length is the size after compression; for example, 1000 raw bytes compressed to 300
			// gives Length 300.
			addEntry (Names.LENGTH, (Primitive)new PrimitiveInteger (flateDecodedBytes.Length));
			addEntry (Names.FILTER, Names.FLATEDECODE);
			return flateDecodedBytes;
		}
	}
}
