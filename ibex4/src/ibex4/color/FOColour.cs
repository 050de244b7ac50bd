/*
 * Holds a colour as its source string plus a shade modifier, where a negative modifier means
 * darker and a positive one lighter. When asked, the constructor also builds one darker and one
 * lighter twin from the same string. Equality treats "black" and "#000000" as one colour, and the
 * hash puts both in one bucket so equal objects hash alike.
 */
using System;

namespace ibex4.color
{
	using ibex4.collections;
	///<summary>
	/// This class represents a color as per section 6.3.1 of the XSL
	/// Recommendation
	///</summary>
	internal class FOColour
	{
		public string value;
		
		public short modifier = 0;

		private FOColour _lighter;
		private FOColour _darker;

		
		/// <summary>
		/// The twins are built with construct_shades false, so building stops after one level and
		/// their own darker() and lighter() return null.
		/// </summary>
		public FOColour(string color_value, bool construct_shades)
		{
			value = color_value;
			if(construct_shades)
			{
				_darker = new FOColour(color_value,false);
				_darker.modifier--;
				_lighter = new FOColour(color_value,false);
				_lighter.modifier++;
			}
		}

		public short getModifier()
		{
			return modifier;
		}
		
		public String getValue()
		{
			if(value != null)
			{
				return value.ToLower();
			}
			return value;
		}

		public FOColour darker()
		{
			return _darker;
		}

		public FOColour lighter()
		{
			return _lighter;
		}

		public bool getIsTransparent()
		{
			return ibex4.properties.bases.ColorInherit.TRANSPARENT.Equals(value);
		}

		public override bool Equals(object other) 
		{
			if(other == null || ! (other is FOColour))
			{
				return false;
			}

			FOColour otherColour = (FOColour)other;

			if(otherColour.value == null && value != null)
			{
				return false;
			}

			/*
				We need to equate 'BLACK' with    '#000000' and 'BLACK' since black is defined to be one
				of a number of built in colors
			*/
			if("black".Equals(this.value))
			{
				if("black".Equals(otherColour.value))
				{
					return true;
				}
				else if("#000000".Equals(otherColour.value))
				{
					return true;
				}
			}
			else if("black".Equals(otherColour.value))
			{
				if("black".Equals(this.value))
				{
					return true;
				}
				else if("#000000".Equals(this.value))
				{
					return true;
				}
			}
			else if ((otherColour.value == null) && (value == null))
			{
				return true;
			}

			// The black and "#000000" matches above return before any modifier check, so shades of
			// black compare equal to plain black.
			return otherColour.value.Equals(value) && otherColour.modifier == modifier;
		}

		public override int GetHashCode() 
		{
			// The modifier is left out of the hash, which keeps the hash consistent with Equals
			// ignoring it for black.
			return ("#000000".Equals(value) ? "black" : value).GetHashCode() ;
		}


	}
}
