namespace xslfo.constants
{
	/// <summary>
	/// Summary description for WritingModes.
	/// </summary>
	internal sealed class WritingModes
	{
		/// <summary>
		/// Writing-mode values: left-to-right or right-to-left, both top-to-bottom.
		/// </summary>
		public const string LR_TB = "lr-tb";
		public const string RL_TB = "rl-tb";
	}
}
