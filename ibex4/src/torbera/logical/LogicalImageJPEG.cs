/*
 * A JPEG image whose getPaletteUsed always returns true.
 */
namespace torbera.logical {
        internal class LogicalImageJPEG : DotNetImage
{
    public bool getPaletteUsed()
    {
        return true;
    }
}
}
