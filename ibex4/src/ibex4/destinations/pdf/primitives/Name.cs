/*
 * Turns a string into a PDF name object by escaping every character the name syntax does not allow
 * as '#' plus its hex code. The escaped form is stored once and written after a slash. Names
 * compare ordinally on that escaped form, so sorting and equality checks work on escaped text
 * rather than on the input string.
 */
using ibex4.renderer;
using ibex4.utils.helpers;
using ibex4.logging;
using System.Text;
using System;

namespace ibex4.destinations.pdf.primitives
{
	class Name:Primitive, IComparable
	{
		// read the comments in the PDF spec:1.3, regarding name objects
		private static readonly int MIN_VALID_CHAR=33;
		private static readonly int MAX_VALID_CHAR=126;
		private static readonly string illegals=" %()<>[]{}/#";
		private static readonly byte[] SLASH=ByteHelper.getBytes("/");

		string _value;

		private Name()
		{
		}

		public Name(string name)
		{
			// A leading slash is dropped so that writeAsPDF, which always writes one, never emits
			// a doubled "//".
			if ( name.StartsWith("/") )
			{
				name=name.Substring(1, name.Length-1);
			}
			StringBuilder outp=new StringBuilder("");
			for ( int i=0; i<name.Length; i++ )
			{
				char ch=name[i];
				// Codes outside 33..126, such as space (32), and any of the listed delimiters are
				// escaped. For example '(' (code 40) becomes "#28" and a space becomes "#20".
				if ( ch<MIN_VALID_CHAR || ch>MAX_VALID_CHAR
							|| illegals.IndexOf(ch)>-1 )
				{
					outp.Append('#');
					outp.AppendFormat(ByteHelper.NZFormat,
										"{0:X}", (int) ch);
				}
				else
				{
					outp.Append(ch);
				}
			}
			_value=outp.ToString();
		}

		public override void writeAsPDF(RenderingContext rc)
		{
			rc.write(SLASH);
			rc.write(_value);
		}

		public int compare(Name n)
		{
			return _value.CompareTo(n._value);
		}

		/// <summary>
		/// Matches against the escaped value, so a raw string containing escaped characters will
		/// not match.
		/// </summary>
		public bool equals(string n)
		{
			if ( _value==null )
			{
				return false;
			}
			return _value.Equals(n);
		}

		public bool equalsIgnoreCase(string arg)
		{
			if ( _value==null || arg==null )
			{
				return false;
			}
			return _value.ToLower().Equals(arg.ToLower());
		}

		public string getValue()
		{
			return _value;
		}


		#region IComparable Members

		/// <summary>
		/// A null or a non-Name argument gives -1, so this name is ranked before it.
		/// </summary>
		public int CompareTo(object o)
		{
			if ( o==null )
			{
				return -1;
			}
            
			if ( !(o is Name) )
			{
				return -1;
			}

			Name n=(Name) o;
		
			return _value.CompareTo(n._value);
		}

		#endregion
	}
}
