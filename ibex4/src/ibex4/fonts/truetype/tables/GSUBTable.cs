/*
 * Holds the parsed parts of a GSUB table. The script, feature and lookup lists start out empty,
 * and an address and the three list offsets are kept as integers.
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
	class GSUBTable
	{
		public int address;

		public ScriptList scriptList = new ScriptList();
		public FeatureListTable featureListTable = new FeatureListTable();
		public LookupListTable lookupListTable = new LookupListTable();

		public int scriptListOffset;
		
		public int featureListOffset;
		public int lookupListOffset;
	}
}
