/*
 * Holds a script list: the number of scripts, stored as a long, and the records for those scripts.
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
	class ScriptList
	{
		public long scriptCount;
		public ScriptRecord[] scriptRecords; // length scriptCount.
	}
}
