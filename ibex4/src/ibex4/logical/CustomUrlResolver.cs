/*
 * Extends the standard XML URL resolver so that relative references are looked up against several
 * base locations in turn. It tries each XML base path first, then the XSL base path, and finally
 * the base the caller supplied. A candidate is accepted only if the standard resolver can actually
 * open it, so the first location that holds the file wins. calculateURI turns a plain file path
 * into an absolute Uri. When a path cannot be parsed directly, it falls back through
 * root-relative, drive-letter and current-directory forms.
 */
using System;
using System.Xml;
using System.Xml.Schema;






using ibex4.collections;
using ibex4.utils.helpers;
using ibex4.exceptions;
using ibex4.logging;

namespace ibex4.logical {
	internal  class CustomUrlResolver : XmlUrlResolver
	{
		/// <summary>
		/// List of XML base paths, tried in list order. Each entry is converted with calculateURI
		/// on every lookup.
		/// </summary>
		private GenericList _baseUri_XML = null;
		private Uri _baseUri_XSL      = null;

		public CustomUrlResolver(GenericList baseUri_XML, string baseUri_XSL)
		{
			this._baseUri_XML = baseUri_XML;            
			this._baseUri_XSL = calculateURI(baseUri_XSL, "xsl");
		}

		private Uri calculateURI(string basePath, string xmlorxsl)
		{
			Uri result = null;
			// An empty path resolves to the current directory.
			if(StringHelper.empty(basePath))
			{
				result = new Uri(IOHelper.currentDir());
			}
			else
			{
				// A path ending in .xml is treated as a file and reduced to its directory. All
				// separators become forward slashes, and a trailing slash is added. Without the
				// trailing slash, URI resolution would replace the last path segment instead of
				// treating it as a directory.
				if(basePath.EndsWith(".xml"))
				{
					basePath = IOHelper.stripFileNameLeavingPath(basePath);
				}
				basePath = basePath.Replace("\\", "/"); // c# will happily read windows paths given forward slash, so converting them avoids issues
				if(!basePath.EndsWith("/"))
				{
					basePath += "/";
				}
				try
				{
					result = new Uri(basePath);
				}
				catch(UriFormatException)
				{
					if(basePath.StartsWith("\\") || basePath.StartsWith("/")) // windows root drive
					{
						string try_this = "file:///" + IOHelper.currentDrive() + basePath;
						ibex4.logging.Logger.getLogger().info("trying to use " + try_this + " as base URI for " + xmlorxsl);
						result = new Uri(try_this);
						ibex4.logging.Logger.getLogger().info("absolute path is now " + result.AbsolutePath);
					}
					else if(basePath.Length > 1 && basePath[1] == ':') // dos drive
					{
						string try_this = "file:///" + basePath;
						ibex4.logging.Logger.getLogger().info("trying to use " + try_this + " as base URI for " + xmlorxsl);
						result = new Uri(try_this);
						ibex4.logging.Logger.getLogger().info("absolute path is now " + result.AbsolutePath);
					}
					else 
					{
						string try_this = "file:///" + IOHelper.currentDir();
						if(!try_this.EndsWith("/")){ try_this += "/"; }
						try_this += basePath; // ok, so the base path is just a relative path!
						try_this = try_this.Replace("\\", "/"); // c# will happily read windows paths given forward slash, so converting them avoids issues
						ibex4.logging.Logger.getLogger().info("trying to use " + try_this + " as base URI for " + xmlorxsl);
						result = new Uri(try_this);
						ibex4.logging.Logger.getLogger().info("absolute path is now " + result.AbsolutePath);
					}
				}
			}
			return result;
		}


		public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
		{
			return base.GetEntity(absoluteUri,role,ofObjectToReturn);
		}

		public override Uri ResolveUri(Uri incomingBaseUri, string relativeUri)
		{
			// With no bases configured, or with a caller base and no XSL base, standard resolution
			// is used unchanged.
			if(this._baseUri_XML == null && this._baseUri_XSL == null)
			{
				return base.ResolveUri(incomingBaseUri, relativeUri);
			}
			else if(incomingBaseUri != null && this._baseUri_XSL == null)
			{
				return base.ResolveUri(incomingBaseUri, relativeUri);
			}

			if(relativeUri != null)
			{
				string  rest = (relativeUri.ToString());
				// A rooted reference ignores all of the configured bases.
				if(ibex4.utils.helpers.IOHelper.isPathRooted(rest))
				{
					object result = base.ResolveUri(null, relativeUri); // KEY: if the URI is rooted, just return it
					return (Uri)result;
				}
				
				if(this._baseUri_XML != null)
				foreach(string baseUri_XML in this._baseUri_XML)
				{
					// A failure for one base, either in building its Uri or in opening the result,
					// is swallowed so that the next base is tried.
					try
					{												
						Uri uri = calculateURI(baseUri_XML, "xml");
						object result = base.ResolveUri(uri, relativeUri); 
						if(result != null && result is Uri)
						{
							bool okay = true;
							try
							{
								// Opening and immediately disposing the entity serves as the
								// existence test. A resource that cannot be opened throws, and the
								// candidate is rejected.
								using(base.GetEntity((Uri)result,null,null) as IDisposable) {}
							}
							catch(Exception )
							{
								okay = false;
							}
							if(okay)
							{
								return (Uri)result;
							}
						}
					}
					catch(Exception ) {}
				}

				// ok, try the XSL path, if there was one!
				if(this._baseUri_XSL != null)
				{
					object result = base.ResolveUri(this._baseUri_XSL, relativeUri); 
					if(result != null && result is Uri)
					{
						bool okay = true;
						try
						{
							using(base.GetEntity((Uri)result,null,null) as IDisposable) {}
						}
						catch(Exception )
						{
							okay = false;
						}
						if(okay)
						{
							return (Uri)result;
						}
					}
				}                
			}
			// When no base yields a resource that can be opened, resolution falls back to the
			// caller's base.
			return base.ResolveUri(incomingBaseUri, relativeUri);
		}
	}
}
