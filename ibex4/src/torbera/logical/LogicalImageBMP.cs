/*
 * A BMP image whose getPaletteUsed always returns true.
 */
namespace torbera.logical {
internal class LogicalImageBMP : DotNetImage
{
    public bool getPaletteUsed()
    {
        return true;
    }
}
}
