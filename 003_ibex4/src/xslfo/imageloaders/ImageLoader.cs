using System;
using System.IO;
using System.Net;
using xslfo.collections;
using xslfo.constants;
using xslfo.formattingobjects;
using xslfo.logical;
using xslfo.regex;
using xslfo.xml;
using torbera.constants;
using torbera.logging;
using torbera.logical;
using torbera.destinations.pdf;
using xslfo.renderer;
using torbera.destinations.pdf.primitives;
using torbera.exceptions;
using xslfo.utils.helpers;

namespace xslfo.imageloaders {
	/// <summary>
	/// 
	/// ImageLoader Main Image Loader
	/// </summary>
	internal class ImageLoader {
		/* general */
		private float _userSpecifiedQuality = 100;
		private int _userSpecifiedDPI; /* This is actually the ideal DPI for the thing! */

		public const string DATA_URL_PREFIX = "data:application/ibex-image,";
		const int BUFFER_SIZE = 1024*10;
		private xslfo.collections.GenericMap _rawAttributesFromXML;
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

		public static string RESOURCE_PREFIX = "resource:";
		/// <summary>
		/// load Image from fileName and return it.
		/// </summary>
		/// <param name="fileName">fileName.</param>
		/// <returns>A logical image</returns>
		public LogicalImage load(RenderingContext rc, string fileName) {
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
				else if (PNGImageLoader.supports(imageData)) {
					loader = new PNGImageLoader(imageData, fileName);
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
				else {
					bool useVectorRendering = rc.getUserAgent().SVGUseVectorRendering;
					Logger.getLogger().info("UserAgent.SVGUseVectorRendering=" + useVectorRendering);
					if (!useVectorRendering) {
						if (SVGImageLoader30.supports(imageData)) {
							loader = new SVGImageLoader30(imageData, fileName);
						}
					} else if (SVGImageLoader40.supports(rc, fileName, imageData)) {
						loader = new SVGImageLoader40(imageData, fileName);
					}
				}

				if (loader != null) {
					VariableQualityImageLoader variableQualityLoader = loader as VariableQualityImageLoader;
					if (variableQualityLoader != null) {
						variableQualityLoader.setDPI(_userSpecifiedDPI);
					}
					return loader.Load(rc, rc.getUserAgent().ConvertPNGToJPEG);
				}

				Logger.getLogger().severe("No loader can be found for image file " + fileName);
			}
			catch (Exception e) {
				Logger.getLogger().severe("Exception " + e.Message, e);
				throw new TORBERAException(e);
			}
			return null;
		}

		/// <summary>
		/// load an SVG image held in a string and return it.
		/// </summary>
		/// <param name="fileName">fileName.</param>
		/// <returns>A logical image</returns>
		public LogicalImage loadSVGFromString(RenderingContext rc, string fileName, string svg) {
			try {
				MemoryStream imageData = new MemoryStream();
				ByteHelper.writeUTF8(imageData, svg);
				imageData.Position = 0;
			
				BaseImageLoader loader = null;
				if (!rc.getUserAgent().SVGUseVectorRendering) {
					if (SVGImageLoader30.supports(imageData.ToArray())) {
						loader = new SVGImageLoader30(imageData.ToArray(), fileName);
					}
				} else if (SVGImageLoader40.supports(rc, fileName, imageData.ToArray())) {
					loader = new SVGImageLoader40(imageData.ToArray(), fileName);
				}

				if (loader != null) {
					imageData.Position = 0;
					return loader.Load(rc, rc.getUserAgent().ConvertPNGToJPEG);
				}

				Logger.getLogger().severe("No loader can be found for image file " + fileName);
			}
			catch (Exception e) {
				Logger.getLogger().severe("Exception " + e.Message, e);
				throw new TORBERAException(e);
			}
			return null;
		}
		protected byte[] getImageDataFromURL(RenderingContext rc, string fileName) {
			string fileNameToUse = fileName;
			byte[] imageData = null;
			try {
				RegexWrapper wrapper = new RegexWrapper(RE.qualifiedURL_HTTP_OR_HTTPS_OR_FILE);
				if (wrapper.IsMatch(fileNameToUse)) {
					imageData = new LanguageSpecificImageLoader().loadFromHttpOrHttps(rc, fileNameToUse);
				}
				else {
					if (fileNameToUse.StartsWith(RESOURCE_PREFIX)) {
						imageData = new LanguageSpecificImageLoader().loadFromResource(fileNameToUse);
						if (imageData != null) {
							return imageData;
						}
					}
					LanguageSpecificImageLoader loader = new LanguageSpecificImageLoader();
					if (fileNameToUse != null && fileNameToUse.StartsWith("data:")) {
						imageData = loader.loadFromMemory(rc, fileNameToUse);
					}
					else if (IOHelper.FileExists(fileNameToUse)) {
						// Local file
						imageData = loader.loadLocalFile(rc, fileNameToUse);
					} else {
						bool failed=false;
						xslfo.collections.GenericList searchedAt=new xslfo.collections.GenericList(); 
						/* At this point we assume the file name
						 * must be relative, so try various
						 * possibilities */
						PDFDocumentBase doc=rc.getDocument();

						if (doc!=null)
						{
							GenericList baseUris = doc.getBaseUri_XML();
							foreach (string uri in baseUris) {
								try {
									imageData = loader.loadFromBaseURI(rc, searchedAt, uri, fileNameToUse);
									if (imageData!=null) {
										failed=true;
										break;
									}
								}catch (System.Exception) {}
							}
										
						}

						if (!failed) {
							Logger.getLogger().warning("Could not load image '" + fileNameToUse+"'");
							foreach (string s in searchedAt) {
								Logger.getLogger().warning("image not found at " + s);
							}
						}
					}
				}
			} catch (System.Net.WebException wex) {
				if (wex.Status == WebExceptionStatus.Timeout) {
					Logger.getLogger().warning("Failed to load image from '" + fileName + "' error is [" + wex.Message + "] Timeout is set to " + rc.getUserAgent().WebRequestTimeout + "ms. The timeout can be set by changing UserAgent.WebRequestTimeout");
				} else {
					Logger.getLogger().warning("Failed to load image from '" + fileName + "' error is [" + wex.Message + "]" );
				}
			} catch (System.Exception iex) {
				Logger.getLogger().warning("Failed to load image from '" + fileName + "' error is [" + iex.Message + "]" , iex);
			}
			return imageData;
		}
	}
}
