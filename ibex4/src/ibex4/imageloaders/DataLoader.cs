/*
 * Fetches raw bytes for a named image or other resource, trying several sources in turn. These are
 * a URL matching the qualified-URL pattern, a resource: name, an in-memory data URL, an inline
 * data URL and an existing local file. Last, it resolves the name against each XML base URI
 * recorded by the document. The loader's MIME type is copied into _lastMimeType whenever no
 * exception escapes. Failures are logged rather than thrown and give null data.
 */
using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.logical;
using ibex4.regularex;
using ibex4.renderer;
using ibex4.utils.helpers;

// The DataLoader takes a filename and returns the image data 
// for that image

namespace ibex4.imageloaders {
    internal class DataLoader {
        public static string RESOURCE_PREFIX = "resource:";
        public const string DATA_URL_INMEMORY_PREFIX = "data:application/ibex-image,";
        public const string DATA_URL_IMAGE_INLINE_PREFIX = "data:image/";
        public const string DATA_URL_INLINE_PREFIX = "data:";

        /// <summary>
        /// MIME type from the loader after the last call that finished without an exception. It
        /// keeps its earlier value when a call throws.
        /// </summary>
        protected string _lastMimeType;

        /// <summary>
        /// Image-only variant. A data: URL that is neither the in-memory form nor data:image/ is
        /// not decoded here. It falls through to the file and base-URI checks instead.
        /// </summary>
        public byte[] getImageDataFromURL(RenderingContext rc, string fileName)
        {
            string currentFilename = fileName;
            byte[] data = null;
            LanguageSpecificImageLoader loader = new LanguageSpecificImageLoader();

            try {
                // Names matching this pattern go straight to loadFromHttpOrHttps. All other names
                // are checked by prefix below.
                RegexWrapper rw = rc.getRegexWrapperFactory().make(RE.qualifiedURL_HTTP_OR_HTTPS_OR_FILE);
                if (rw.getIsMatch(currentFilename)) {
                    data = loader.loadFromHttpOrHttps(rc, currentFilename);
                } else {
                    if (currentFilename.StartsWith(DataLoader.RESOURCE_PREFIX)) {
                        data = loader.loadFromResource(currentFilename);
                            }
                    else if (currentFilename != null && currentFilename.StartsWith(DataLoader.DATA_URL_INMEMORY_PREFIX)) {
                        data = loader.loadFromMemory(rc, currentFilename);
                    }
                    else if (currentFilename != null && currentFilename.StartsWith(DataLoader.DATA_URL_IMAGE_INLINE_PREFIX)) {
                        data = loader.loadFromInline(rc, currentFilename);
                    }
                    else if (IOHelper.FileExists(currentFilename)) {
                        data = loader.loadLocalFile(rc, currentFilename);
                    }
                    else {
                        // try to find it in the directory of any XML document 
                        // referenced so far
                        bool foundIt = false;
                        // Passed to loadFromBaseURI for each base URI and read afterwards only to
                        // log where the image was sought.
                        GenericList triedURIs = new GenericList();
                        
                        DocumentBase doc = rc.getDocument();
                        if (doc != null) {
                            GenericList xmlDocuments = doc.getBaseUri_XML();
                            // seenAlready makes each distinct base URI tried once, even if the
                            // document lists it repeatedly. An exception from one base URI is
                            // swallowed and the next is tried. The first non-null result ends the
                            // search.
                            GenericMap seenAlready = new GenericMap();
                            foreach (string baseUriSoFar_XML in xmlDocuments) {
                                if (!seenAlready.ContainsKey(baseUriSoFar_XML)) {
                                    seenAlready.setObjectObject(baseUriSoFar_XML, baseUriSoFar_XML);
                                    try {
                                        data = loader.loadFromBaseURI(rc, triedURIs, baseUriSoFar_XML, currentFilename); 

                                        if (data != null) {
                                            foundIt = true;
                                            break;
                                        }
                                    } catch (Exception) {}
                                }
                            }
                        }

                        if (!foundIt) {
                            Logger.getLogger().warning("Could not load image '"+currentFilename+"'");
                            // Logs each tried URI once even when several base URIs led to the same
                            // location.
                            GenericMap hmURIsTried = new GenericMap();
                            foreach (string sURI in triedURIs) {
                                if (!hmURIsTried.ContainsKey(sURI)) {
                                    Logger.getLogger().warning("image not found at "+sURI);
                                    hmURIsTried.setObjectObject(sURI, sURI);
                                }
                            }
                        }
                    }
                }

                this._lastMimeType = loader.getLastMimeType();
            } catch (System.Net.WebException webx) {
                // A timeout message also reports the configured WebRequestTimeout in ms. Other web
                // errors log only the exception message.
                if (webx.Status == System.Net.WebExceptionStatus.Timeout) {
                    Logger.getLogger().warning("Failed to load image from '" + fileName + 
                        "' error is [" + webx.Message + "] Timeout is set to " +
                        rc.Settings.WebRequestTimeout + "ms. The timeout can be set by changing document.Settings.WebRequestTimeout");
                } else {
                    Logger.getLogger().warning("Failed to load image from '" + fileName + "' error is [" + webx.Message + "]");
                }
            } catch (Exception e) {
                Logger.getLogger().warning("Failed to load image from '" + fileName + "' error is [" + e.Message + "]", e);
        }
            return data;
        }

		/// <summary>
		/// Same lookup as getImageDataFromURL with one extra source: any other data: URL goes to
		/// loadAnyTypeFromInline. Base URIs are not de-duplicated here. A URI listed twice is tried
		/// twice, and repeated tried URIs are each logged.
		/// </summary>
		public byte[] getAnyDataFromURL(RenderingContext rc, string fileName) {
			string currentFilename = fileName;
			byte[] data = null;
            LanguageSpecificImageLoader loader = new LanguageSpecificImageLoader();
			
			try {
				RegexWrapper rw = rc.getRegexWrapperFactory().make(RE.qualifiedURL_HTTP_OR_HTTPS_OR_FILE);
				if (rw.getIsMatch(currentFilename)) {
					data = loader.loadFromHttpOrHttps(rc, currentFilename);
				} else {
			        if (currentFilename.StartsWith(DataLoader.RESOURCE_PREFIX)) {
				        data = loader.loadFromResource(currentFilename);
				    }
				    else if (currentFilename != null && currentFilename.StartsWith(DataLoader.DATA_URL_INMEMORY_PREFIX)) {
						data = loader.loadFromMemory(rc, currentFilename);
				    } else if (currentFilename != null && currentFilename.StartsWith(DataLoader.DATA_URL_IMAGE_INLINE_PREFIX)) {
						data = loader.loadFromInline(rc, currentFilename);
				    } else if (currentFilename != null  && currentFilename.StartsWith(DataLoader.DATA_URL_INLINE_PREFIX)) {
						data = loader.loadAnyTypeFromInline(rc, currentFilename);
				    } else if (IOHelper.FileExists(currentFilename)) {
						data = loader.loadLocalFile(rc, currentFilename);
				    } else {
						bool foundIt = false;
						GenericList triedURIs = new GenericList();
						DocumentBase doc = rc.getDocument();
						if (doc != null) {
							GenericList xmlDocuments = doc.getBaseUri_XML();
							foreach (string baseUriSoFar_XML in xmlDocuments) {
								try {
									data = loader.loadFromBaseURI(rc, triedURIs, baseUriSoFar_XML, currentFilename); 
									if (data != null) {
										foundIt = true;
										break;
									}
								} catch (Exception) {}
							}
						}
						
						if (!foundIt) {
							Logger.getLogger().warning("Could not load image '"+currentFilename+"'");
							foreach (string sURI in triedURIs) {
								Logger.getLogger().warning("image not found at "+sURI);
							}
						}
				    }
				}
				
				// Set only when no exception reached the handlers below.
				this._lastMimeType = loader.getLastMimeType();
        } catch (System.Net.WebException webx) {
            if (webx.Status == System.Net.WebExceptionStatus.Timeout) {
                Logger.getLogger().warning("Failed to load image from '" + fileName +
                    "' error is [" + webx.Message + "] Timeout is set to " +
                    rc.Settings.WebRequestTimeout + "ms. The timeout can be set by changing document.Settings.WebRequestTimeout");
            } else {
                Logger.getLogger().warning("Failed to load image from '" + fileName + "' error is [" + webx.Message + "]");
        }
        } catch (Exception e) {
        Logger.getLogger().warning("Failed to load image from '" + fileName + "' error is [" + e.Message + "]", e);
            }

            return data;
        }
    }
}
