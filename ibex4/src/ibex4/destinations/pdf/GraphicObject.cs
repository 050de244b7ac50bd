namespace ibex4.destinations.pdf
{
	using ibex4.interfaces;
	using ibex4.renderer;

	/// <summary>
	/// A drawing on a page (rectangle, line, path, clip or transform bracket). The page sets the
	/// transform it is placed under when the object is added, and writes it through the page's
	/// text state.
	/// </summary>
	abstract class GraphicObject : IWriteable_NeedsPageState
	{
		protected Transform _transform;

		public void setTransform(Transform transform)
		{
			_transform = transform;
		}

		public abstract void writeAsPDF(RenderingContext rc, TextState pts);
	}
}
