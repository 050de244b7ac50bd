namespace ibex4.visitors
{
    /// <summary>
    /// Marks a visitor that walks the formatted (laid out) children of the objects it visits.
    /// </summary>
    internal interface IVisitFormattedContent
    {
    }
}
