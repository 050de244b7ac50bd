/*
 * One script entry: a tag and the offset to its script table, measured from the start of the
 * script list.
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
	class ScriptRecord
	{
		public string tag;
		public int offsetToScriptTableFromBeginningOfScriptList;
	}
}
