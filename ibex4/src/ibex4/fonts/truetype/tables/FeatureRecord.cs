/*
 * One feature-list entry: a tag string and an offset measured from the start of the feature list.
 */
using ibex4.collections;
using ibex4.fonts.truetype.tables;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils;
using ibex4.visitors;
using ibex4.exceptions;
namespace ibex4.fonts.truetype.tables
{
	class FeatureRecord
	{
		public string tag;
		public int offsetToFeatureTableFromBeginningOfFeatureList;
	}
}
