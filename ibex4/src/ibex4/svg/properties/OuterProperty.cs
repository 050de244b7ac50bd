/*
 * Reads an outer width or height attribute from the SVG node's own attributes only, with no
 * inherited lookup and without NumericProperty's set. Units keep their full multipliers, and plain
 * numbers get the same 750 multiplier as px. A percentage is resolved against a width or height
 * property of the containing formatting object, with a configured default used when that cannot be
 * done.
 */
using System;
using ibex4.utils.helpers;
using ibex4.svg.nodes;
using ibex4.logical;
using ibex4.collections;

namespace ibex4.svg.properties
{
	//-------------------------------------------
	internal abstract class OuterProperty : NumericProperty
	//-------------------------------------------
	{
		//-------------------------------------------
		public OuterProperty(SvgNode node, string name)
		//-------------------------------------------
		{
			GenericMap atts = node.getAttributes();
			if (atts == null)
			{
				_value = 0;
				return;
			}
			// A missing attribute map or attribute yields 0 rather than a configured default.
			if(!atts.ContainsKey(name))
			{
				_value = 0;
				return;
			}
			string val = atts.getString(name);
            float mult = 1.0f;
            if (val != null)
            {
                StringMultiplierPair pair = new StringMultiplierPair(val);
                if(NumericProperty.getMultiplerFromUnitsAndRemove(pair,false))
                {
                    val = pair.str;
                    mult = pair.multiplier;
                }
                else
				if (val.EndsWith("%"))
				{
					if ("width".Equals(name))
					{
						// The percent branch returns directly, so the multiplier and conversion
						// below are not applied to its result.
						_value = lookForDimensionsOnContainingFOElement(node, name, val, node.getInfo().rc.Settings.SVGDefaultWidthPoints * 1000);//we need points
					}
					else
					{
						_value = lookForDimensionsOnContainingFOElement(node, name, val, node.getInfo().rc.Settings.SVGDefaultHeightPoints * 1000);//we need points
					}
					return;
				}
                else
                {
                    // Unitless text is scaled like px with return_pixels false, e.g. "200" gives
                    // 150000.
                    mult = 750.0f;
                }
            }
			try
			{
				_value = Convert.ToSingle(val,ByteHelper.NZFormat) * mult;
			}
			catch(System.Exception)
			{
			}
		}
		//-------------------------------------------
		private float lookForDimensionsOnContainingFOElement(SvgNode node, string attribute_name, string specified, float adefault)
		//-------------------------------------------
		{
			if ("width".Equals(attribute_name))
			{
				return lookForDimensionsOnContainingFOElement(node, specified, adefault, 99, 100);
			}
			else if ("height".Equals(attribute_name))
			{
				return lookForDimensionsOnContainingFOElement(node, specified, adefault, 98, 97);
			}
			return adefault;
		}

		//-------------------------------------------
		private float lookForDimensionsOnContainingFOElement(SvgNode node, string specified, float adefault, short property_id, short fallback_property_id)
		//-------------------------------------------
		{
			ObjectWithAttributes fo = node.getInfo().containing_fo;
			if (fo == null)
			{
				return adefault;
			}
			if (specified == null)
			{
				return adefault;
			}
			if (!specified.EndsWith("%"))
			{
				return adefault;
			}
			try
			{
				// The property id is used if present, otherwise the fallback id; the default is
				// returned if neither is present, or if the property is auto, is a scaling
				// constant or is specified as "auto".
				if (!fo.getHasProperty(property_id) && !fo.getHasProperty(fallback_property_id))
				{
					return adefault;
				}
				// property_id is read when present, otherwise the fallback property is read.
				short id = fo.getHasProperty(property_id) ? property_id : fallback_property_id;
				ibex4.properties.Property prop = fo.get(id);
				if (prop.getIsAuto(fo) || prop.getIsAScalingConstant())
				{
					return adefault;
				}
				string s = fo.get(id).getSpecifiedWithUnits();
				if ("auto".Equals(s))
				{
					return adefault;
				}
				float full = fo.get(id).getMps(fo);
				specified = StringHelper.removeTrailing(specified, "%");
				// For example, "50%" against a full value of 200000 gives 0.5 × 200000 = 100000; a
				// zero or negative percentage, or any exception, returns the default.
				float percent = SvgRect.parseToFloat(specified);
				if (percent <= 0)
				{
					return adefault;
				}
				percent /= 100;
				return percent * full;
			}
			catch (System.Exception)
			{
				return adefault;
			}
		}
	} 
}
