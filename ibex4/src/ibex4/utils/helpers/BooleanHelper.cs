/*
 * Thin wrappers that turn strings and boxed values into bool; a null object reads as false.
 */
using System;

namespace ibex4.utils.helpers
{
	class BooleanHelper
	{
		public static bool Parse(string s)
		{
			return Boolean.Parse(s);
		} // Parse

		public static bool boolFromObject(object obj) 
		{
			if  (obj == null) 
			{
				return false;
			}
			return ((bool)obj);
		} // boolFromObject
	} // class BooleanHelper
}
