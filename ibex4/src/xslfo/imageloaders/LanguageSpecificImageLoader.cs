/*
 * Fetches raw image bytes from several kinds of source: HTTP or HTTPS URLs with per-URL
 * credentials, manifest resources of the executing assembly, images registered by key on the
 * current document, local files, and URIs resolved against a base URI. Every loader passes its
 * stream through getBytesFromStream, and the web loaders share makeCredentialedWebRequest for
 * timeout and credential setup. Invalid or missing resources and data URLs return null after a log
 * message. Network and file errors are left to propagate to the caller.
 */
using System;
using System.IO;
using System.Reflection;
using System.Net;

using torbera.logging;
using torbera.constants;
using xslfo.logical;
using xslfo.collections;
using xslfo.renderer;
using xslfo.formattingobjects;
using xslfo.utils.helpers;

using xslfo.utils.security;


namespace xslfo.imageloaders
{
    internal class LanguageSpecificImageLoader
    {



        /// <summary>
        /// Chunk size used by getBytesFromStream; it limits each Read call, not the total size.
        /// </summary>
        private const int BUFFER_SIZE = 1024 * 10;

        /// <summary>
        /// Prefix that loadFromMemory requires; the text after it is the lookup key.
        /// </summary>
        private const string INLINE_IMAGE_PROTOCOL = "data:application/ibex-image,";


        public LanguageSpecificImageLoader()
        {
        }


        /// <summary>
        /// Copies data from a stream into a byte array
        /// </summary>
        /// <param name="stream">stream to read from</param>
        /// <returns></returns>
        private byte[] getBytesFromStream(Stream stream)
        {

            MemoryStream memoryStream = new MemoryStream();
            byte[] scratchBuffer = new byte[BUFFER_SIZE];
            int readAmount = 0;

            // Read may return fewer bytes than asked for, so only readAmount bytes are copied each
            // time. Reading stops only when Read returns 0 at end of stream.
            readAmount = stream.Read(scratchBuffer, 0, BUFFER_SIZE);

            while (readAmount > 0)
            {
                memoryStream.Write(scratchBuffer, 0, readAmount);
                readAmount = stream.Read(scratchBuffer, 0, BUFFER_SIZE);
            }

            return memoryStream.ToArray();
        }


        private WebRequest makeCredentialedWebRequest(RenderingContext rc, Credentials cred, Uri uri)
        {

            WebRequest webRequest = WebRequest.Create(uri);

            
                // Some WebRequest types throw NotImplementedException for Timeout; that case is
                // logged and the request goes ahead without the configured timeout.
                try
                {
                    webRequest.Timeout = rc.getUserAgent().WebRequestTimeout;
                }
                catch (System.NotImplementedException)
                {
                    Logger.getLogger().info("unable to set webrequest timeout");
                }

                try
                {
                    webRequest.PreAuthenticate = true;

                    // With no credentials, the default network credentials are sent. Otherwise a
                    // null user name is replaced with an empty string on the passed object itself
                    // before a NetworkCredential is built.
                    if (cred == null)
                    {
                        Logger.getLogger().info("accessing " + uri.ToString() + " using default network credentials");
                        webRequest.Credentials = CredentialCache.DefaultCredentials;
                    }
                    else
                    {
                        if (cred.userName == null)
                        {
                            cred.userName = "";
                        }
                        Logger.getLogger().info("accessing " + uri.ToString() + " using username " + cred.userName);

                        webRequest.Credentials = new NetworkCredential(cred.userName, cred.password, cred.domain);
                    }

                }
                catch (Exception x)
                {
                    Logger.getLogger().info("unable to set webrequest credentials: " + x.Message);
                }

                return webRequest;
            
        }

        public byte[] loadFromHttpOrHttps(RenderingContext rc, string url)
        {
            Uri uri = new Uri(url);

            Logger.getLogger().info("Loading image file from uri:" + url);

            // Credentials are looked up per URL from the rendering context, so different hosts can
            // use different accounts.
            Credentials cred = rc.getCredentials(url);

            
                WebRequest webRequest = makeCredentialedWebRequest(rc, cred, uri);
                // Both the response and its stream are disposed once the body has been copied into
                // the array.
                using (WebResponse webResponse = webRequest.GetResponse())
                using (Stream responseStream = webResponse.GetResponseStream())
                {
                    byte[] data = getBytesFromStream(responseStream);

                    return data;
                }
        }




        public byte[] loadFromResource(String url)
        {
            byte[] result = null;

            // The URL must have at least one character after the resource prefix. The prefix text
            // itself is not compared; only its length is stripped.
            if (url.Length < ImageLoader.RESOURCE_PREFIX.Length + 1)
            {
                Logger.getLogger().warning("image source '" + url + "' is not valid");
            }
            else
            {
                string resourceName = url.Substring(ImageLoader.RESOURCE_PREFIX.Length);
                Assembly thisExe = System.Reflection.Assembly.GetExecutingAssembly();
                System.IO.Stream file = thisExe.GetManifestResourceStream(resourceName);

                if (file == null)
                {
                    Logger.getLogger().warning("cannot find image for '" + url + "'");
                }
                else
                {
                    file.Position = 0;
                    result = getBytesFromStream(file);
                }
            }
            return result;
        }


        public byte[] loadFromMemory(RenderingContext rc, string url)
        {
            byte[] result = null;
            if (!url.StartsWith(INLINE_IMAGE_PROTOCOL))
            {
                Logger.getLogger().warning("the url " + url + " is invalid, data urls must start with " + INLINE_IMAGE_PROTOCOL);
                return null;
            }

            if (url.Length == INLINE_IMAGE_PROTOCOL.Length)
            {
                Logger.getLogger().warning("the url " + url + " is invalid, data urls must start with " + INLINE_IMAGE_PROTOCOL + " followed by the image key");
                return null;
            }



            // For example, "data:application/ibex-image, logo " yields the key "logo" after
            // trimming.
            String key = url.Substring(INLINE_IMAGE_PROTOCOL.Length);

            if (key != null)
                key = key.Trim();
            Logger.getLogger().info("looking for image with key " + key);


            // Named images are only looked up on an InternalFODocument; for any other document
            // type the result stays null and nothing is logged.
            PDFDocumentBase doc = rc.getDocument();
            if (doc is InternalFODocument)
            {
                InternalFODocument internalFodocument = (InternalFODocument)doc;
                result = internalFodocument.getNamedImage(key);
                if (result == null)
                {
                    Logger.getLogger().info("failed to find image [" + key + "]");
                }
            }




            return result;
        }


        public byte[] loadLocalFile(RenderingContext rc, String url)
        {
            byte[] result = null;
            // The URL is used directly as a file path; a missing file throws from the FileStream
            // constructor rather than returning null.
            using (FileStream fStream = new FileStream(url, FileMode.Open, FileAccess.Read))
            {
                result = getBytesFromStream(fStream);
                fStream.Close();
            }

            return result;
        }

        private byte[] loadUsingURI(RenderingContext rc, Uri uri)
        {
            byte[] result = null;

            // Passing null credentials makes the request use the default network credentials.
            WebRequest webRequest = makeCredentialedWebRequest(rc, null, uri);

            WebResponse webResponse = webRequest.GetResponse();
            using (Stream responseStream = webResponse.GetResponseStream())
            {
                result = getBytesFromStream(responseStream);
            }

            return result;
        }

        public byte[] loadFromBaseURI(RenderingContext rc, GenericList locationsTried, string baseURI, String url)
        {
            // Without a base URI, nothing is tried or recorded and null is returned.
            if (StringHelper.nullOrEmpty(baseURI))
            {
                return null;
            }

            URIHelper uriHelper = new URIHelper(baseURI);
            Uri combovar = uriHelper.combine(url);

            // The combined URI is recorded before loading, so the caller's list shows it even if
            // the request throws.
            locationsTried.Add(combovar.ToString());
            return loadUsingURI(rc, combovar);
        }
    }
}
