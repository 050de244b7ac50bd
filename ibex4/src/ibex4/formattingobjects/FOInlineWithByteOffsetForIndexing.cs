/*
 * Abstract FOBlock base for the index prefix, suffix and separator nodes, adding one stored byte
 * offset. It stays 0 until setByteOffset runs.
 */
using ibex4.renderer;

namespace ibex4.formattingobjects
{
    internal abstract class FOInlineWithByteOffsetForIndexing : FOBlock
    {
        #region Members
        private long    _byte_offset;
        #endregion Members

        public FOInlineWithByteOffsetForIndexing(RenderingContext rc) : base(rc)
        {
        }

        #region Builder Methods

        /// <summary>
        /// Returns this so the offset can be set in a construction chain.
        /// </summary>
        public FOInlineWithByteOffsetForIndexing setByteOffset(long off)
		{
            _byte_offset = off;
            return this;
		}

        #endregion Builder Methods

        public long getByteOffset()
        {
            return _byte_offset;
        }
    }
}
