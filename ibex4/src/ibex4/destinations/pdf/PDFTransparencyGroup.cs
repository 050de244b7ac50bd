/*
 * A stream-bearing PDF dictionary whose resource name, "GRP" followed by its object number, is
 * built on first request and then cached.
 */
using System;
using ibex4.exceptions;
using ibex4.destinations.pdf.primitives;
using ibex4.properties;
namespace ibex4.destinations.pdf
{
	internal class PDFTransparencyGroup:PDFDictionaryWithStream
	{
		public PDFTransparencyGroup(int number):base(number)
		{

		}
		public Name getUniqueName()
		{
			if (_name == null)
			{
				_name = new Name("GRP" + System.Convert.ToString(getNumber()));
			}
			return _name;
		}
		
		private Name _name;
	}
}
