using System;
using ibex4.color;

namespace ibex4.svg.brushes
{
	using ibex4.svg.nodes;
	
	/// <summary>
	/// this is a brush we'll use for filling or stroking paths. it's a simple, solid
	/// color brush. the pdf path module has to know how to render using
	/// this brush.
	/// </summary>
	internal class IbexSolidBrush : IIbexBrush
	{
		protected FOColour	_color;
		protected Node		_node;
		protected float _opacity;

		public IbexSolidBrush( Node node, FOColour color, float opacity )
		{
			_color = color;
			_node = node;
			_opacity = opacity;
		}

		/// <summary>
		/// The colour text is parsed by ColorFactory. Opacity is kept as given, with no clamping.
		/// </summary>
		public IbexSolidBrush( Node node, String color, float opacity )
		{
			_color = ColorFactory.make( color );
			_node = node;
			_opacity = opacity;
		}

		public float getOpacity()
		{
			return _opacity;
		}

		public FOColour getColor()
		{
			return _color;
		}
	} // end class IbexSolidBrush
} // end namespace
