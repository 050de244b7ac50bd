/*
 * Describes the position and size of a placed image in the same form as a placed word, using the
 * values fixed at construction.
 */
namespace ibex4.destinations.pdf
{
    using ibex4.interfaces;

    internal class ImagePlacementRecord : PlacementRecord
    {
        /// <summary>
        /// Returned unchanged by getCachedFontSize.
        /// </summary>
        private float _cachedFontSize;
        private int _height;
        private int _width;
        private float _x;
        private float _y;

        public ImagePlacementRecord(float x, float y, float fontSize, int width, int height)
        {
            this._x = x;
            this._y = y;
            this._cachedFontSize = fontSize;
            this._width = width;
            this._height = height;
        }

        /// <summary>
        /// An image has no source words, so there is nothing to disconnect.
        /// </summary>
        public override void disconnectSourceWordsFromParentPages()
        {
        }

        /// <summary>
        /// No baseline shift applies to an image.
        /// </summary>
        public override float getBaselineShift()
        {
            return 0f;
        }

        public override float getCachedFontSize()
        {
            return this._cachedFontSize;
        }

        public override float getSourceAreaHeightMps()
        {
            return (float) this._height;
        }

        public override float getSourceAreaWidthMps()
        {
            return (float) this._width;
        }

        /// <summary>
        /// The flag has no effect; the stored x is always returned.
        /// </summary>
        public override float getSourceWordX(bool ignore_deferred_flag)
        {
            return this._x;
        }

        public override float getSourceWordY(bool ignore_deferred_flag)
        {
            return this._y;
        }
    }
}
