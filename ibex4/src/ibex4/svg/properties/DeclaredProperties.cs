/*
 * Declares SVG presentation attributes as typed properties, each giving its attribute name and a
 * default to the NumericProperty or StringProperty base constructor, which reads the node. Numeric
 * values are resolved when the property is constructed. The stroke-dasharray property also turns
 * its string value into a list of floats on first request and caches that list for later calls.
 */
using System;
using ibex4.svg.nodes;
using ibex4.utils.helpers;


namespace ibex4.svg.properties
{
	//-------------------------------------------
	internal class HeightProperty : NumericProperty
	//-------------------------------------------
	{

		//-------------------------------------------
		public HeightProperty(Node node)
			: base("height", node, 0.0f)
		//-------------------------------------------
		{
		}
	}

	//-------------------------------------------
	internal class XProperty : NumericProperty
	//-------------------------------------------
	{

		//-------------------------------------------
		public XProperty(Node node)
			: base("x", node, 0)
		//-------------------------------------------
		{
		}
	}
	//-------------------------------------------
	internal class CXProperty : NumericProperty
	//-------------------------------------------
	{

		//-------------------------------------------
		public CXProperty(Node node)
			: base("cx", node, 0)
		//-------------------------------------------
		{
		}
	}
	//-------------------------------------------
	internal class CYProperty : NumericProperty
	//-------------------------------------------
	{

		//-------------------------------------------
		public CYProperty(Node node)
			: base("cy", node, 0)
		//-------------------------------------------
		{
		}
	}


	//-------------------------------------------
	internal class RProperty : NumericProperty
	//-------------------------------------------
	{

		//-------------------------------------------
		public RProperty(Node node)
			: base("r", node, 0)
		//-------------------------------------------
		{
		}
	}


	//-------------------------------------------
	internal class YProperty : NumericProperty
	//-------------------------------------------
	{

		//-------------------------------------------
		public YProperty(Node node)
			: base("y", node, 0)
		//-------------------------------------------
		{
		}
	} 

	//-------------------------------------------
	internal class ZIndexProperty : NumericProperty
	//-------------------------------------------
	{
		//-------------------------------------------
		public ZIndexProperty(Node node)
			: base("z-index", node, 0)
		//-------------------------------------------
		{
		}
	}

	//-------------------------------------------
	internal class StrokeDashArrayProperty : StringProperty
	//-------------------------------------------
	{
		/// <summary>
		/// Parsed dash lengths, filled by the first getArray call that produces a list; it stays
		/// null when the value is none or no list results, so those cases are worked out again on
		/// every call.
		/// </summary>
		private float[] _array;
		//-------------------------------------------
		public StrokeDashArrayProperty(Node node) : base("stroke-dasharray", node, "none", true)
		//-------------------------------------------
		{
		}
		//-------------------------------------------
		public bool getIsNone()
		//-------------------------------------------
		{
			// Exact, case-sensitive comparison; calling Equals on the literal returns false
			// instead of throwing when _value is null.
			return "none".Equals(_value);
		}
		//-------------------------------------------
		public float[] getArray()
		//-------------------------------------------
		{
			if (_array == null)
			{
				if (getIsNone())
				{
					return null;
				}
				char[] chars_to_replace = new char[] { ',', ' ' };
				// This check comes after getIsNone, which tolerates null, so a null value returns
				// null here rather than being parsed.
				if (_value == null)
				{
					return null;
				}
				// Merges a comma and a space next to it into one separator, e.g. "5, 3" becomes
				// "5,3" and "5 ,3" becomes "5 3", so each such pair reaches the split as one
				// separator; the first character is always kept, whatever it is.
				string val = "";
				for (int i = 0; i < _value.Length; i++)
				{
					char ch = _value[i];
					if (val.Length == 0)
					{
						val += ch;
						continue;
					}
					if (val[val.Length - 1] == ' ' && ch == ',')
					{
						continue;
					}
					if (val[val.Length - 1] == ',' && ch == ' ')
					{
						continue;
					}
					val += ch;
				}
				string[] list = StringHelper.Split(val, chars_to_replace);
				// A value with no entries has nothing to dash and is reported as null, the same as
				// none.
				if (list == null || list.Length == 0)
				{
					return null;
				}
				// An odd count is repeated once to make it even, e.g. "5,3,2" becomes 5,3,2,5,3,2,
				// following SVG's rule for odd dash lists.
				if (list.Length % 2 == 1)
				{
					string[] new_list = list;
					list = new string[new_list.Length * 2];
					Array.Copy(new_list, list, new_list.Length);
					Array.Copy(new_list, 0, list, new_list.Length, new_list.Length);
				}
				float[] new_array = new float[list.Length];
				for (int i = 0; i < list.Length; i++)
				{
					string val_2 = list[i];
					// Each entry is parsed by SvgRect.parseToFloat; no unit suffix is stripped at
					// this level.
					new_array[i] = SvgRect.parseToFloat(val_2);
				}
				_array = new_array;
			}
			// Later calls return the cached array, so every caller shares the same instance.
			return _array;
		}
	}
	//-------------------------------------------
	internal class StrokeLineCapProperty : StringProperty
	//-------------------------------------------
	{
		//-------------------------------------------
		public StrokeLineCapProperty(Node node) : base("stroke-linecap",node, "butt", true)
		//-------------------------------------------
		{
		}
	}
	//-------------------------------------------
	internal class StrokeLineJoinProperty : StringProperty
	//-------------------------------------------
	{
		//-------------------------------------------
		public StrokeLineJoinProperty(Node node) : base("stroke-linejoin", node, "miter", true)
		//-------------------------------------------
		{
		}
	}
	//-------------------------------------------
	internal class StrokeMiterLimitProperty : NumericProperty
	//-------------------------------------------
	{

		//-------------------------------------------
		public StrokeMiterLimitProperty(Node node)
			: base("stroke-miterlimit", node, 4)
		//-------------------------------------------
		{
		}
	} 
}
