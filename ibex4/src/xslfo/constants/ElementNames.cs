/*
 * Collects the qualified names of standard XSL-FO elements as compile-time string constants, each
 * with the fo: prefix. Because they are const, unlike the static readonly fields in RegionNames,
 * they can be used directly as switch case labels. They also compile into each place that uses
 * them.
 */
using System;
namespace xslfo.constants
{
	/// <summary>
	/// This file contains the names of all XSLfo elements not covered by the "IbexElementNames" class.
	/// </summary>
	internal class ElementNames
	{
		// STANDARD XSL-FO names
		public const String BLOCK="fo:block";
		/// <summary>
		/// Matching against these is exact and case-sensitive when done with string equality. A
		/// name written without the fo: prefix will not equal any constant here.
		/// </summary>
		public const String BLOCK_CONTAINER="fo:block-container";
		public const String BASIC_LINK="fo:basic-link";
		public const String BEGIN_INDEX_RANGE="fo:begin-index-range";
		public const String CONDITIONAL_PAGE_MASTER_REFERENCE="fo:conditional-page-master-reference";
		public const String CHARACTER="fo:character";
		public const String COLOR_PROFILE="fo:color-profile";
		public const String DECLARATIONS="fo:declarations";
		public const String EXTERNAL_GRAPHIC="fo:external-graphic";
		public const String END_INDEX_RANGE="fo:end-index-range";
		public const String FLOW="fo:flow";
		public const String FOOTNOTE="fo:footnote";
		public const String FOOTNOTE_BODY="fo:footnote-body";
		public const String FLOAT="fo:float";
		public const String INLINE="fo:inline";
		public const String INLINE_CONTAINER="fo:inline-container";
		public const String INSTREAM_FOREIGN_OBJECT="fo:instream-foreign-object";
		public const String LAYOUT_MASTER_SET="fo:layout-master-set";
		
		/// <summary>
		/// The four list element names: the list block, its items, and each item's label and body.
		/// </summary>
		public const String LIST_BLOCK="fo:list-block";
		public const String LIST_ITEM="fo:list-item";
		public const String LIST_ITEM_LABEL="fo:list-item-label";
		public const String LIST_ITEM_BODY="fo:list-item-body";
		
		public const String LEADER="fo:leader";
		public const String MARKER="fo:marker";
		public const String INDEX_ITEM="fo:index-item";
		public const String PAGE_SEQUENCE="fo:page-sequence";
		public const String PAGE_INDEX="fo:page-index";
		public const String PAGE_SEQUENCE_MASTER="fo:page-sequence-master";
		public const String PAGE_NUMBER="fo:page-number";
		public const String PAGE_NUMBER_CITATION="fo:page-number-citation";
		/// <summary>
		/// These are element names with the fo: prefix. The region values in RegionNames are
		/// different strings, with no prefix, so the two sets cannot be compared with each other
		/// directly.
		/// </summary>
		public const String REGION_BODY="fo:region-body";
		public const String REGION_BEFORE="fo:region-before";
		public const String REGION_AFTER="fo:region-after";
		public const String REGION_START="fo:region-start";
		public const String REGION_END="fo:region-end";

		/// <summary>
		/// Marker retrieval names, for page-level and table-level retrieval.
		/// </summary>
		public const String RETRIEVE_MARKER="fo:retrieve-marker";
		public const String RETRIEVE_TABLE_MARKER="fo:retrieve-table-marker";

		/// <summary>
		/// Page master reference names, used inside a page sequence master.
		/// </summary>
		public const String REPEATABLE_PAGE_MASTER_REFERENCE="fo:repeatable-page-master-reference";
		public const String REPEATABLE_PAGE_MASTER_ALTERNATIVES="fo:repeatable-page-master-alternatives";

		public const String ROOT="fo:root";
		public const String SIMPLE_PAGE_MASTER="fo:simple-page-master";
		public const String SINGLE_PAGE_MASTER_REFERENCE="fo:single-page-master-reference";
		public const String STATIC_CONTENT="fo:static-content";
		
		/// <summary>
		/// Table structure names. The order of declaration has no effect, so a new name can go in
		/// any group.
		/// </summary>
		public const String TABLE="fo:table";
		public const String TABLE_FOOTER="fo:table-footer";
		public const String TABLE_HEADER="fo:table-header";
		public const String TABLE_BODY="fo:table-body";
		public const String TABLE_CELL="fo:table-cell";
		public const String TABLE_ROW="fo:table-row";
		public const String TABLE_COLUMN="fo:table-column";
		
		public const String TABLE_CAPTION="fo:table-caption";
		public const String TABLE_AND_CAPTION="fo:table-and-caption";
		public const String TITLE="fo:title";
		public const String WRAPPER="fo:wrapper";
	}
}
