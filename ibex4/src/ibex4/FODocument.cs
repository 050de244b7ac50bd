/*
 * Wraps one FODocumentImpl_PDF, created with the object, and forwards every call to it, so each
 * FODocument keeps its own images, fonts, base URIs, callbacks and settings across calls. The
 * generate overloads accept either file names, a single document stream, or separate XML and XSL
 * streams with optional XSLT parameters. Overloads that take no closeOutputStream pass true, so
 * the PDF stream is handed on with the close flag set. Configuration calls reach the same instance
 * that later generates, so what they set applies to generation through that shared instance.
 */
using System;
using System.IO;
using System.Collections;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.logging;

namespace ibex4
{
	public class FODocument : IFODocument
	{
		/// <summary>
		/// Created with the object and never reassigned in this class, so every method forwards to
		/// this one instance.
		/// </summary>
		private FODocumentImpl_PDF _impl = new FODocumentImpl_PDF();

		public void generate(string templateFileName, string pdfFileName)
		{
			_impl.generate(templateFileName, pdfFileName);
		}


		public void setNonRegistryFontIdentifier(
			string font_family,
			bool bold,
			bool italic,
			bool truetype,
			string identifier)
		{
			_impl.setNonRegistryFontIdentifier(font_family, bold, italic, truetype, identifier);
		}



		public void generate(Stream documentStream, Stream PDFStream, bool closeOutputStream)
		{
			_impl.generate(documentStream, PDFStream, closeOutputStream);
		}

		/// <summary>
		/// Same as the three-argument stream overload with closeOutputStream set to true.
		/// </summary>
		public void generate(Stream documentStream, Stream PDFStream)
		{
			_impl.generate(documentStream, PDFStream, true);
		}

		public void generate(Stream xml, Stream xsl, Stream pdf, bool closeOutputStream)
		{
			_impl.generate(xml, xsl, pdf, closeOutputStream);
		}

		/// <summary>
		/// Same as the four-argument XML/XSL overload with closeOutputStream set to true.
		/// </summary>
		public void generate(Stream xml, Stream xsl, Stream pdf)
		{
			_impl.generate(xml, xsl, pdf, true);
		}

		/// <summary>
		/// Passes closeOutputStream as true together with the XSLT parameter table.
		/// </summary>
		public void generate(Stream xml, Stream xsl, Stream pdf, Hashtable xsltParams)
		{
			_impl.generate(xml, xsl, pdf, true, xsltParams);
		}

		public void generate(Stream xml, Stream xsl, Stream pdf, bool closeOutputStream, Hashtable xsltParams)
		{
			_impl.generate(xml, xsl, pdf, closeOutputStream, xsltParams);
		}

		public void setBaseURI_XML(string value)
		{
			_impl.setBaseURI_XML(value);
		}

		public void setBaseURI_XSL(string value)
		{
			_impl.setBaseURI_XSL(value);
		}

		/// <summary>
		/// A null key or stream is reported through the logger as severe, and the call is then
		/// still forwarded to the implementation.
		/// </summary>
		public void addNamedImage(string key, Stream stream)
		{
			if((null == key) || (null == stream))
			{
				Logger.getLogger().severe("cannot call addNamedImage with null key or stream");
			}
			_impl.addNamedImage(key, stream);
		}

		public void addNamedImage(string key, Byte[] bytes)
		{
			if((null == key) || (null == bytes))
			{
				Logger.getLogger().severe("cannot call addNamedImage with null key or stream");
			}
			_impl.addNamedImage(key, bytes);
		}

		/// <summary>
		/// Internal lookup of an image stored by addNamedImage; a null key returns null without
		/// asking the implementation.
		/// </summary>
		internal Byte[] getNamedImage(string key)
		{
			if(null == key)
				return null;
			return _impl.getNamedImage(key);
		}

		public int getPageCount()
		{
			return _impl.getPageCount();
		}

		public void setNetworkCredentials(string prefix, string username, string password, string domain)
		{
			_impl.setNetworkCredentials(prefix, username, password, domain);
		}

		public void ForcePDFVersion(string value)
		{
			if(null != _impl)
				_impl.ForcePDFVersion(value);
		}

		public void setTemporaryFileManager(ITemporaryFileManager manager)
		{
			if(null != _impl)
				_impl.setTemporaryFileManager(manager);
		}

		/// <summary>
		/// Returns the implementation's settings object itself, so changes made through it affect
		/// this document.
		/// </summary>
		public IbexSettings Settings
		{
			get
			{
				return _impl.Settings;
			}
		}

		public void setFontCallback(IFontCallback manager)
		{
			if(null != _impl)
				_impl.setFontCallback(manager);
		}

		public void setProgressCallback(IProgressCallback callback)
		{
			if(null != _impl)
				_impl.setProgressCallback(callback);
		}

		public void setPageNumberFormatCallback(IPageNumberFormatCallback callback)
		{
			if(null != _impl)
				_impl.setPageNumberFormatCallback(callback);
		}

	}
}
