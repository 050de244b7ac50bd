/*
 * Makes a placed text object usable as a placement record by passing each query on to the wrapped
 * object.
 */
namespace ibex4.destinations.pdf
{
    using ibex4.interfaces;

    internal class WordPlacementRecord : PlacementRecord
    {
        private ITextObject _other;

        public WordPlacementRecord(ITextObject other)
        {
            this._other = other;
        }

        /// <summary>
        /// Only this member checks for a null wrapped object; the getters assume one is present.
        /// </summary>
        public override void disconnectSourceWordsFromParentPages()
        {
            if (this._other != null)
            {
                this._other.disconnectSourceWordsFromParentPages();
            }
        }

        /// <summary>
        /// Returns 0 because the wrapped object's shift is already added in getSourceWordY, so a
        /// caller adding both gets it once.
        /// </summary>
        public override float getBaselineShift()
        {
            return 0f;
        }

        public override float getCachedFontSize()
        {
            return this._other.getCachedFontSize();
        }

        public override float getSourceAreaHeightMps()
        {
            return this._other.getSourceAreaHeightMps();
        }

        public override float getSourceAreaWidthMps()
        {
            return this._other.getSourceAreaWidthMps();
        }

        public override float getSourceWordX(bool ignore_deferred_flag)
        {
            return this._other.getSourceWordX(ignore_deferred_flag);
        }

        public override float getSourceWordY(bool ignore_deferred_flag)
        {
            // The shift is scaled by 0.001; e.g. y 100 with a shift of 2000 gives 102.
            float num = this._other.getSourceWordY(ignore_deferred_flag);
            return (num + (this._other.getBaselineShift() * 0.001f));
        }
    }
}
