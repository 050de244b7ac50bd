/*
 * Serializes the dictionary's map as a PDF dictionary: between the map start and end markers from
 * Bytes, each entry is cast to strings and written as key, space, value and carriage return, then
 * the text is converted to bytes.
 */
using System.Collections;
using ibex4.interfaces;
using ibex4.utils.helpers;

namespace ibex4.destinations.pdf
{
	class FontDictionary : PDFDictionary, IWriteableAsPDF
	{
        public byte[] writeAsPDF()
        {
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            text.Append(Bytes.MAP);
            foreach (DictionaryEntry key in this._map)
            {
                string akey = (string)key.Key;
                string avalue = (string)key.Value;
                text.Append(akey).Append(Bytes.SPACE).Append(avalue).Append(Bytes.CR);
            }
            text.Append(Bytes.END_MAP);
            return ByteHelper.getBytes(text);
        }

	}
}
