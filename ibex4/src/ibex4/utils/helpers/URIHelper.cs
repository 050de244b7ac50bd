/*
 * Builds URIs for files that lie next to a base location. The constructor roots a relative value
 * against the current directory, cuts it back to its directory and loads that into a UriBuilder.
 * combine then sets the file scheme unless the value began with "http", trims the path to its last
 * slash and appends the file name. For http or https it also moves anything after an encoded
 * question mark into the query.
 */
namespace ibex4.utils.helpers
{
	using System;
	using ibex4.logging;

	internal class URIHelper 
	{
		private UriBuilder _builder;
		private string _initial;

		public URIHelper(string value)
		{
			this._initial = value;
            
			if (!IOHelper.isPathRooted(this._initial))
			{
				this._initial = IOHelper.makeRooted(this._initial);
			}
			// After this the value ends with a separator and has only forward slashes, so a name
			// given to combine is appended to a directory.
			this._initial = IOHelper.stripFileNameLeavingPath(this._initial);
			this._builder = new UriBuilder(this._initial);
		}

		public void setSchemeToFileIfNotHTTP()
		{
			if (this._initial != null && (! this._initial.StartsWith("http")))
			{
				_builder.Scheme="file";
			}
		}

		public void tidy()
		{
			string p = this._builder.Path;
			// Trims back to the last slash, removing %252 and %20 as whole units. For example,
			// "/docs/a%20" becomes "/docs/a" and then "/docs/". An empty path stops the loop at
			// once.
			while (p != null && p.Length > 0 && !p.EndsWith("/"))
			{
				if (p.EndsWith("%252"))
				{
					_builder.Path = p.Substring(0,p.Length - "%252".Length);
				}
				else if (p.EndsWith("%20"))
				{
					_builder.Path = p.Substring(0,p.Length - "%20".Length);
				}
				else
				{
					_builder.Path = p.Substring(0,p.Length-1);
				}
				p = _builder.Path;
			}
		}

		public Uri getUri()
		{
			return _builder.Uri;
		}

		public Uri combine(string fileName)
		{
			this.setSchemeToFileIfNotHTTP();
			this.tidy();
			fileName = fileName.Replace("\\","/");
			_builder.Path+=fileName;
			this.removePercentF3();
			Uri ret = this._builder.Uri;
			return ret;
		}

		public void removePercentF3()
		{
			if (_builder != null && _builder.Path != null)
			{
				if ("http".Equals(_builder.Scheme) || "https".Equals(_builder.Scheme))
				{
					string p3 = "%3F";
					int idx = _builder.Path.IndexOf(p3);//"%3F"
					if (idx > -1) 
					{
						// For example, the path "/cgi/get%3Fid=5" becomes the path "/cgi/get" with
						// the query "id=5". Only the first %3F splits the path.
						string query = this._builder.Path.Substring(idx + p3.Length);
						string path  = this._builder.Path.Remove(idx);
						_builder.Query = query;
						_builder.Path  = path;
					}
				}
			}
			Uri xx = _builder.Uri;
			string[] segments = xx.Segments;
		}
	}
}
