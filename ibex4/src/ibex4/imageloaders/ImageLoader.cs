using System;
using System.IO;
using System.Collections.Generic;
using ibex4.collections;
using ibex4.logical;
using ibex4.logging;
using ibex4.renderer;
using ibex4.exceptions;
using ibex4.utils.helpers;

namespace ibex4.imageloaders {
	/// <summary>
	/// 
	/// ImageLoader Main Image Loader
	/// </summary>
	internal class ImageLoader : DataLoader {
		/* general */
		private float _userSpecifiedQuality = 100;
		private int _userSpecifiedDPI; /* This is actually the ideal DPI for the thing! */

		const int BUFFER_SIZE = 1024*10;
		private GenericMap _rawAttributesFromXML;
		/// <summary>
		/// constructor.
		/// </summary>
		/// <param name="quality">quality.</param>
		/// <param name="dpi">Image resolution in pixels per inch</param>
		public ImageLoader(float quality, int dpi, GenericMap rawAttributes) {
			_userSpecifiedQuality = quality;
			_userSpecifiedDPI = dpi;
			_rawAttributesFromXML = rawAttributes;
		}

		/// <summary>
		/// load Image from fileName and return it. The loader is chosen from the
		/// first bytes of the data; SVG, which has no such signature, is tried last
		/// and also goes by the file name and the mime type the data came with.
		/// </summary>
		/// <param name="fileName">fileName.</param>
		/// <returns>The logical images: the image first, then any soft mask made for it</returns>
		public List<LogicalImage> load(RenderingContext rc, ObjectWithAttributes containing_fo, string fileName, int page) {
			if (fileName == null || fileName.Trim().Length == 0) {
				Logger.getLogger().warning("250 Image tag has missing file-name attribute ");
				return null;
			}
			try {
				byte[] imageData = getImageDataFromURL(rc, fileName);
				if (imageData == null || imageData.Length == 0) {
					return null;
				}
				BaseImageLoader loader = null;
				if (JPEGImageLoader.supports(imageData)) {
					loader = new JPEGImageLoader(imageData, fileName);
				}
				else if (!rc.Settings.PNGStripAlphaBits && PNGImageLoader_Format32bppArgbLoader.supports(imageData)) {
					loader = new PNGImageLoader_Format32bppArgbLoader(imageData, fileName);
				}
				else if (PNGImageLoader.supports(imageData)) {
					loader = new PNGImageLoader(imageData, fileName);
				}
				else if (GIFImageLoader_8Bpp_Indexed.supports(imageData)) {
					loader = new GIFImageLoader_8Bpp_Indexed(imageData, fileName);
				}
				else if (GIFImageLoader.supports(imageData)) {
					loader = new GIFImageLoader(imageData, fileName);
				}
				else if (BMPImageLoader.supports(imageData)) {
					loader = new BMPImageLoader(imageData, fileName);
				}
				else if (TIFImageLoader.supports(imageData)) {
					loader = new TIFImageLoader(imageData, fileName);
				}
				else if (SVGImageLoader50.supports(rc, fileName, imageData, _lastMimeType)) {
					loader = new SVGImageLoader50(imageData, fileName);
				}

				if (loader != null) {
					VariableQualityImageLoader variableQualityLoader = loader as VariableQualityImageLoader;
					if (variableQualityLoader != null) {
						variableQualityLoader.setDPI(_userSpecifiedDPI);
					}
					return loader.Load(rc, containing_fo, rc.Settings.ConvertPNGToJPEG, page);
				}

				Logger.getLogger().severe("No loader can be found for image file " + fileName);
			}
			catch (Exception e) {
				Logger.getLogger().severe("Exception " + e.Message, e);
				throw new IbexException(e);
			}
			return null;
		}

		/// <summary>
		/// load an SVG image held in a string and return it.
		/// </summary>
		/// <param name="fileName">fileName.</param>
		/// <returns>A logical image</returns>
		public LogicalImage loadSVGFromString(RenderingContext rc, ObjectWithAttributes containing_fo, string fileName, string svg) {
			try {
				MemoryStream imageData = new MemoryStream();
				ByteHelper.writeUTF8(imageData, svg);
				imageData.Position = 0;
			
				BaseImageLoader loader = null;
				if (SVGImageLoader50.supports(rc, fileName, imageData.ToArray(), null)) {
					loader = new SVGImageLoader50(imageData.ToArray(), fileName);
				}

				if (loader != null) {
					imageData.Position = 0;
					List<LogicalImage> images = loader.Load(rc, containing_fo, rc.Settings.ConvertPNGToJPEG, 1);
					return images == null || images.Count == 0 ? null : images[0];
				}

				Logger.getLogger().severe("No loader can be found for image file " + fileName);
			}
			catch (Exception e) {
				Logger.getLogger().severe("Exception " + e.Message, e);
				throw new IbexException(e);
			}
			return null;
		}
	}
}
