/*
 * Builds an SvgInfo around a new SvgTree with the given rendering context and containing object. A
 * loader fills the tree, either from a URL's bytes or from an inline XML string. complete() then
 * styles the tree and renders it into a new MemoryStream. The size, resource and nested-image
 * getters read back from that same SvgInfo, so they show whatever loading and rendering put there.
 */
using System;
using System.IO;

using ibex4.collections;
using ibex4.logical;
using ibex4.logging;
using ibex4.renderer;
using ibex4.utils;


namespace ibex4.svg
{
	using ibex4.svg.xml;

	/// <summary>
	/// the coordinator facade hides the details of coordinating all the bits and pieces
	/// of svg loading, processing and rendering.
	/// </summary>
	internal class Coordinator
	{
		private SvgInfo _info;

		public Coordinator(RenderingContext rc, ObjectWithAttributes containing_fo)
		{
			_info = new SvgInfo();
			_info.tree = new SvgTree();
			_info.containing_fo = containing_fo;
			_info.rc = rc;
		}

		/// <summary>
		/// Style sheets are set up before styles are applied, and both happen before rendering,
		/// because the renderer works from the styled tree.
		/// </summary>
		public MemoryStream complete()
		{
			_info.tree.setupStyleSheets();
			_info.tree.applyStyles();

			// render it out from where we are -- zero zero
			MemoryStream result = new MemoryStream();
			SvgRenderer sr = new SvgRenderer(_info);
			sr.render( _info.rc, _info.tree, result );
			return result;
		}

		public bool getUseTransparencyGroup()
		{
			return _info.use_transparency_group;
		}


		public MemoryStream RenderFromURL(byte[] data, Uri baseUri, string url)
		{
			LanguageSpecificSvgLoader loader = new LanguageSpecificSvgLoader();
			loader.loadTreeFromXML( _info, data, baseUri, url );
			return complete();
		}


		public MemoryStream RenderFromInlineString(string xml)
		{
			LanguageSpecificSvgLoader loader = new LanguageSpecificSvgLoader();
			loader.loadTreeFromXML( _info, xml );
			return complete();
		}

		/// <summary>
		/// The width is in thousandths of a point, because SvgInfo scales the outer size by 1000.
		/// </summary>
		public int getWidthInMps()
		{
			return  _info.getOuterWidth();
		}

		public int getHeightInMps()
		{
			return _info.getOuterHeight();
		}

		public ResourceUsage getResources()
		{
			return _info.resource_usage;
		}

		public GenericList getNestedImages()
		{
			return _info.nested_images;
		}
	}
}
