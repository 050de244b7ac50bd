/// <summary>
/// Declares no members, only a distinct subclass of GenericList.
/// </summary>
internal class InlineLevelNodeList : ibex4.collections.GenericList
{
}
