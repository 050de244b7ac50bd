/*
 * Snapshots single named layout fields of ObjectWithAttributes objects and writes them back on
 * rollback. Each store call saves the field's value at that moment. rollback replays every entry
 * in storage order and keeps the list, so it can be run again. Field names must match one of the
 * fixed names exactly.
 */
namespace ibex4.utils
{
    using ibex4.collections;
    using ibex4.logical;
    using System;

    internal class ValueCache
    {
        private GenericList _entries = new GenericList();

        /// <summary>
        /// Restores entries oldest first, so when one field was stored twice the later snapshot
        /// wins. E.g. store y=10, set 20, store again, set 30, then rollback ends at 20.
        /// </summary>
        public void rollback()
        {
            foreach (CacheEntry entry in this._entries)
            {
                if ("y".Equals(entry.field))
                {
                    entry.source.y = entry.value;
                }
                else if ("content_y".Equals(entry.field))
                {
                    entry.source.content_y = entry.value;
                }
                else if ("x".Equals(entry.field))
                {
                    entry.source.x = entry.value;
                }
                else if ("content_x".Equals(entry.field))
                {
                    entry.source.content_x = entry.value;
                }
                else if ("content_inline_progression_dimension".Equals(entry.field))
                {
                    entry.source.content_inline_progression_dimension = entry.value;
                }
                else if ("parent".Equals(entry.field))
                {
                    entry.source.setParent(entry.parent);
                }
                else if ("permit_invalid_hierarchy".Equals(entry.field))
                {
                    // The flag is kept as 1 or 0 in the integer value slot.
                    if (entry.value == 1)
                    {
                        entry.source.setPermitInvalidHierarchy(true);
                    }
                    else
                    {
                        entry.source.setPermitInvalidHierarchy(false);
                    }
                }
            }
        }

        /// <summary>
        /// An unknown field name still adds an entry, but rollback finds no match for it and skips
        /// it.
        /// </summary>
        public void store(ObjectWithAttributes source, string field)
        {
            CacheEntry value = new CacheEntry();
            value.source = source;
            value.field = field;
            if ("y".Equals(field))
            {
                value.value = source.y;
            }
            else if ("x".Equals(field))
            {
                value.value = source.x;
            }
            else if ("content_y".Equals(field))
            {
                value.value = source.content_y;
            }
            else if ("content_x".Equals(field))
            {
                value.value = source.content_x;
            }
            else if ("content_inline_progression_dimension".Equals(field))
            {
                value.value = source.content_inline_progression_dimension;
            }
            else if ("parent".Equals(field))
            {
                // The parent is kept as a reference in its own slot rather than in value.
                value.parent = source.getParent();
            }
            else if ("permit_invalid_hierarchy".Equals(field))
            {
                if (source.getPermitInvalidHierarchy())
                {
                    value.value = 1;
                }
                else
                {
                    value.value = 0;
                }
            }
            this._entries.push_back(value);
        }
    }
}
