/*
 * Holds a page width and height in the units returned by ConverterUtil.mmToMps and predefines
 * common sizes from millimetre dimensions. make maps a name to one of these sizes through a
 * lowercase-keyed map and falls back to A4 with a warning when the name is null or unknown.
 */
namespace ibex4.logical {
    using System;
    using ibex4.collections;
    using ibex4.logging;
    using ibex4.utils;

    internal class PageSize {
        public int width = 0;
        public int height = 0;
        public PageSize(int xMps, int yMps) {
            this.width = xMps;
            this.height = yMps;
        }
        public static readonly PageSize
            A3 = new PageSize(ConverterUtil.mmToMps(297), ConverterUtil.mmToMps(420)),
            A4 = new PageSize(ConverterUtil.mmToMps(210), ConverterUtil.mmToMps(297)),
            A5 = new PageSize(ConverterUtil.mmToMps(148), ConverterUtil.mmToMps(210)),
            LEGAL = new PageSize(ConverterUtil.mmToMps(216), ConverterUtil.mmToMps(356)),
            TABLOID = new PageSize(ConverterUtil.mmToMps(279), ConverterUtil.mmToMps(432)),
            LETTER = new PageSize(ConverterUtil.mmToMps(216), ConverterUtil.mmToMps(279)),
            EXECUTIVE = new PageSize(ConverterUtil.mmToMps(190), ConverterUtil.mmToMps(254));
        public static GenericMap _sizes = new GenericMap();
        /// <summary>
        /// Static field initializers run before this static constructor, so the predefined sizes
        /// already exist when they are added to the map.
        /// </summary>
        static PageSize() {
            _sizes["a3"] = A3;
            _sizes["a4"] = A4;
            _sizes["legal"] = LEGAL;
            _sizes["tabloid"] = TABLOID;
            _sizes["letter"] = LETTER;
            _sizes["executive"] = EXECUTIVE;
            _sizes["a5"] = A5;
        }
        public static PageSize make(String str) {
            if (str == null) {
                Logger.getLogger().warning("page size is null defaulting to A4");
                return A4;
            }
            // Lowercasing makes the lookup case-insensitive, so "A4" and "a4" both find A4; a null
            // result is treated as an unknown name.
            PageSize temp = (PageSize)_sizes[str.ToLower()];
            if (temp != null) {
                return temp;
            }
            // An unknown name logs the same message as a null one before falling back to A4.
            Logger.getLogger().warning("page size is null defaulting to A4");
            return A4;
        }
    }
}
