/*
 * Takes a snapshot of selected layout fields of one ObjectWithAttributes so they can be restored
 * later. store records the current value of one named field and returns the cache, so calls can be
 * chained; rollback writes every recorded value back in the order it was stored. Names using
 * before and start map to the object's top and left fields, parent goes through getParent and
 * setParent, and the hierarchy flag is kept as an integer.
 */
using ibex4.collections;
using ibex4.logical;
namespace ibex4.utils
{
    class ValueCache2
    {
        ObjectWithAttributes _source = null;
        /// <summary>
        /// Entries are kept in the order they were stored. Storing the same field twice keeps both
        /// entries, and because rollback applies them in order, the value stored later wins.
        /// </summary>
        GenericList _entries = new GenericList();
        public ValueCache2(ObjectWithAttributes source)        
        {
            _source = source;            
        }
        /// <summary>
        /// A field name that matches no branch still adds an entry with nothing read into it.
        /// rollback also matches no branch for that name, so the entry has no effect.
        /// </summary>
        public ValueCache2 store(string field)
        {            
            CacheEntry entry = new CacheEntry();
            entry.field = field;
            if ("allocation_offset_before_edge".Equals(field))
            {
                entry.value = _source.allocation_offset_top_edge;
            }
            else if ("allocation_offset_start_edge".Equals(field))
            {
                entry.value = _source.allocation_offset_left_edge;
            }
            else if ("content_offset_before_edge".Equals(field))
            {
                entry.value = _source.content_offset_top_edge;
            }
            else if ("content_offset_start_edge".Equals(field))
            {
                entry.value = _source.content_offset_left_edge;
            }
            else if ("content_inline_progression_dimension".Equals(field))
            {
                entry.value = _source.content_inline_progression_dimension;
            }
            else if ("allocation_inline_progression_dimension".Equals(field))
            {
                entry.value = _source.allocation_inline_progression_dimension;
            }
            else if ("parent".Equals(field))
            {
                // The parent is kept in the entry's own parent slot, not in value.
                entry.parent = _source.getParent();
            }
            else if ("permit_invalid_hierarchy".Equals(field))
            {
                // The boolean is stored as 1 or 0 because the entry holds it in its integer value
                // slot.
                if (_source.getPermitInvalidHierarchy())
                {
                    entry.value = 1;
                }
                else
                {
                    entry.value = 0;
                }
            }
            _entries.push_back(entry);
            return this;
        }
        /// <summary>
        /// Entries are not cleared, so rollback can be called again and restores the same snapshot
        /// each time.
        /// </summary>
        public void rollback()
        {
            foreach (CacheEntry entry in _entries)
            {
                if ("content_inline_progression_dimension".Equals(entry.field))
                {
                    _source.content_inline_progression_dimension = entry.value;
                }
                else
                if ("allocation_inline_progression_dimension".Equals(entry.field))
                {
                    _source.allocation_inline_progression_dimension = entry.value;
                }
                else
                if ("allocation_offset_before_edge".Equals(entry.field))
                {
                    _source.allocation_offset_top_edge = entry.value;
                }
                else
                if ("allocation_offset_start_edge".Equals(entry.field))
                {
                    _source.allocation_offset_left_edge = entry.value;
                }
                else
                if ("content_offset_before_edge".Equals(entry.field))
                {
                    _source.content_offset_top_edge = entry.value;
                }
                else
                if ("content_offset_start_edge".Equals(entry.field))
                {
                    _source.content_offset_left_edge = entry.value;
                }
                else
                if ("parent".Equals(entry.field))
                {
                    _source.setParent(entry.parent);
                }
                else
                    if ("permit_invalid_hierarchy".Equals(entry.field))
                {
                    // Any value other than 1 restores false; store writes only 1 or 0 for this
                    // field.
                    if (entry.value == 1)
                    {
                        _source.setPermitInvalidHierarchy(true);
                    }
                    else
                    {
                        _source.setPermitInvalidHierarchy(false);
                    }
                }
            }
        }
    }
}
