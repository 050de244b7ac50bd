namespace ibex4.visitors
{
    /// <summary>
    /// Marks a visitor that also walks the inline content of lines.
    /// </summary>
    internal interface IVisitInlineElements
    {
    }
}
