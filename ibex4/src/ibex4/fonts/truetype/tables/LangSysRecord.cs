/*
 * One language-system entry: a tag and the offset of its language system table, held as a long.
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
	class LangSysRecord
	{
		public string tag;
		public long offsetOfLanguageSystemTable;
	}
}
