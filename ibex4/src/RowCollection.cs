/// <summary>
/// Declares no members, only a distinct subclass of GenericList.
/// </summary>
internal class RowCollection : ibex4.collections.GenericList
{
}
