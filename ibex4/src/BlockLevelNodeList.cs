/// <summary>
/// Declares no members, only a distinct subclass of GenericList.
/// </summary>
internal class BlockLevelNodeList : ibex4.collections.GenericList
{
}
