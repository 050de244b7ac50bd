/*
 * Public entry point that turns XSL-FO, or XML plus an XSLT stylesheet, into PDF by forwarding
 * every call to the single InternalFODocument held in _impl. Base URIs, named images, network
 * credentials and a forced PDF version all go to that same instance that generate uses. The page
 * count is read back from it.
 */
using System;
using System.IO;
using xslfo.logical;

namespace xslfo {

	public class FODocument:xslfo.interfaces.IFODocument {
		
		/// <summary>
		/// Created along with the document and never replaced by the code shown.
		/// </summary>
		InternalFODocument _impl = new InternalFODocument();

		public void generate(String templateFileName,String pdfFileName) {
			_impl.generate(templateFileName,pdfFileName);
		}

		/// <summary>
		/// closeOutputStream is passed on to choose whether PDFStream is closed once generation
		/// ends.
		/// </summary>
		public void generate(Stream documentStream,Stream PDFStream, Boolean closeOutputStream) {
			_impl.generate(documentStream,PDFStream,closeOutputStream);
		}

		/// <summary>
		/// Convenience overload that passes true, as the three-stream overloads without a flag also
		/// do.
		/// </summary>
		public void generate(Stream documentStream,Stream PDFStream)  {
			_impl.generate(documentStream, PDFStream, true);
		}
		
		
		public void generate(Stream xml, Stream xsl, Stream pdf) {
			_impl.generate(xml, xsl, pdf, true);
		}
		
		/// <summary>
		/// The Hashtable goes to _impl unchanged, together with the XML and XSL streams.
		/// </summary>
		public void generate(Stream xml, Stream xsl, Stream pdf, System.Collections.Hashtable xsltParams) {
			_impl.generate(xml, xsl, pdf, true, xsltParams);
		}

		
		public void generate(Stream xml, Stream xsl, Stream pdf, Boolean closeOutputStream)  {
			_impl.generate(xml, xsl, pdf,closeOutputStream);
		}

		public void generate(Stream xml, Stream xsl, Stream pdf, Boolean closeOutputStream, System.Collections.Hashtable xsltParams)  {
			_impl.generate(xml, xsl, pdf, closeOutputStream, xsltParams);
		}


		public void setBaseURI_XML(String value) {
			_impl.setBaseURI_XML(value);
		}
		
		public void setBaseURI_XSL(String value) {
			_impl.setBaseURI_XSL(value);
		}


		public void addNamedImage(String key,Stream stream) {
			// A null key or stream is only logged as severe; the call is still forwarded to _impl.
			if (key==null || stream==null) {
				torbera.logging.Logger.getLogger().severe("cannot call addNamedImage with null key or stream");
			}
			_impl.addNamedImage(key,stream);
		}
		

		public void addNamedImage(String key, byte[] bytes) {
			if (key==null || bytes==null) {
				torbera.logging.Logger.getLogger().severe("cannot call addNamedImage with null key or stream");
			}
			_impl.addNamedImage(key,bytes);
		}

		internal byte[] getNamedImage(String key) {
			// A null key returns null and never reaches _impl.
			if (key==null) {
				return null;
			}
			return _impl.getNamedImage(key);
		}

		public int getPageCount() {
			return _impl.getPageCount();
		}

		public void setNetworkCredentials(String prefix,String username,String password,String domain) {
			_impl.setNetworkCredentials(prefix,username,password,domain);
		}

		public DocumentUserAgent getUserAgent() {
			if (_impl==null) {
				return null;
			} else {
			    return _impl.getUserAgent();
			}
		}

		public void ForcePDFVersion(String value) {
			if (_impl!=null) {
				_impl.ForcePDFVersion(value);
			}
		}
	}
}
