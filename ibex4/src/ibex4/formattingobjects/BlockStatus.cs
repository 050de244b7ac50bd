/*
 * Defines three block status bit flags with values 1, 4 and 8, combinable with | and testable with
 * &; the class itself cannot be instantiated.
 */
using ibex4.exceptions;
using ibex4.collections;
using ibex4.constants;
using ibex4.fonts;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.utils;
using ibex4.xml;
using ibex4.utils.helpers;
using ibex4.regions;
namespace ibex4.formattingobjects
{
	internal abstract class BlockStatus
	{
		public const int IS_CONTAINED = 1 << 0;
		public const int IS_TOP_LEVEL = 1 << 2;
		public const int IS_INCOMPLETE = 1 << 3;
		protected BlockStatus() {}
	}
}
