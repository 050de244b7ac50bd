/*
 * Defines nine thin subclasses of SubsetIterator. Each one forwards the intermediate format, byte
 * offset and temp file name to the base constructor, adding the fo namespace value and one fixed
 * element name such as table-footer or folio-prefix. None adds members of its own, so the classes
 * differ only in the element name they pass.
 */
using System;

namespace ibex4.intermediateformat {
	/// <summary>
	/// Footer and header iterators pass identical arguments apart from the element name, so
	/// swapping the two strings would swap their behaviour.
	/// </summary>
	class FooterIterator : SubsetIterator {
		public FooterIterator(IntermediateFormat inter, long offset, String temp_file_name) : base(inter, offset, temp_file_name, halting_namespace_enum.fo, "table-footer") { }
	}

	class HeaderIterator : SubsetIterator {
		public HeaderIterator(IntermediateFormat inter, long offset, String temp_file_name) : base(inter, offset, temp_file_name, halting_namespace_enum.fo, "table-header") { }
	}

	class FolioPrefixIterator : SubsetIterator {
		public FolioPrefixIterator(IntermediateFormat inter, long offset, String temp_file_name) : base(inter, offset, temp_file_name, halting_namespace_enum.fo, "folio-prefix") { }
	}

	class FolioSuffixIterator : SubsetIterator {
		public FolioSuffixIterator(IntermediateFormat inter, long offset, String temp_file_name) : base(inter, offset, temp_file_name, halting_namespace_enum.fo, "folio-suffix") { }
	}

	class StaticContentIterator : SubsetIterator {
		public StaticContentIterator(IntermediateFormat inter, long offset, String temp_file_name) : base(inter, offset, temp_file_name, halting_namespace_enum.fo, "static-content") { }
	}

	/// <summary>
	/// The four index iterators share the index-page prefix in their names, while each element
	/// string remains distinct.
	/// </summary>
	class IndexPageNumberPrefixIterator : SubsetIterator {
		public IndexPageNumberPrefixIterator(IntermediateFormat inter, long offset, String temp_file_name) : base(inter, offset, temp_file_name, halting_namespace_enum.fo, "index-page-number-prefix") { }
	}

	class IndexPageNumberSuffixIterator : SubsetIterator {
		public IndexPageNumberSuffixIterator(IntermediateFormat inter, long offset, String temp_file_name) : base(inter, offset, temp_file_name, halting_namespace_enum.fo, "index-page-number-suffix") { }
	}

	class IndexPageCitationListSeparatorIterator : SubsetIterator {
		public IndexPageCitationListSeparatorIterator(IntermediateFormat inter, long offset, String temp_file_name) : base(inter, offset, temp_file_name, halting_namespace_enum.fo, "index-page-citation-list-separator") { }
	}

	class IndexPageCitationRangeSeparatorIterator : SubsetIterator {
		public IndexPageCitationRangeSeparatorIterator(IntermediateFormat inter, long offset, String temp_file_name) : base(inter, offset, temp_file_name, halting_namespace_enum.fo, "index-page-citation-range-separator") { }
	}
}
