/*
 * Red, green and blue min/max fields with MIN 0 and MAX 255 constants that nothing here enforces.
 */
namespace torbera.logical {
        internal class ImageMaskRGB
{

    public const int MAX = 255;
    public const int MIN = 0;

    public int redMax, redMin;
    public int greenMax, greenMin;
    public int blueMin, blueMax;
    public ImageMaskRGB()
    {
    }

}
}
