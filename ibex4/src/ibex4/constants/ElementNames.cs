/*
 * String constants for the local names of formatting object elements, loosely grouped by initial
 * letter with blank lines between groups. Each value is a bare name without a prefix, "block"
 * rather than "fo:block", so a name alone does not show which namespace an element belongs to and
 * has to be paired with a check against Namespaces.FO. The constants are const, so their values
 * are compiled into each caller and can serve as case labels when switching on a name.
 */
namespace ibex4.constants {
   internal class ElementNames {
      public const string BLOCK                             =  "block";
      public const string BLOCK_CONTAINER                   =  "block-container";
      public const string BASIC_LINK                        =  "basic-link";
      public const string BEGIN_INDEX_RANGE                 =  "begin-index-range";
      public const string BIDI_OVERRIDE                     =  "bidi-override";
      /// <summary>
      /// The outline elements nest: BOOKMARK_TREE holds BOOKMARK entries, and each BOOKMARK carries
      /// a BOOKMARK_TITLE and may hold further bookmarks.
      /// </summary>
      public const string BOOKMARK_TREE                     =  "bookmark-tree";
      public const string BOOKMARK                          =  "bookmark";
      public const string BOOKMARK_TITLE                    =  "bookmark-title";
      /// <summary>
      /// CONDITIONAL_PAGE_MASTER_REFERENCE is listed here by its initial letter but belongs with
      /// the SINGLE_ and REPEATABLE_ page master references further down.
      /// </summary>
      public const string CONDITIONAL_PAGE_MASTER_REFERENCE =  "conditional-page-master-reference";
      public const string CHARACTER                         =  "character";
      public const string COLOR_PROFILE                     =  "color-profile";
      public const string CHANGE_BAR_BEGIN                  =  "change-bar-begin";
      public const string CHANGE_BAR_END                    =  "change-bar-end";
      public const string DECLARATIONS                      =  "declarations";
      public const string EXTERNAL_GRAPHIC                  =  "external-graphic";
      public const string END_INDEX_RANGE                   =  "end-index-range";
      /// <summary>
      /// The extension region names are not among the five REGION_* names further down, so a test
      /// written against those five does not match them.
      /// </summary>
      public const string EXTENSION_REGION_START            =  "extension-region-start";
      public const string EXTENSION_REGION_END              =  "extension-region-end";
      public const string FLOW                              =  "flow";
      public const string FOOTNOTE                          =  "footnote";
      public const string FOOTNOTE_BODY                     =  "footnote-body";
      public const string FLOAT                             =  "float";
      /// <summary>
      /// Flow map group: FLOW_MAP holds FLOW_ASSIGNMENT entries, each pairing a FLOW_SOURCE_LIST of
      /// FLOW_NAME_SPECIFIER elements with a FLOW_TARGET_LIST of REGION_NAME_SPECIFIER elements.
      /// </summary>
      public const string FLOW_MAP                          =  "flow-map";
      public const string FLOW_ASSIGNMENT                   =  "flow-assignment";
      public const string FLOW_SOURCE_LIST                  =  "flow-source-list";
      public const string FLOW_TARGET_LIST                  =  "flow-target-list";
      public const string FLOW_NAME_SPECIFIER               =  "flow-name-specifier";
      public const string FOLIO_PREFIX                      =  "folio-prefix";
      public const string FOLIO_SUFFIX                      =  "folio-suffix";
      public const string REGION_NAME_SPECIFIER             =  "region-name-specifier";
      public const string MARGINALIA                        =  "marginalia";
      public const string MARGINALIA_BODY                   =  "marginalia-body";

      /// <summary>
      /// INLINE and INLINE_CONTAINER, like BLOCK and BLOCK_CONTAINER, differ only by a suffix, so
      /// prefix or substring tests would confuse them; only whole-string comparison tells them
      /// apart.
      /// </summary>
      public const string INLINE                            =  "inline";
      public const string INLINE_CONTAINER                  =  "inline-container";
      public const string INITIAL_PROPERTY_SET              =  "initial-property-set";
      /// <summary>
      /// Content inside an instream foreign object comes from another XML vocabulary whose local
      /// names can equal these values, for example an SVG title element against TITLE, so the
      /// namespace check matters there.
      /// </summary>
      public const string INSTREAM_FOREIGN_OBJECT           =  "instream-foreign-object";
      public const string LAYOUT_MASTER_SET                 =  "layout-master-set";
      /// <summary>
      /// LIST_BLOCK contains LIST_ITEM elements, each with one LIST_ITEM_LABEL and one
      /// LIST_ITEM_BODY.
      /// </summary>
      public const string LIST_BLOCK                        =  "list-block";
      public const string LIST_ITEM                         =  "list-item";
      public const string LIST_ITEM_LABEL                   =  "list-item-label";
      public const string LIST_ITEM_BODY                    =  "list-item-body";
      public const string LEADER                            =  "leader";
      public const string MARKER                            =  "marker";
      public const string MULTI_TOGGLE                      =  "multi-toggle";
      public const string MULTI_SWITCH                      =  "multi-switch";
      public const string MULTI_PROPERTIES                  =  "multi-properties";
      public const string MULTI_PROPERTY_SET                =  "multi-property-set";
      public const string MULTI_CASE                        =  "multi-case";
      public const string INDEX_PAGE_CITATION_LIST          =  "index-page-citation-list";
      public const string INDEX_KEY_REFERENCE               =  "index-key-reference";
      public const string INDEX_PAGE_NUMBER_PREFIX          =  "index-page-number-prefix";
      public const string INDEX_PAGE_NUMBER_SUFFIX          =  "index-page-number-suffix";
      public const string INDEX_PAGE_CITATION_LIST_SEPARATOR=  "index-page-citation-list-separator";
      public const string INDEX_PAGE_CITATION_RANGE_SEPARATOR= "index-page-citation-range-separator";
      /// <summary>
      /// INDEX_RANGE_BEGIN and INDEX_RANGE_END differ in value from BEGIN_INDEX_RANGE and
      /// END_INDEX_RANGE above, so each pair matches only its own word order, "index-range-begin"
      /// versus "begin-index-range".
      /// </summary>
      public const string INDEX_RANGE_BEGIN                 =  "index-range-begin";
      public const string INDEX_RANGE_END                   =  "index-range-end";

      /// <summary>
      /// PAGE_SEQUENCE_MASTER sits inside LAYOUT_MASTER_SET and picks page masters through the
      /// reference elements, while PAGE_SEQUENCE carries content; the shared prefix does not relate
      /// them by value.
      /// </summary>
      public const string PAGE_SEQUENCE                     =  "page-sequence";
      public const string PAGE_SEQUENCE_WRAPPER             =  "page-sequence-wrapper";
      public const string PAGE_SEQUENCE_MASTER              =  "page-sequence-master";
      public const string PAGE_NUMBER                       =  "page-number";
      public const string PAGE_NUMBER_CITATION              =  "page-number-citation";
      public const string PAGE_NUMBER_CITATION_LAST         =  "page-number-citation-last";

      /// <summary>
      /// The five REGION_* names are the regions of a simple page master: the body and the four
      /// regions before, after, start and end of it.
      /// </summary>
      public const string REGION_BODY                       =  "region-body";
      public const string REGION_BEFORE                     =  "region-before";
      public const string REGION_AFTER                      =  "region-after";
      public const string REGION_START                      =  "region-start";
      public const string REGION_END                        =  "region-end";
      public const string RETRIEVE_MARKER                   =  "retrieve-marker";
      public const string RETRIEVE_TABLE_MARKER             =  "retrieve-table-marker";
      public const string REPEATABLE_PAGE_MASTER_REFERENCE  =  "repeatable-page-master-reference";
      public const string REPEATABLE_PAGE_MASTER_ALTERNATIVES= "repeatable-page-master-alternatives";
      public const string ROOT                              =  "root";

      public const string SIMPLE_PAGE_MASTER             =  "simple-page-master";
      public const string SINGLE_PAGE_MASTER_REFERENCE   =  "single-page-master-reference";
      public const string SCALING_VALUE_CITATION         =  "scaling-value-citation";
      public const string STATIC_CONTENT                 =  "static-content";

      /// <summary>
      /// Table family: TABLE_AND_CAPTION holds TABLE_CAPTION and TABLE; a TABLE holds TABLE_COLUMN,
      /// TABLE_HEADER, TABLE_FOOTER and TABLE_BODY, whose content uses TABLE_ROW and TABLE_CELL.
      /// </summary>
      public const string TABLE             =  "table";
      public const string TABLE_FOOTER      =  "table-footer";
      public const string TABLE_HEADER      =  "table-header";
      public const string TABLE_BODY        =  "table-body";
      public const string TABLE_CELL        =  "table-cell";
      public const string TABLE_ROW         =  "table-row";
      public const string TABLE_COLUMN      =  "table-column";
      public const string TABLE_CAPTION     =  "table-caption";
      public const string TABLE_AND_CAPTION =  "table-and-caption";
      /// <summary>
      /// TITLE has the same value as AttributeNames.INFOTITLE, yet one names an element and the
      /// other an attribute, so they are not interchangeable.
      /// </summary>
      public const string TITLE             =  "title";
      public const string WRAPPER           =  "wrapper";
   }
}
