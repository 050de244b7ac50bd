/*
 * Holds an OpenType feature list: a feature count and the array of feature records read from the
 * font.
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
	class FeatureListTable
	{
		public int FeatureCount;
		public FeatureRecord[] features;
	}
}
