using xslfo.collections;

namespace xslfo.indexing {

    // implements central functionality for indexes as per specification. Note that this code
    // assumes a valid and well-formed definition (eg no overlapping ranges etc), because
    // Validator has done that before we get here
    internal class IndexHelper {
        // dont create-instances
        private IndexHelper() { }

        // collapse entries: open-ended ranges are closed, first up and ambiguous references pointing 
        // to the same pages are collapsed
        public static GenericList collapse(GenericList entries) {

            // Null or empty input is returned as it is, not as a new list.
            if (entries == null || entries.size() == 0) {
                return entries;
            }

            GenericMap map = new GenericMap();
            GenericList list = new GenericList();

            bool found;

            foreach (IndexEntry entry in entries) {
                // collapse open-ended ranges
                if (entry.isOpenEnded()) {
                    entry.close();
                }
                // check for existing pagerange
                found = true;
                // An entry is dropped only when every page it covers is already claimed by an
                // earlier entry. Partial overlap still adds it. E.g. after 3–5, an entry for 4 is
                // dropped but 4–7 is kept.
                for (int j = entry.getStartPage(); j <= entry.getEndPage(); j++) {
                    if (!map.Contains(j)) {
                        found = false;
                        break;
                    }
                }
                if (found == false) {
                    // add entry to map, so that overlapping ranges won't
                    // be added
                    for (int j = entry.getStartPage(); j <= entry.getEndPage(); j++) {
                        // Later entries overwrite pages already mapped. Only the list is returned,
                        // so the map serves just as a set of seen pages.
                        map.setObject(j, entry);
                    }
                    // Input order is kept, and the first entry that covers a page wins.
                    list.push_back(entry);
                }
            }
            // return list of unique indexEntries, in order
            return list;
        }
    }
}
