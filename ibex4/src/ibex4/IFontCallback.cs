namespace ibex4
{
    /// <summary>
    /// Callback for Font Load operations that might need to communicate with the user
    /// </summary>
    public interface IFontCallback
    {
        /// <summary>
        /// Returns the font data as bytes for the given identifier.
        /// </summary>
        byte[] getFont(string identifier);
    }
}
