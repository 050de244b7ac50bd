namespace ibex4.collections
{
	/// <summary>
	/// Chooses the items of a list that go into a subset. Like ListCounter, every method is
	/// virtual, so extending classes need only implement the methods they need to.
	/// </summary>
	internal abstract class ListSelector
	{
		/// <summary>
		/// Asked once per item, in list order.
		/// </summary>
		public virtual bool include_in_subset(object test)
		{
			return true;
		}

		/// <summary>
		/// Asked after each item; true ends the walk.
		/// </summary>
		public virtual bool finished()
		{
			return false;
		}
	}
}
