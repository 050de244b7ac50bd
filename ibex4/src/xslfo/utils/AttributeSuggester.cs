/*
 * Logs an info hint naming the proper XSL-FO attribute when an unrecognised attribute matches a
 * small table of common wrong names.
 */
using System;
using torbera.logging;

using xslfo.collections;

namespace xslfo.utils
{
	class AttributeSuggester
	{
		private AttributeSuggester(){}

		static GenericMap _map;

		static AttributeSuggester()
		{
			_map = new GenericMap();
			_map["indent-left"]="start-indent";
			_map["indent-right"]="end-indent";
			_map["left-indent"]="start-indent";
			_map["right-indent"]="end-indent";
			_map["align"]="text-align";
			_map["refid"]="ref-id";
		}

		public static void suggest(String badName)
		{
			if(badName==null)
				return;
			// Lookup ignores case because table keys are lowercase: "Align" finds "text-align".
			String gName=_map.getString(badName.ToLower());
			if(gName!=null)
			{
				Logger.getLogger().info("The attribute '"+badName+"' is not recognised, try '"+gName+"'");
			}
		}
	}
}
