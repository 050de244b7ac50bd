/*
 * Holds a lookup list: the number of lookups and the offsets of their tables.
 */
using System;
using ibex4.collections;
using ibex4.fonts.truetype.tables;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils;
using ibex4.visitors;
using ibex4.exceptions;
namespace ibex4.fonts.truetype.tables
{
	class LookupListTable
	{
		public int LookupCount;
		public int[] lookupTableOffsets; // Of 16 bits each. Convert to int.
	}
}
