using System;
using System.Collections;
using System.IO;
using System.Xml;


namespace ibex4.svg {
    /// <summary>
    /// Every external entity, whether a known DTD, a public identifier or any other URI, resolves
    /// to an empty stream, so nothing is ever fetched.
    /// </summary>
    internal class LocalDtdXmlUrlResolver : XmlUrlResolver {
        private Hashtable _known_dtds = new Hashtable();
        private Hashtable _ignore_patterns = new Hashtable();

        public LocalDtdXmlUrlResolver() {
        }

#region Methods

        /// <summary>
        /// Add a Dtd as known Dtd that this Resolver can resolve.
        /// </summary>
        /// <param name="publicIdentifier">The public identifier (the urn) to resolve</param>
        /// <param name="localFile">A local (assembly) resource name to resolve the identifier to.</param>
        public void AddDtd(string publicIdentifier, string localFile) {
            // Hashtable.Add throws if the same identifier is added twice.
            _known_dtds.Add(publicIdentifier, localFile);
        }


        /// <summary>
        /// Resolves known DTDs, public identifiers and all other external resources
        /// to an empty stream.
        /// </summary>
        /// <param name="absoluteUri">The URI of the object to retrieve</param>
        /// <param name="role">Not used.</param>
        /// <param name="ofObjectToReturn">The type of the object to return.</param>
        /// <returns>An empty System.IO.Stream object.</returns>
        public override Object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn) {

            if (absoluteUri != null
                && _known_dtds.ContainsKey(absoluteUri.AbsoluteUri)) {

                return System.IO.Stream.Null;
            }

            if (absoluteUri != null
                && absoluteUri.AbsoluteUri.IndexOf("-//") > -1) {

                return System.IO.Stream.Null;
            }
            return System.IO.Stream.Null;
        }
#endregion
    }


}
