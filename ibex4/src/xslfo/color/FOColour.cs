/*
 * Holds a colour as a string value plus a short modifier step, makes one-step darker or lighter
 * copies, and compares colours so that "black" and "#000000" count as equal.
 */
using System;
using xslfo;
namespace xslfo.color
{
	internal class FOColour: ICloneable
	{
		public string value;
		public short modifier;
		public object Clone()
		{
			// A shallow copy, so the clone gets the same value string and modifier.
			FOColour foCol = (FOColour) MemberwiseClone();
			return foCol;
		}
		public FOColour(string val)
		{
			value = val;
		}
		public short getModifier()
		{
			return modifier;
		}
		public string getValue()
		{
			return value;
		}
		public FOColour darker()
		{
			FOColour foCol = new FOColour(value);
			foCol.modifier--;
			return foCol;
		}

		public FOColour lighter()
		{
			FOColour foCol = new FOColour(value);
			foCol.modifier++;
			return foCol;
		}
		public bool isTransparent()
		{
			return ("transparent".Equals(value));
		}
		public override bool Equals(object other)
		{
			if (other == null || !(other is FOColour))
			{
				return false;
			}
			FOColour foC = (FOColour)other;
			if (foC.value == null && value != null)
			{
				return false;
			}
			else if ("black".Equals(value))
			{
				// When this colour is "black", another "black" or "#000000" matches it whatever
				// either modifier is.
				if ("black".Equals(foC.value))
				{
					return true;
				}
				else if ("#000000".Equals(foC.value))
				{
					return true;
				}
				else
				{
					return foC.value.Equals(value) && foC.modifier == modifier;

				}
			}
			else if ("black".Equals(foC.value))
			{
				if ("black".Equals(value))
				{
					return true;
				}
				else if ("#000000".Equals(value))
				{
					return true;
				}
				else
				{ 
					return foC.value.Equals(value) && foC.modifier == modifier;
				}
			}
			else if (foC.value == null && value == null)
			{
				// Two colours with null values are equal regardless of modifier.
				return true;
			}
			else
			{ 
				return foC.value.Equals(value) && foC.modifier == modifier;
			}
		}
		public override int GetHashCode()
		{
			// "#000000" hashes as "black" so that the black colours Equals treats as the same
			// share a hash code, and the modifier is left out of the hash.
			return value == null ? 0 : ("#000000".Equals(value) ? "black" : value).GetHashCode();	
		}
	}
}
