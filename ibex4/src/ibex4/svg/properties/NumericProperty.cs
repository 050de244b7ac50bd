/*
 * Reads a numeric SVG attribute from a node and stores it as a float, with an optional second
 * attribute name and lookup through the node's getStringInherited. The public constructors call
 * set, which strips a unit suffix through getMultiplerFromUnitsAndRemove (also used by
 * OuterProperty), drops a percent sign, keeps only the first of several numbers and scales the
 * result. A parse failure leaves the default in place. clamp and setFloat let callers change the
 * stored value afterwards.
 */
using System;
using ibex4.svg.nodes;
using ibex4.utils.helpers;
using ibex4.collections;
namespace ibex4.svg.properties
{
	//-------------------------------------------
	internal class NumericProperty : SvgProperty
	//-------------------------------------------
	{
		/// <summary>
		/// Resolved value after unit scaling; set holds the constructor's default here, and
		/// subclasses that use the protected constructor assign it themselves.
		/// </summary>
		protected float _value;
		/// <summary>
		/// Raw attribute text as read, before unit or percent removal; stays null if set read no
		/// string.
		/// </summary>
		protected string _specified;
		//-------------------------------------------
		protected NumericProperty() : base()
		//-------------------------------------------
		{
		}
		//-------------------------------------------
		public NumericProperty(string name,Node node,float defa) : base()
		//-------------------------------------------
		{
			set(name,null,node,defa);
		}
		//-------------------------------------------
		public NumericProperty(string primary_name,string secondary_name,Node node,float defa) : base()
		//-------------------------------------------
		{
			set(primary_name,secondary_name,node,defa);
		}
		//-------------------------------------------
		public string getSpecified()
		//-------------------------------------------
        {
            return _specified;
        }
        //-------------------------------------------
        public void setFloat(float val)
		//-------------------------------------------
        {
            _value = val;
        }
        //-------------------------------------------
		public static bool getMultiplerFromUnitsAndRemove(StringMultiplierPair pair,bool return_pixels)
		//-------------------------------------------
		{
			// Changes the pair in place: for a recognised suffix it removes the suffix, stores the
			// multiplier and returns true; otherwise it leaves the pair untouched and returns
			// false. Matching is case-sensitive, so "12PX" is not recognised. With return_pixels
			// each multiplier is divided by 750, e.g. "2in" becomes "2" with 72000/750 = 96, and
			// "12pt" gets 1000/750 ≈ 1.333.
			if(pair == null || pair.str == null)
			{
				return false;
			}
			if(pair.str.EndsWith("in"))
			{
				pair.str = StringHelper.removeLast(pair.str, "in");
				pair.multiplier = 72000.0f;
                if (return_pixels)
                {
                    pair.multiplier *= (1.0f / 750f);
                }
                return true;
			}
			else if(pair.str.EndsWith("cm"))
			{
				pair.str = StringHelper.removeLast(pair.str, "cm");
				pair.multiplier = 28344.67f;
                if (return_pixels)
                {
                    pair.multiplier *= (1.0f / 750f);
                }
                return true;
			}
			else if(pair.str.EndsWith("pt"))
			{
				pair.str = StringHelper.removeLast(pair.str, "pt");
				pair.multiplier = 1000.0f;
                if (return_pixels)
                {
                    pair.multiplier *= (1.0f / 750f);
                }
                return true;
			}
			else if(pair.str.EndsWith("pc"))
			{
				pair.str = StringHelper.removeLast(pair.str, "pc");
				pair.multiplier = 12000.0f;
                if (return_pixels)
                {
                    pair.multiplier *= (1.0f / 750f);
                }
                return true;
			}
			else if(pair.str.EndsWith("mm"))
			{
				pair.str = StringHelper.removeLast(pair.str, "mm");
				pair.multiplier = 2834.467f;
                if (return_pixels)
                {
                    pair.multiplier *= (1.0f / 750f);
                }
                return true;
			}
			else if (pair.str.EndsWith("px"))
			{
				pair.str = StringHelper.removeLast(pair.str, "px");
				pair.multiplier = 750.0f;
				//1px for this library is 1 according to spec
				if (return_pixels)
				{
					pair.multiplier *= 1.0f / 750.0f;
				}
				return true;
			}
			return false;
		}
        //-------------------------------------------
        public void clamp(float min, float max)
		//-------------------------------------------
        {
            // At most one bound is applied; if min is greater than max, a value below min ends at
            // min.
            if (_value < min)
            {
                _value = min;
                return;
            }
            if (_value > max)
            {
                _value = max;
                return;
            }
        }
        //-------------------------------------------
        private string getFirstNumberOfMany(string val)
		//-------------------------------------------
        {
            // Trims the text, then cuts at the first space if there is one, otherwise at the first
            // comma, e.g. "10, 20" gives "10".
            if (val == null)
            {
                return val;
            }
            val = val.Trim();
            int index_of_space = val.IndexOf(' ');
            int index_of_comma = val.IndexOf(',');
            if (index_of_space < 0 && index_of_comma < 0)
            {
                return val;
            }
            int lowest_index = index_of_space;
            if (index_of_space < 0)
            {
                lowest_index = index_of_comma;
            }
            val = StringHelper.sub(val, 0, lowest_index);
            return val;
        }
        //-------------------------------------------
        private void set(string primary_name,string secondary_name,Node node, float default_value)
		//-------------------------------------------
        {
            _value = default_value;
            GenericMap atts = node.getAttributes();
            string att_to_use = primary_name;
			// The secondary name is used only when the node's attributes lack the primary and
			// contain the secondary, so fill-opacity falls back to opacity; a null attribute map
			// keeps the primary name.
			if(atts != null && !atts.ContainsKey(primary_name) && null != secondary_name)
			{
				if(atts.ContainsKey(secondary_name))
				{
					att_to_use = secondary_name;
				}
			}
			// The default is passed to getStringInherited as text, so whatever string comes back
			// is parsed by the same code below.
			string default_value_string = SvgRect.parseToString(default_value);
			string val = node.getStringInherited(att_to_use, default_value_string);

			float mult = 1.0f;
            if (val != null)
            {
                _specified = val;
                StringMultiplierPair pair = new StringMultiplierPair(val);
                if (NumericProperty.getMultiplerFromUnitsAndRemove(pair,true))
                {
                    val = pair.str;
                    mult = pair.multiplier;
                }
                else if (val.EndsWith("%"))
                {
                    // A percentage keeps its plain number, e.g. "50%" stores 50, not 0.5.
                    val = StringHelper.removeLast(val, "%");
                    mult = 1.0f;
                }
                else
                {
                    mult = 1.0f;
                }
                val = getFirstNumberOfMany(val);
            }
            try
            {
                // "3" gives 3, and "3px" gives 3 × (750 × 1/750); if the conversion throws, the
                // exception is swallowed and _value keeps the default.
                _value = Convert.ToSingle(val, ByteHelper.NZFormat) * mult;
            }
            catch (System.Exception)
            {

            }
        }
        //-------------------------------------------
		public override float getFloat()
		//-------------------------------------------
        {
            return _value;
        }
        //-------------------------------------------
        public override int getInt()
		//-------------------------------------------
        {
            // The cast truncates toward zero: 2.9 gives 2 and -2.9 gives -2.
            return (int)_value;
        }
	} 
} 
