/*
 * Holds cache details for one fetched resource: its expiry time, entity tag, last-modified time,
 * the URI it is cached under and its content type. All five values are set once in the constructor
 * and can only be read afterwards.
 */
namespace ibex4.svg.net
{
    using System;
    
    internal class CacheInfo
    {
        private DateTime expires;
        private Uri      cachedUri;
        private DateTime lastModified;
        private string   etag;
        private string   contentType;

        /// <summary>
        /// The argument order (expires, etag, lastModified, cachedUri, contentType) differs from
        /// the field order, so callers must follow it. Nothing is checked, and null strings or a
        /// null URI are stored as given.
        /// </summary>
        public CacheInfo(DateTime expires, string etag, DateTime lastModified, Uri cachedUri, string contentType)
        {
            this.expires      = expires;
            this.etag         = etag;
            this.lastModified = lastModified;
            this.cachedUri    = cachedUri;
            this.contentType  = contentType;
        }

        public DateTime Expires
        {
            get
            {
                return expires;
            }
        }

        public Uri CachedUri
        {
            get
            {
                return cachedUri;
            }
        }

        public DateTime LastModified
        {
            get
            {
                return lastModified;
            }
        }

        public string ETag
        {
            get
            {
                return etag;
            }
        }

        public string ContentType
        {
            get
            {
                return contentType;
            }
        }
    }
}
