/*
 * Checks that an attribute's value can be parsed; display-align is the only attribute actually
 * checked, and every other id is accepted.
 */
using System;
using xslfo.constants;
using RegexWrapper = xslfo.regex.RegexWrapper;

namespace xslfo.utils {
	/// <summary>
	/// check whether an attribute has a parseable value.
	/// </summary>
internal class AttributeValidator
{
	private AttributeValidator() {}

	public static bool isValid( int id, string value )
	{
		switch( id )
		{ 
			case Ids.DISPLAY_ALIGN:
				return isValidDisplayAlign( value );
		}
		return true;
	}

	public static bool isValidDisplayAlign( string value ) 
	{
		// The pattern accepts the four keywords auto, before, after and center.
		RegexWrapper wrapper = new RegexWrapper("auto|before|after|center");
		if ( ! wrapper.IsMatch( value ) )
		{
			// Bad values are logged as a warning that names the attribute and quotes the value,
			// and false is returned for the caller to act on.
			torbera.logging.Logger.getLogger().warning( "Attribute " + Ids.names[Ids.DISPLAY_ALIGN] + " has invalid value '" + value  + "'" ); 
			return false;
		}
		return true;
	}

}}
