/// <summary>
/// Declares no members, only a distinct subclass of GenericList.
/// </summary>
internal class BlockOrInlineLevelNodeList : ibex4.collections.GenericList
{
}
