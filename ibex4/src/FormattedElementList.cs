/// <summary>
/// Declares no members, only a distinct subclass of GenericList.
/// </summary>
internal class FormattedElementList : ibex4.collections.GenericList
{
}
