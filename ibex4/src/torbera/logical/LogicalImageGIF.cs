/*
 * A GIF image that always reports a palette and stores an alpha flag given to it. isIndexed checks
 * the pixel format from getPixelFormat.
 */
namespace torbera.logical {
internal class LogicalImageGIF : DotNetImage
{
    public void setAlphaChannelUsed(bool b)
    {
        alphaChannelUsed_ = b;
    }

    public bool getPaletteUsed()
    {
        return true;
    }

    public bool getAlphaChannelUsed()
    {
        return alphaChannelUsed_;
    }

    public override bool isIndexed()
    {
        var pixel = getPixelFormat();
        switch (pixel)
        {
            case System.Drawing.Imaging.PixelFormat.Format1bppIndexed:
            case System.Drawing.Imaging.PixelFormat.Format4bppIndexed:
            case System.Drawing.Imaging.PixelFormat.Format8bppIndexed:
                return true;
        }
        // Only the 1, 4 and 8 bits-per-pixel indexed formats count as indexed. Every other format
        // reaches this return.
        return false;
    }

    bool alphaChannelUsed_;
}
}
