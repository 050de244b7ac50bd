/// <summary>
/// Declares no members, only a distinct subclass of GenericList.
/// </summary>
internal class LetterList : ibex4.collections.GenericList
{
}
