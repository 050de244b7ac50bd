/// <summary>
/// Holds one static table header, shared by every user of this class.
/// </summary>
internal class GlobalTableHeader
{

	public static ibex4.formattingobjects.tables.FOTableHeader gheader;
}
