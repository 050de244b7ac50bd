/*
 * Fetches raw image bytes from several kinds of source: HTTP or HTTPS URLs, embedded assembly
 * resources, images registered by key on the current document, local files, paths relative to a
 * base URI, and base64 data URLs. The stream-based loaders drain their stream through
 * getBytesFromStream, while the data URL parsers decode base64 directly. Network loads go through
 * makeCredentialedWebRequest, which applies the configured timeout and either per-URL or default
 * credentials. Only loadFromHttpOrHttps records the response content type, which getLastMimeType
 * returns afterwards.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.IO.IsolatedStorage;
using System.Security.Cryptography;

using ibex4.collections;
using ibex4.logging;
using ibex4.utils.security;
using ibex4.utils.helpers;
using ibex4.renderer;

namespace ibex4.imageloaders
{
    internal class LanguageSpecificImageLoader
    {
        /// <summary>
        /// Chunk size for copying streams; it bounds each Read call, not the total image size.
        /// </summary>
        private const int BUFFER_SIZE = 1024 * 10;
        /// <summary>
        /// Content type of the most recent loadFromHttpOrHttps response; it stays null until such a
        /// load and can be null if the response gave none.
        /// </summary>
        private string _lastMimeType = null;

        /// <summary>
        /// Reads chunks until Read returns 0, which marks the end of the stream, and returns
        /// everything read; the caller keeps ownership of the stream and closes it.
        /// </summary>
        private byte[] getBytesFromStream(Stream stream)
        {
            MemoryStream memoryStream = new MemoryStream();
            byte[] buffer = new byte[BUFFER_SIZE];
            int read = 0;
            read = stream.Read(buffer, 0, BUFFER_SIZE);
            while (read > 0)
            {
                memoryStream.Write(buffer, 0, read);
                read = stream.Read(buffer, 0, BUFFER_SIZE);
            }
            return memoryStream.ToArray();
        }

        public string getLastMimeType()
        {
            return _lastMimeType;
        }

        /// <summary>
        /// A failure to set the timeout or the credentials is logged and ignored, so the request is
        /// returned without them rather than the method throwing.
        /// </summary>
        private WebRequest makeCredentialedWebRequest(RenderingContext rc, Credentials cred, Uri uri)
        {
            WebRequest wr = WebRequest.Create(uri);
            try
            {
                // Some WebRequest implementations throw NotImplementedException for Timeout; the
                // load then proceeds with their default timeout.
                wr.Timeout = rc.Settings.WebRequestTimeout;
            }
            catch (NotImplementedException)
            {
                Logger.getLogger().info("unable to set webrequest timeout");
            }
            try
            {
                wr.PreAuthenticate = true;
                // With no credentials configured for this URL, the process's default network
                // credentials are sent.
                if (cred == null)
                {
                    Logger.getLogger().info("accessing " + uri.ToString() + " using default network credentials");
                    wr.Credentials = CredentialCache.DefaultCredentials;
                }
                else
                {
                    if (cred.userName == null)
                    {
                        // The empty user name is written back into cred, so the object returned by
                        // the rendering context is changed as well.
                        cred.userName = "";
                    }
                    Logger.getLogger().info("accessing " + uri.ToString() + " using username " + cred.userName);
                    wr.Credentials = new NetworkCredential(cred.userName, cred.password, cred.domain);
                }
            }
            catch (Exception ex)
            {
                Logger.getLogger().info("unable to set webrequest credentials: " + ex.Message);
            }
            return wr;
        }

        /// <summary>
        /// A malformed url throws UriFormatException, and a failed request lets WebException from
        /// GetResponse reach the caller; the response and its stream are disposed once the bytes
        /// are copied.
        /// </summary>
        public byte[] loadFromHttpOrHttps(RenderingContext rc, string url)
        {
            Uri uri = new Uri(url);
            Logger.getLogger().info("Loading image file from uri:" + url);

            Credentials cred = rc.getCredentials(url);
            WebRequest request = makeCredentialedWebRequest(rc, cred, uri);
            // A proxy from the rendering context replaces the request's default proxy; null keeps
            // the default.
            IWebProxy proxy = rc.getWebProxy();
            if(proxy != null)
            {
                request.Proxy = proxy;
            }
            using (WebResponse response = request.GetResponse())
            using (Stream stream = response.GetResponseStream())
            {
                // Overwritten on every call, so getLastMimeType always reflects the latest HTTP
                // load, even when that response had no content type.
                _lastMimeType = response.ContentType;
                if (_lastMimeType == null)
                {
                    Logger.getLogger().info("mime type returned is null");
                }
                else
                {
                    Logger.getLogger().info("mime type returned is \"" + _lastMimeType + "\"");
                }

                return getBytesFromStream(stream);
            }
        }

        /// <summary>
        /// load the image from the local resource library
        /// IbexImageResource:/images/foo/bar.jpg
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public byte[] loadFromResource(string url)
        {
            byte[] ret = null;
            // A url no longer than RESOURCE_PREFIX leaves no resource name, so it is rejected with
            // a warning and null is returned.
            if (url.Length < DataLoader.RESOURCE_PREFIX.Length + 1)
            {
                Logger.getLogger().warning("image source '" + url + "' is not valid");
            }
            else
            {
                // Everything after the prefix is used as the manifest resource name, looked up
                // only in the executing assembly; the prefix text itself is not compared.
                string streamName = url.Substring(DataLoader.RESOURCE_PREFIX.Length);
                Assembly assem = Assembly.GetExecutingAssembly();
                Stream stream = assem.GetManifestResourceStream(streamName);
                if (stream == null)
                {
                    Logger.getLogger().warning("cannot find image for '" + url + "'");
                }
                else
                {
                    // Rewinds to the start before copying, so the whole resource is read.
                    stream.Position = 0;
                    ret = getBytesFromStream(stream);
                }
            }
            return ret;
        }

        /// <summary>
        /// Looks up an image registered on the document under a key, where the url is
        /// data:application/ibex-image, followed by that key. Returns null for malformed urls, when
        /// the document is not an FODocument_Implementation, or when no image has that key.
        /// </summary>
        public byte[] loadFromMemory(RenderingContext rc, string url)
        {
            byte[] ret = null;
            if (!url.StartsWith("data:application/ibex-image,"))
            {
                // Only the first 30 characters go into the warning, so long urls do not flood the
                // log.
                Logger.getLogger().warning("the url " + url.Substring(0, Math.Min(30, url.Length)) + "... is invalid, data urls must start with data:application/ibex-image,");
                return null;
            }
            if (url.Length == "data:application/ibex-image,".Length)
            {
                Logger.getLogger().warning("the url " + url.Substring(0, Math.Min(30, url.Length)) + "... is invalid, data urls must start with data:application/ibex-image, followed by the image key");
                return null;
            }
            // data:application/ibex-image,<url>
            string imageKey = url.Substring("data:application/ibex-image,".Length);
            if (imageKey != null)
            {
                // Surrounding whitespace is trimmed, so "data:application/ibex-image, logo " looks
                // up the key "logo".
                imageKey = imageKey.Trim();
            }

            Logger.getLogger().info("looking for image with key " + imageKey);

            ibex4.logical.DocumentBase doc = rc.getDocument();
            if (doc is ibex4.logical.FODocument_Implementation)
            {
                ibex4.logical.FODocument_Implementation fodoc = (ibex4.logical.FODocument_Implementation)doc;
                ret = fodoc.getNamedImage(imageKey);
                if (ret == null)
                {
                    Logger.getLogger().info("failed to find image [" + imageKey + "]");
                }
            }

            return ret;
        }

        /// <summary>
        /// Treats url as a file system path; a missing file throws FileNotFoundException to the
        /// caller rather than returning null.
        /// </summary>
        public byte[] loadLocalFile(RenderingContext rc, string url)
        {
            byte[] ret = null;
            using (FileStream fileStream = new FileStream(url, FileMode.Open, FileAccess.Read))
            {
                ret = getBytesFromStream(fileStream);
                fileStream.Close();
            }
            return ret;
        }
        /// <summary>
        /// Always uses default network credentials because null is passed for cred, and unlike
        /// loadFromHttpOrHttps it neither applies a proxy nor records the content type.
        /// </summary>
        private byte[] loadUsingURI(RenderingContext rc, Uri uri)
        {
            byte[] ret = null;
            WebRequest request = makeCredentialedWebRequest(rc, null, uri);
            WebResponse response = request.GetResponse();
            using (Stream stream = response.GetResponseStream())
            {
                ret = getBytesFromStream(stream);
            }
            return ret;
        }

        /// <summary>
        /// load the image using the relative file location using the baseURI
        /// </summary>
        /// <param name="url"></param>
        public byte[] loadFromBaseURI(RenderingContext rc, GenericList locationsTried, string baseURI, string url)
        {
            // With no base to resolve against, null is returned and nothing is added to
            // locationsTried.
            if (StringHelper.empty(baseURI))
            {
                return null;
            }
            // The file name part of the base is removed first, so url resolves relative to the
            // folder that holds the base document.
            baseURI = IOHelper.stripFileNameLeavingPath(baseURI);
            URIHelper uriHelper = new URIHelper(baseURI);
            Uri fnameURI = uriHelper.combine(url);
            // The resolved location is recorded before loading, so it is listed even when the load
            // throws.
            locationsTried.push_back(fnameURI.ToString());
            return loadUsingURI(rc, fnameURI);
        }

        /// <summary>
        /// Decodes urls of the form data:image/&lt;type&gt;;base64,&lt;data&gt; for a fixed list of
        /// image types; any other form is logged and returns null.
        /// </summary>
        public byte[] loadFromInline(RenderingContext rc, string url)
        {
            byte[] ret = null;
            if (!url.StartsWith("data:image/"))
            {
                Logger.getLogger().warning("the url " + url.Substring(0, Math.Min(30, url.Length)) + "... is invalid, data urls must start with data:image/");
                return null;
            }
            // data:image/jpeg;base64,<data>

            // get the image type String
            string imageType = url.Substring("data:image/".Length);

            // Types are matched by prefix, so "pngx" would match "png" and leave "x" in front,
            // which then fails the base64 check below.
            string[] imageTypes = { "jpeg", "jpg", "gif", "bmp", "x-tiff", "png" };
            bool imageTypeFound = false;
            foreach (string imageTypeTest in imageTypes)
            {
                if (imageType.StartsWith(imageTypeTest))
                {
                    imageType = imageType.Substring(imageTypeTest.Length);
                    imageTypeFound = true;
                    break;
                }
            }
            if (!imageTypeFound)
            {
                Logger.getLogger().warning("the url " + url.Substring(0, Math.Min(30, url.Length)) + "... is invalid, data urls must start with data:image/");
                return null;
            }
            // The ';' separator is optional, so both "png;base64," and "pngbase64," are accepted.
            if (imageType.Length > 0 && imageType[0] == ';')
            {
                imageType = imageType.Substring(1);
            }

            if (!imageType.StartsWith("base64,"))
            {
                Logger.getLogger().info("only inline images in base64 format are supported, expecting \"data:image/;base64,");
                return null;
            }
            imageType = imageType.Substring("base64,".Length);

            // Invalid base64 throws FormatException, which reaches the caller.
            ret = Convert.FromBase64String(imageType);
            return ret;
        }

        /// <summary>
        /// this function parses only the image data in a data: url
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public byte[] loadAnyTypeFromInline(RenderingContext rc, string url)
        {
            byte[] ret = null;
            if (!url.StartsWith("data:"))
            {
                return null;
            }
            // Any media type is accepted, because everything up to and including the first
            // occurrence of "base64" is skipped without being checked.
            url = url.Substring("data:".Length);

            // first of all skip to the end of the description of the media type
            string hunt = "base64";
            int pos = url.IndexOf(hunt);
            if (pos < 0)
            {
                Logger.getLogger().info("processing inline src containing data: did not find \"" + hunt + "\"");
                return null;
            }
            url = url.Substring(pos + hunt.Length);

            // Leading commas and spaces are stripped one at a time; for example ", ,AAAA" becomes
            // "AAAA". A url ending right after "base64" decodes to an empty array.
            for (; url.Length > 0; )
            {
                if (url.StartsWith(","))
                {
                    url = url.Substring(1);
                    continue;
                }
                if (url.StartsWith(" "))
                {
                    url = url.Substring(1);
                    continue;
                }
                break;
            }
            // get the image data, everything that's left is image data
            ret = Convert.FromBase64String(url);
            return ret;
        }
    }
}
