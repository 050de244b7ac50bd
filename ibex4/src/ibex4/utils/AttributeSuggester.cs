/*
 * Logs a hint when an unrecognised attribute name matches a known misspelling. The static map of
 * wrong names to suggested names is built once, and the class cannot be instantiated.
 */
using System;
using ibex4.collections;
using ibex4.logging;
using ibex4.utils.helpers;

namespace ibex4.utils {
    internal class AttributeSuggester {

        static private GenericMap _attribute_to_suggestion_map;

        private AttributeSuggester() {
        }

        static AttributeSuggester() {
            _attribute_to_suggestion_map = new GenericMap();
            _attribute_to_suggestion_map["indent-left"] = "start-indent";
            _attribute_to_suggestion_map["indent-right"] = "end-indent";
            _attribute_to_suggestion_map["left-indent"] = "start-indent";
            _attribute_to_suggestion_map["right-indent"] = "end-indent";
            _attribute_to_suggestion_map["align"] = "text-align";
            _attribute_to_suggestion_map["refid"] = "ref-id";
        }

        static public void suggest(string badName) {
            if (badName == null) {
                return;
            }
            // The lookup is lowercased, so "Align" finds "align" and suggests "text-align". An
            // unmapped name logs nothing.
            string replacement = _attribute_to_suggestion_map.getString(badName.ToLower());
            if (replacement != null) {
                Logger.getLogger().info("The attribute '" + badName + "' is not recognised, try '" + replacement + "'");
            }
        }
    }
}
