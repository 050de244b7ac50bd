/*
 * Two base classes map background-position keywords to percentages before the parsing in
 * TranslatedLengthPercentage sees them. Horizontally, left, center and right become 0%, 50% and
 * 100%; vertically, top, center and bottom do the same.
 */
using xslfo;
using torbera.exceptions;
using xslfo.renderer;
using xslfo.properties.generated;
using xslfo.constants;
using torbera.logging;
using xslfo.collections;

namespace xslfo.properties.bases
{
	internal abstract class BackgroundPositionHorizontal : TranslatedLengthPercentage
	{
		/// <summary>
		/// Shared by every instance and subclass. The static constructor fills it once, and after
		/// that it is only read.
		/// </summary>
		private static GenericMap _map;

		public BackgroundPositionHorizontal(RenderingContext rc) : base(rc)
		{
		}

		/// <summary>
		/// The refers argument sets what a percentage is taken of; the one-argument form leaves
		/// that as the base sets it.
		/// </summary>
		public BackgroundPositionHorizontal(RenderingContext rc, ePercentRefersTo refers) : base (rc)
		{
		    setRefersTo (refers);
		}

		static BackgroundPositionHorizontal()
		{
			_map = new GenericMap();
			_map ["left"] = ("0%");
			_map ["center"] = ("50%");
			_map ["right"] = ("100%");
		}

		override protected GenericMap getMap()
		{
			return _map;
		}
	} // class BackgroundPositionHorizontal

	internal abstract class BackgroundPositionVertical : TranslatedLengthPercentage
	{
		private static GenericMap _map;

		public BackgroundPositionVertical(RenderingContext rc) : base(rc)
		{
		}

		public BackgroundPositionVertical(RenderingContext rc, ePercentRefersTo refers) : base (rc)
		{
		    setRefersTo (refers);
		}

		static BackgroundPositionVertical()
		{
			_map = new GenericMap();
			_map ["top"] = ("0%");
			_map ["center"] = ("50%");
			_map ["bottom"] = ("100%");
		}

		override protected GenericMap getMap()
		{
			return _map;
		}
	} // class BackgroundPositionVertical
}
