namespace ibex4.svg
{
	/// <summary>
	/// one space separated part of a css selector, such as "rect.big" or "#logo".
	/// A null field matches anything.
	/// </summary>
	internal class SelectorPart
	{
		public string type_name;
		public string class_name;
		public string id;
	}
}
