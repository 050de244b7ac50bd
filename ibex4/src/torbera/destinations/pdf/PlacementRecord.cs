/*
 * Records where a word or image lands in PDF output, and answers the ITextObject getters for
 * position, area size, font size and baseline shift. ImagePlacementRecord returns fixed numbers
 * given to its constructor. WordPlacementRecord forwards each call to a wrapped ITextObject and
 * folds that object's baseline shift into the y position.
 */
using torbera.destinations.pdf;
using torbera.interfaces;
using torbera.parts;
using torbera.outline;
using torbera.fonts;

namespace torbera.destinations.pdf
{
    /// <summary>
    /// Abstract base that leaves every getter to its subclasses and adds no state or behavior of
    /// its own.
    /// </summary>
    abstract class PlacementRecord : ITextObject {
        public abstract float getSourceWordX();
        public abstract float getSourceWordY();
        public abstract float getSourceAreaWidthMps();
        public abstract float getSourceAreaHeightMps();
        public abstract float getCachedFontSize();
        public abstract float getBaselineShift();
        public abstract void disconnectSourceWordsFromParentPages();
    }

    /// <summary>
    /// Keeps the values captured at construction; width and height are stored as whole numbers and
    /// widened to float when read.
    /// </summary>
    class ImagePlacementRecord : PlacementRecord {
        private float _x;
        private float _y;
        private int _width;
        private int _height;
        private float _cachedFontSize;

        public ImagePlacementRecord(float x,float y,float fontSize,int width,int height) {
            _x = x;
            _y = y;
            _cachedFontSize = fontSize;
            _width = width;
            _height = height;
        }

        public override float getSourceWordX() {
            return _x;
        }
        public override float getSourceWordY() {
            return _y;
        }
        public override float getSourceAreaWidthMps() {
            return (float)_width;
        }
        public override float getSourceAreaHeightMps() {
            return (float)_height;
        }
        public override float getCachedFontSize() {
            return _cachedFontSize;
        }
        public override float getBaselineShift() {
            return 0f;
        }
        /// <summary>
        /// The record holds only numbers and no source words, so there is nothing to detach.
        /// </summary>
        public override void disconnectSourceWordsFromParentPages() {}
    }

    /// <summary>
    /// Adapter over another text object; every getter except baseline shift reads through to the
    /// wrapped object on each call.
    /// </summary>
    class WordPlacementRecord : PlacementRecord {
        private ITextObject _other;

        public WordPlacementRecord(ITextObject other) {
            _other = other;
        }

        public override float getSourceWordX() {
            return _other.getSourceWordX();
        }

        public override float getSourceWordY() {
            // The baseline shift is scaled by 0.001 before it is added: a source y of 100 with a
            // shift of 2000 gives 102.
            float y = _other.getSourceWordY();
            y += _other.getBaselineShift() * 0.001f;
            return y;
        }

        public override float getSourceAreaWidthMps() {
            return _other.getSourceAreaWidthMps();
        }

        public override float getSourceAreaHeightMps() {
            return _other.getSourceAreaHeightMps();
        }

        public override float getCachedFontSize() {
            return _other.getCachedFontSize();
        }

        /// <summary>
        /// Reports 0 because the wrapped object's shift is already included in getSourceWordY.
        /// </summary>
        public override float getBaselineShift() {
            return 0f;
        }

        /// <summary>
        /// A null wrapped object is skipped here.
        /// </summary>
        public override void disconnectSourceWordsFromParentPages() {
            if(_other != null) {
                _other.disconnectSourceWordsFromParentPages();
            }
        }
    }
}
