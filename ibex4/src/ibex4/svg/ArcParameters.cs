namespace ibex4.svg
{
	/// <summary>
	/// corrected radii, center and angles of an elliptical arc.
	/// </summary>
	internal class ArcParameters
	{
		/// <summary>
		/// Plain holder; fields stay zero until filled in.
		/// </summary>
		public float CorrRx;
		public float CorrRy;
		public float Cx;
		public float Cy;
		public float AngleStart;
		public float AngleExtent;
	}
}
