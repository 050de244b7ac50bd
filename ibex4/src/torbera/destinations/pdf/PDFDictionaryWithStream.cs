/*
 * A PDF dictionary that may carry a stream. Bytes or strings are appended to a memory buffer
 * created on first use. Writing emits the dictionary and then the stream, Flate-compressed when
 * LogicalPage reports compression is on, with Length and Filter entries set to match.
 */
using System;
using System.IO;
using xslfo.logical;
using xslfo.renderer;
using xslfo.utils.helpers;
using torbera.destinations.pdf.primitives;

namespace torbera.destinations.pdf
{
	class PDFDictionaryWithStream : PDFDictionary
	{
		protected MemoryStream _content;

		public PDFDictionaryWithStream (int number) : base (number)
		{
             
		}

		public MemoryStream getContent ()
		{
			if (_content == null) {
				initContent ();
			}
			return _content;
		}

		public override void writeAsPDF (RenderingContext rc)
		{
			rc.openObject (getNumber ());
			byte[] stuff = null;
			// Compression has to run before the map is written because it adds the Length entry,
			// and the Filter entry when compressed, to that map.
			if (!contentIsNull ()) {
				stuff = compressIfNeeded (this, _content);
			}
			rc.startMap ();
			writeOutTheEntriesInTheMap (rc);
			rc.endMap ();
			if (!contentIsNull ()) {
				rc.startStream ();
				rc.writeStreamPotentiallyEncrypted (this, stuff);
				rc.endStream ();
			}
			rc.closeObject ();
		}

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

		public void append (byte[] bytes)
		{
			if (_content == null) {
				initContent ();
			}
			ByteHelper.write (_content, bytes);
		}

		public void append (String s)
		{
			if (_content == null) {
				initContent ();
			}
			ByteHelper.write (_content, s);
		}

		protected byte[] compressIfNeeded (PDFDictionary map, MemoryStream stream)
		{
			long l;
			// Uncompressed, Length is the raw byte count, so 120 buffered bytes give Length 120; a
			// null stream gives Length 0 and no data.
			if (!LogicalPage.getCompressed ()) {
				l = 0;
				if (stream != null)
					l = stream.Length;
				addEntry (Names.LENGTH, new PrimitiveInteger (l));
				if (stream == null)
					return null;
				return stream.ToArray ();
			}
			else {
				// Compressed, Length is the size after Flate rather than the buffer size.
				byte[] result = Flate.compress (stream.ToArray ());
				l = result.Length;
				addEntry (Names.LENGTH, new PrimitiveInteger (l));
				addEntry (Names.FILTER, (Primitive)Names.FLATEDECODE);
				return result;
			}
		}

		public override void freeSpace ()
		{
			_content = null;
			base.freeSpace ();
		}
	}
}
