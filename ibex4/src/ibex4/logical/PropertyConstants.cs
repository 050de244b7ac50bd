/*
 * Static lookup tables of property names and ids, filled once by the static constructor. It fills
 * a list of shorthand names, and a wider list of shorthand and compound names. It also fills one
 * entry for values that must not be trimmed, and an array of the property ids that are inherited
 * or flagged to be appended anyway.
 */
namespace ibex4.logical {

using System;
using System.Collections;
using ibex4.collections;
using ibex4.constants;

class PropertyConstants
{
	public static GenericMap _shortHandAndCompoundPropertyList = new GenericMap();
	public static GenericMap _shortHandPropertyList = new GenericMap();
	public static GenericMap _propertiesWhichShouldNotBeTrimmed = new GenericMap();
	public static Int16[] _inheritedOrShouldBeInheritedProperties;

	static PropertyConstants()
	{
		// Key and value here are the same string.
		_propertiesWhichShouldNotBeTrimmed.Add("character", "character");

		_shortHandPropertyList.Add("background", 1);
		_shortHandPropertyList.Add("background-position", 1);
		_shortHandPropertyList.Add("border", 1);
		_shortHandPropertyList.Add("border-bottom", 1);
		_shortHandPropertyList.Add("border-color", 1);
		_shortHandPropertyList.Add("border-left", 1);
		_shortHandPropertyList.Add("border-right", 1);
		_shortHandPropertyList.Add("border-style", 1);
		_shortHandPropertyList.Add("border-spacing", 1);
		_shortHandPropertyList.Add("border-top", 1);
		_shortHandPropertyList.Add("border-width", 1);
		_shortHandPropertyList.Add("font", 1);
		_shortHandPropertyList.Add("margin", 1);
		_shortHandPropertyList.Add("padding", 1);
		_shortHandPropertyList.Add("page-break-before", 1);
		_shortHandPropertyList.Add("page-break-after", 1);
		_shortHandPropertyList.Add("page-break-inside", 1);
		_shortHandPropertyList.Add("position", 1);
		_shortHandPropertyList.Add("size", 1);
		_shortHandPropertyList.Add("vertical-align", 1);
		_shortHandPropertyList.Add("white-space", 1);
		_shortHandPropertyList.Add("text-decoration", 1);

		// The copy is made at this point, so border-break, ibex:bleed-width and ibex:trim-width,
		// which are added later, appear only in the shorthand list. The four space properties
		// added next appear only in the combined list.
		foreach (DictionaryEntry entry in _shortHandPropertyList)
		{
			_shortHandAndCompoundPropertyList.Add(entry.Key, entry.Value);
		}

		_shortHandAndCompoundPropertyList.Add("space-after", 1);
		_shortHandAndCompoundPropertyList.Add("space-end", 1);
		_shortHandAndCompoundPropertyList.Add("space-start", 1);
		_shortHandAndCompoundPropertyList.Add("space-before", 1);

		// We need to be able to propagate
		//
		// border-break
		// ibex:bleed-width
		// ibex:trim-width.
		
		_shortHandPropertyList.Add("border-break", 1);
		_shortHandPropertyList.Add("ibex:bleed-width", 1);
		_shortHandPropertyList.Add("ibex:trim-width", 1);

		// Also build the _inheritedOrShouldBeInheritedProperties
		GenericList gl = new GenericList();

		// Ids 0 through 340 are scanned in order, so the resulting array is sorted ascending. Both
		// Ids tables need at least 341 entries.
		for (Int16 a=0 ; a < 341 ; a++)
		{
			if (Ids.inherited[a] || Ids.appendEvenIfNotInherited[a])
			{
				gl.push_back(a);
			}
		}

		_inheritedOrShouldBeInheritedProperties = (Int16[])gl.ToArray(typeof(Int16));
	}
}

}
