/*
 * One script table: the offset of the default language system, a count, and a list of
 * language-system records that starts empty.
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
	class ScriptTable
	{
		public int offsetOfDefaultLanguageSystemTable;
		public int LangSysCount;
		public GenericList langSysRecords = new GenericList();
	}
}
