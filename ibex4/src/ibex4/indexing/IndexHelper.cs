/*
 * Turns an index page citation list into inline page-number text. generate first calls
 * preprocessing, which resolves each index-key reference to the physical pages recorded for its
 * key. It then merges pages across references in the way selected by property 228, optionally
 * joins consecutive pages when property 229 is "merge", and sorts the result.
 * generate_InlineContent then writes each citation into the current text destination, with
 * separators, prefixes and suffixes, and formats page numbers in their page sequence's style. The
 * XMLContext stack is shared state: each citation pushes one wrapper and pops it at the end.
 */
namespace ibex4.indexing
{
    using ibex4.bidi;
    using ibex4.collections;
    using ibex4.destinations.pdf;
    using ibex4.formattingobjects;
    using ibex4.formattingobjects.inline;
    using ibex4.interfaces;
    using ibex4.intermediateformat;
    using ibex4.logging;
    using ibex4.logical;
    using ibex4.renderer;
    using ibex4.utils;
    using ibex4.utils.helpers;
    using ibex4.xml;
    using ibex4.xml.tags;

    internal class IndexHelper
    {

        /// <summary>
        /// Converts a physical page number into the logical number shown to readers, using the
        /// catalog. It then formats that number with the number format of the page sequence that
        /// holds the page, which may produce Roman numerals.
        /// </summary>
        private string getNumberFormattedWithContainingPageSequence(RenderingContext rc, long containing_page_sequence_ono, int page_number)
        {
            Catalog c = rc.getCatalog();

            int logical_page = c.getLogicalPageNumberFromPhysical(page_number);

            string page_seq_num_format = rc.getNumberFormatForPageSequence(containing_page_sequence_ono);

            string s = IntHelper.formatNumberMaybeRoman(rc, page_seq_num_format, logical_page);

            return s;
        }

        /// <summary>
        /// Appends plain text as a PCDATA node. The node's parent is whatever is on top of the
        /// context stack at the time, so words written inside a pushed wrapper belong to that
        /// wrapper.
        /// </summary>
        private void addWord(RenderingContext rc, XMLContext context, string text)
        {
            PCDATA pcdata = new PCDATA(rc);
            pcdata.setParent(context.peek());
            pcdata.append(text, rc.getBidiTypeResolver());

            Tag.appendInlineToCurrentTextDestination(context, pcdata);
        }

        /// <summary>
        /// Returns null when the current parent cannot take inline content, and generate then
        /// stops. Otherwise it returns a list with one IndexKeyReference for each reference whose
        /// key matched at least one valid page.
        /// </summary>
        private IndexPageCitationList preprocessing(RenderingContext rc, XMLContext context, FOIndexPageCitationList fo_index_page_citation_list, IReadOnlyList entries)
        {
            ObjectWithAttributes parent = context.peek();

            if (!parent.getCanContainInlineLevelChildren())
            {
                Logger.getLogger().info("found a index-page-citation-list at " + fo_index_page_citation_list.getXMLLocation()
                    + " inside an element which cannot contain inline elements");
                return null;
            }

            IndexPageCitationList index_page_citation_list = new IndexPageCitationList();

            IndexEntry index_entry;
            IndexEntryRangeBegin index_entry_range_begin;

            foreach (FOIndexKeyReference fo_index_key_reference in entries)
            {
                // If a reference lacks property 226, it is logged as missing its ref-index-key
                // attribute and skipped. An empty key or a key with no recorded entries is also
                // skipped, without a message.
                if (!fo_index_key_reference.getHasProperty(226))
                {
                    Logger.getLogger().warning("index-key-reference at " + fo_index_key_reference.getXMLLocation()
                        + " has no ref-index-key attribute");
                    continue;
                }

                string sort_key = fo_index_key_reference.get(226).getSpecifiedWithUnits();
                if (StringHelper.empty(sort_key))
                {
                    continue;
                }

                GenericList matches = rc.getIndexEntriesForIndexKey(sort_key);

                if (GenericList.empty(matches))
                {
                    continue;
                }

                // Keyed by physical page number, so each page appears once per reference and the
                // pages come out in page order.
                IbexSortedList pages_for_this_sort_key = new IbexSortedList();

                foreach (AbstractIndexingObject ent in matches)
                {
                    if (ent is IndexEntry)
                    {
                        index_entry = (IndexEntry)ent;

                        // When two entries name the same page, the first one wins and keeps its
                        // index class and page sequence data.
                        if (pages_for_this_sort_key.ContainsKey(index_entry.page_number_physical))
                        {
                            continue;
                        }

                        CitedPage page_reference = new CitedPage();
                        page_reference.creating_index_key_reference = fo_index_key_reference;
                        page_reference.page_number_physical = index_entry.page_number_physical;
                        page_reference.index_class = index_entry.index_class;
                        page_reference.containing_page_sequence_ono = index_entry.containing_page_sequence_ono;
                        page_reference.containing_page_sequence_header_offset = index_entry.containing_page_sequence_header_offset;

                        pages_for_this_sort_key.Add(page_reference.page_number_physical, page_reference);
                    }

                    if (ent is IndexEntryRangeBegin)
                    {
                        index_entry_range_begin = (IndexEntryRangeBegin)ent;

                        // A range whose end marker was never found contributes no pages; only a
                        // warning is logged.
                        if (!index_entry_range_begin.closed)
                        {
                            Logger.getLogger().warning("index-entry-range-begin at " + index_entry_range_begin.xml_location
                                + " did not find the corresponding ending entry");
                            continue;
                        }

                        // Each page from start to end inclusive becomes its own CitedPage. For
                        // example, a range from 5 to 7 adds pages 5, 6 and 7 and skips any page
                        // that is already present. If start is greater than end, the range adds
                        // nothing.
                        for (int i = index_entry_range_begin.page_number_physical_start; i <= index_entry_range_begin.page_number_physical_end; i++)
                        {
                            if (pages_for_this_sort_key.ContainsKey(i))
                            {
                                continue;
                            }

                            CitedPage page_reference = new CitedPage();
                            page_reference.creating_index_key_reference = fo_index_key_reference;
                            page_reference.page_number_physical = i;
                            page_reference.index_class = index_entry_range_begin.index_class;
                            page_reference.containing_page_sequence_ono = index_entry_range_begin.containing_page_sequence_ono;
                            page_reference.containing_page_sequence_header_offset = index_entry_range_begin.containing_page_sequence_header_offset;
                            pages_for_this_sort_key.Add(page_reference.page_number_physical, page_reference);
                        }

                    }
                }

                // This catches keys whose matches produced no pages at all, such as only unclosed
                // or empty ranges.
                if (IbexSortedList.empty(pages_for_this_sort_key))
                {
                    // if entries where found for the sort_key, but did not point to any valid page, the Count is still 0
                    continue;
                }

                IndexKeyReference index_key_reference = new IndexKeyReference();
                // The reference's object number is stored so that merged pages can later be traced
                // back to the reference that cited them.
                index_key_reference.index_key_reference_number = fo_index_key_reference.getObjectNumber();
                index_key_reference.key = sort_key;
                index_key_reference.page_references = pages_for_this_sort_key;

                index_page_citation_list.addPageReference(index_key_reference);
            }

            return index_page_citation_list;
        }

        /// <summary>
        /// An empty entry list produces no output. So does a parent that cannot hold inline
        /// content.
        /// </summary>
        public void generate(RenderingContext rc, XMLContext context, FOIndexPageCitationList fo_index_page_citation_list, IReadOnlyList entries)
        {
            if (GenericList.empty(entries))
            {
                return;
            }

            IndexPageCitationList index_page_citation_list
                = preprocessing(rc, context, fo_index_page_citation_list, entries);


            if (index_page_citation_list == null)
            {
                return;
            }

            index_page_citation_list.setIndexKeyReferenceNumbers(fo_index_page_citation_list);

            string leave_sep_attr = fo_index_page_citation_list.get(228)
                .getSpecifiedWithUnits();


            string attempt_merge_attr = fo_index_page_citation_list.get(229)
                .getSpecifiedWithUnits();


            // Any value of property 228 other than "leave-separate", including a missing one,
            // takes the merge path across references. In both paths, consecutive pages are joined
            // only when property 229 equals "merge".
            if ("leave-separate".Equals(leave_sep_attr))
            {
                index_page_citation_list.mergePagesAcrossIndexKeyReferences_LeaveSep(fo_index_page_citation_list);

                if ("merge".Equals(attempt_merge_attr))
                {
                    index_page_citation_list.StepB_MergeSequentialPageNumbers(
                            fo_index_page_citation_list
                            );
                }
            }
            else
            {
                index_page_citation_list.mergePagesAcrossIndexKeyReferences_Merge(fo_index_page_citation_list);

                if ("merge".Equals(attempt_merge_attr))
                {
                    index_page_citation_list.StepB_MergeSequentialPageNumbers(
                            fo_index_page_citation_list
                            );
                }
            }
            // The merged list is sorted in place, because the output loop below writes citations
            // in list order.
            index_page_citation_list.getMergedPageReferences().Sort(new CitedPageComparer());

            generate_InlineContent(rc, context, fo_index_page_citation_list, index_page_citation_list);

        }

        public void generate_InlineContent(RenderingContext rc, XMLContext
                context, FOIndexPageCitationList
                fo_index_page_citation_list,
                IndexPageCitationList index_page_citation_list)
        {
            // The first citation is written with no separator before it; every later one is
            // preceded by a separator.
            bool first_time = true;


            // When no list separator is set, the default separator is a comma kept on the same
            // line as the preceding number, followed by a space. The space is a separate
            // character, so a line break may fall after the comma.
            GenericMap nested_keep_map = new GenericMap();

            nested_keep_map.setString("character", StringHelper.make(','));
            nested_keep_map.setString("keep-with-previous.within-line", "always");

            GenericMap space_list = new GenericMap();

            space_list.setString("character", StringHelper.make(' '));


            ObjectWithAttributes parent = context.peek();
            IntermediateFormat iff = rc.getIntermediateFormat();

            FOIndexPageCitationListSeparator separator = fo_index_page_citation_list.getListSeparator();

            FOIndexPageCitationRangeSeparator rangeSeparator = fo_index_page_citation_list.getRangeSeparator();

            BidiTypeResolver resolver = rc.getBidiTypeResolver();


            foreach (CitedPage cited_page in index_page_citation_list.getMergedPageReferences())
            {
                if (first_time)
                {
                    first_time = false;
                }
                else
                {
                    // The character lookups below fall back to a space if the map's entry is
                    // missing or empty. Because both maps are filled above, they yield a comma and
                    // a space.
                    if (separator == null)
                    {
                        FOCharacter fc = new FOCharacter(rc);
                        fc.setProperties_ZOrder_Parent(nested_keep_map, context, true);
                        fc.setParent(parent);
                        char c = ' ';

                        if (nested_keep_map.ContainsKey("character"))

                        {
                            string cc = nested_keep_map.getString("character");
                            if (!StringHelper.empty(cc))
                            {
                                c = StringHelper.first_char(cc);
                            }
                        }

                        fc.appendCharacter(c, resolver);
                        Tag.appendInlineToCurrentTextDestination(context, fc);

                        FOCharacter fc3 = new FOCharacter(rc);
                        fc3.setProperties_ZOrder_Parent(space_list, context, true);
                        fc3.setParent(parent);

                        char c2 = ' ';

                        if (space_list.ContainsKey("character"))
                        {
                            string cc = space_list.getString("character");
                            if (!StringHelper.empty(cc))
                            {
                                c2 = StringHelper.first_char(cc);
                            }
                        }

                        fc3.appendCharacter(c2, resolver);
                        Tag.appendInlineToCurrentTextDestination(context, fc3);

                        first_time = false;
                    }
                    else
                    {
                        // A configured separator is written by replaying its stored XML from the
                        // recorded byte offset into the current context.
                        FolioPrefixHelper.readXMLFromIndexPageCitationListSeparator(rc, separator.getByteOffset(), context);
                    }
                }

                // Each citation is wrapped in an inline that takes its attributes from the citing
                // index-key reference, so styling on that reference applies to the prefix, number
                // and suffix. The wrapper stays pushed until popWrapper at the end of the loop
                // body.
                FOInline indexpagenumberwrap = new FOInline(rc);

                indexpagenumberwrap.setProperties_ZOrder_Parent(null, context, true);

                if (cited_page.creating_index_key_reference != null)
                {
                    indexpagenumberwrap.appendAttributesFrom(cited_page.creating_index_key_reference);
                }

                context.pushWrapper(indexpagenumberwrap);

                // Output order inside the wrapper is fixed: reference prefix, then folio prefix,
                // then number or range, then folio suffix, then reference suffix.
                if (cited_page.creating_index_key_reference != null && !cited_page.creating_index_key_reference.empty())
                {
                    FOIndexPageNumberPrefix prefix = cited_page.creating_index_key_reference.getPrefix();

                    if (prefix != null)
                    {
                        FolioPrefixHelper.readXMLFromIndexPageNumberPrefix(rc, prefix.getByteOffset(), context);
                    }
                }

                // The folio prefix and suffix belong to the page sequence that contains the cited
                // page. They are found through its header offset in the intermediate format.
                IntermediateFormatHeader pageheader = iff.getPageSeqHeaderWithOffset(cited_page.containing_page_sequence_header_offset);

                if (pageheader != null)
                {
                    IntermediateFormatHeader fpheader = IntermediateFormat.getChildFolioPrefixHeader(pageheader);

                    if (fpheader != null)
                    {
                        FolioPrefixHelper.readXMLFromFolioPrefix(rc, fpheader.byte_offset, context);
                    }
                }
                // A range prints its first page, then the range separator (a hyphen by default),
                // then end_of_range. Both ends are formatted with the same page sequence.
                if (cited_page.is_range)
                {

                    string page_begin = getNumberFormattedWithContainingPageSequence(rc, cited_page.containing_page_sequence_ono, cited_page.page_number_physical);

                    addWord(rc, context, page_begin);

                    if (rangeSeparator == null)
                    {
                        addWord(rc, context, "-");
                    }
                    else
                    {
                        FolioPrefixHelper.readXMLFromIndexPageCitationRangeSeparator(rc, rangeSeparator.getByteOffset(), context);
                    }

                    string page_end = getNumberFormattedWithContainingPageSequence(rc, cited_page.containing_page_sequence_ono, cited_page.end_of_range);

                    addWord(rc, context, page_end);
                }
                else
                {
                    string page_begin = getNumberFormattedWithContainingPageSequence(rc, cited_page.containing_page_sequence_ono, cited_page.page_number_physical);


                    addWord(rc, context, page_begin);
                }

                IntermediateFormatHeader fsheader = IntermediateFormat.getChildFolioSuffixHeader(pageheader);

                if (fsheader != null)
                {
                    FolioPrefixHelper.readXMLFromFolioSuffix(rc, fsheader.byte_offset, context);
                }

                if (cited_page.creating_index_key_reference != null && !cited_page.creating_index_key_reference.empty())
                {
                    FOIndexPageNumberSuffix suffix = cited_page.creating_index_key_reference.getSuffix();

                    if (suffix != null)
                    {
                        FolioPrefixHelper.readXMLFromIndexPageNumberSuffix(rc, suffix.getByteOffset(), context);
                    }
                }

                // Popping here pairs with pushWrapper above, so the next citation's separator is
                // written outside this wrapper.
                context.popWrapper();
            }
        }
    }
}
