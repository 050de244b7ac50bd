/*
 * Plain data holders for colour-range masks: the RGB and CMYK variants keep a min and max per
 * channel, with MIN and MAX constants of 0 and 255, and AlphaMask starts with both bounds at 255.
 */
namespace ibex4.logical
{
    internal abstract class ImageMask
    {
    }
    internal class ImageMaskRGB : ImageMask
    {
        public const int MAX = 255;
        public const int MIN = 0;

        public int redMax;
        public int redMin;
        public int greenMax;
        public int greenMin;
        public int blueMin;
        public int blueMax;
    }
    internal class ImageMaskCMYK : ImageMask
    {
        public const int MAX = 255;
        public const int MIN = 0;

        public int c_min;
        public int c_max;
        public int m_min;
        public int m_max;
        public int y_min;
        public int y_max;
        public int k_min;
        public int k_max;

    }
    internal class AlphaMask
    {
        public int min = 255 ;
        public int max = 255 ;
    }
}
