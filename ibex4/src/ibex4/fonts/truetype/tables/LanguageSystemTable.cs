/*
 * Fields of one language system table: lookup order, required feature index, feature count and the
 * array of feature indices.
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
	class LanguageSystemTable
	{
		public int LookupOrder;
		public int ReqFeatureIndex;
		public int FeatureCount;
		public int[] featureIndices;
	}
}
