/*
 * Zero-width text element that adds nothing to PCDATA_ZeroWidthElement. All its behaviour,
 * including how it counts as whitespace, is inherited.
 */
using Fraction = ibex4.layout.Fraction;

namespace ibex4.formattingobjects
{
	using ibex4.interfaces;
	using ibex4.visitors;
	using GenericIterator = ibex4.collections.GenericIterator;

	using GenericList = ibex4.collections.GenericList;

	using GenericMap = ibex4.collections.GenericMap;

	using AreaStack = ibex4.collections.AreaStack;

	using GenericStack = ibex4.collections.GenericStack;

	using ibex4;

	using ibex4.layout;
	using ibex4.regions;
	using ibex4.utils;
	using ibex4.utils.borderresolvers;
	using QName = ibex4.utils.QName;

	using ibex4.destinations.pdf.writers;
	using ibex4.destinations.pdf;
	using ibex4.renderer;


	/// <summary>
	/// Being a distinct type is its only difference from the base, which lets code tell it apart by
	/// type.
	/// </summary>
	internal class PCDATA_ZeroWidthSpace : PCDATA_ZeroWidthElement
	{

		public PCDATA_ZeroWidthSpace(RenderingContext rc) : base(rc)
		{
		}

	}

}
