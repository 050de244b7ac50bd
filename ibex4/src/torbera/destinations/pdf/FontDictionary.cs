/*
 * Writes the inherited _map as PDF dictionary bytes: the map-open token, then one "key value" line
 * per entry, then the map-close token.
 */
using System.Collections;
using System.Text;

using torbera.interfaces;
using xslfo.collections;
using xslfo.renderer;
using xslfo.utils;
using xslfo.utils.helpers;

namespace torbera.destinations.pdf
{
	internal class FontDictionary:PDFDictionary, IWriteable
	{
		public byte[] writeAsPDF() {
			StringBuilder b = new StringBuilder();
			b.Append(Bytes.MAP);
			foreach(DictionaryEntry pair in _map) {
				// Keys and values must be strings; any other type throws InvalidCastException.
				string k = (string)pair.Key;
				string v = (string)pair.Value;
				b.Append(k).Append(Bytes.SPACE).Append(v).Append(Bytes.CR);
			}
			b.Append(Bytes.END_MAP);
			return ByteHelper.getBytes(b);
		}
	}
}
