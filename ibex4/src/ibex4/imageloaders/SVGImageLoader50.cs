/*
 * Decides whether a MIME type, a file name or raw bytes denote an SVG image, and turns accepted
 * data into one vector image. Load hands the bytes to a Coordinator built from the rendering
 * context and the containing object. Inline and data names are rendered from the decoded string.
 * Other names are rendered as a URL against each document base URI in turn, until one yields a
 * stream. The Coordinator's stream, resources, size in mps, nested images and transparency-group
 * flag are then copied into a VectorImage. Failures are logged and give null instead of an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using ibex4.collections;
using ibex4.logical;
using ibex4.logging;
using ibex4.renderer;
using ibex4.svg;

namespace ibex4.imageloaders {
	 class SVGImageLoader50 : BaseImageLoader {
		public SVGImageLoader50(byte[] data, string fileName) : base(data, fileName) {
		}

		/// <summary>
		/// Checks the cheapest signals first: a MIME type substring, then a name ending in "svg" or
		/// carrying the inline prefix, then a search of the whole byte array, decoded as UTF-8, for
		/// the SVG namespace string at any position after the first character.
		/// </summary>
		public static bool supports(RenderingContext rc, string fileName, byte[] bytes, string mimeType) {
			if (mimeType != null) {
				if (mimeType.IndexOf("image/svg+xml") > -1) {
					return true;
				}
				if (mimeType.IndexOf("image/svg-xml") > -1) {
					return true;
				}
			}
			if (fileName != null) {
				if (fileName.EndsWith("svg") || fileName.StartsWith("inline-svg-")) {
					return true;
				}
			}
			// Decoding errors are swallowed, so bytes that cannot be decoded simply fall through
			// to false.
			try {
				//xml image/xml+svg
				if (bytes != null) {
					string str = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
					if (str != null && str.IndexOf("http://www.w3.org/2000/svg") > 0) {
						return true;
					}
				}
			}catch {
			}
			return false;
		}

		/// <summary>
		/// Returns a one-element list holding the vector image, or null when the context or file
		/// name is missing, no stream is produced or any step throws.
		/// </summary>
		public override System.Collections.Generic.List<LogicalImage> Load(RenderingContext rc, ObjectWithAttributes containing_fo,
			bool convertPNGToJPEG, int selectedPage) {
			LogicalImage logical_image = null;

			if (rc == null) {
				return null;
			}

			RenderingContext rc_parent = rc;

			try {
				string fileName = getFileName();
				if (fileName == null) {
					return null;
				}
				MemoryStream svg_stream = null;

				// The coordinator collects resources, size and nested images while it renders, and
				// they are read back from it once the stream exists.
				Coordinator coord = new Coordinator(rc_parent, containing_fo);
				if (fileName.StartsWith("inline-svg-")) {
					svg_stream = coord.RenderFromInlineString(Encoding.UTF8.GetString(_data, 0, _data.Length));
				}else if (fileName.StartsWith("data:application/ibex-image,")) {
					svg_stream = coord.RenderFromInlineString(Encoding.UTF8.GetString(_data, 0, _data.Length));
				}else if (fileName.StartsWith("data:image/")) {
					svg_stream = coord.RenderFromInlineString(Encoding.UTF8.GetString(_data, 0, _data.Length));
				}else {
					// Base URIs are tried in order, and the first one that renders a non-null
					// stream wins. An exception for one URI is logged at info level and the next
					// URI is tried.
					GenericList base_uris = rc.getDocument().getBaseUri_XML();
					foreach (string base_uri in base_uris) {
						try {
							Uri uri = new Uri(base_uri);
							svg_stream = coord.RenderFromURL(_data, uri, fileName);
							if (svg_stream != null) {
								break;
							}
						}catch (Exception load_ex) {
							Logger.getLogger().info("Exception loading image " + fileName + " " + load_ex.Message);
						}
					}
				}

				// Also reached when the base URI list is empty or every URI failed.
				if (svg_stream == null) {
					return null;
				}
				// These values are read from the same coordinator after rendering, so they
				// describe the stream just produced.
				VectorImage vectorImage = new VectorImage();
				vectorImage.setVectorData(svg_stream);
				vectorImage.setResourceUsage(coord.getResources());
				vectorImage.setHeightMps(coord.getHeightInMps());
				vectorImage.setWidthMps(coord.getWidthInMps());
				vectorImage.setNestedImages(coord.getNestedImages());
				vectorImage.setUseTransparencyGroup(coord.getUseTransparencyGroup());
				logical_image = vectorImage;
			}catch (Exception ex) {
				Logger.getLogger().severe("Exception processing SVG image " + ex.Message + "\n" + ex.StackTrace);
				return null;
			}
			List<LogicalImage> options = new List<LogicalImage>();
			options.Add(logical_image);
			return options;
		}
	}
}
