/*
 * Turns either an FO document or an XML document plus an XSLT stylesheet into PDF output. Every
 * generate overload ends in the five-argument generateStreams. That method points the rendering
 * context at the output stream, starts the renderer and records base URIs for resolving relative
 * references. It then hands the input, or the XSLT result written to a temporary file, to an
 * IntermediateFormatCreator. commonCreationAndClose then lays out the PDF, terminates the context,
 * closes streams and removes temporary files. Named images are held under lower-cased keys for
 * later lookup, and the remaining setters pass settings to the rendering context when one exists.
 */
namespace ibex4.logical
{
	using System;
	using System.Collections;
	using ibex4.collections;
	using ibex4.creation;
	using ibex4.destinations;
	using ibex4.destinations.pdf;
	using ibex4.fonts;
	using ibex4.interfaces;
	using ibex4.logging;
	using ibex4.renderer;
	using ibex4.utils.helpers;
	using ibex4.xml;
	using ibex4;

	abstract internal class FODocument_Implementation : DocumentBase
	{
		/// <summary>
		/// Both addNamedImage overloads store under key.ToLower() and getNamedImage looks up the
		/// same way, so keys differing only in case share one entry.
		/// </summary>
		private GenericMap _namedImages = new GenericMap();
		protected Renderer _renderer = new Renderer();

		public FODocument_Implementation(FontFactory pool, DestinationManager manager):base(pool, manager)
		{
		}

		/// <summary>
		/// A FileStream supplies its full Name as the base URI. Any other stream falls back to the
		/// "xml-file-name" run parameter, made rooted and cut down to its directory. A null stream
		/// sets nothing, not even the fallback.
		/// </summary>
		private void tryAndSetBaseURI_XML(System.IO.Stream stream)
		{
			if (stream == null)
			{
				return;
			}
			bool set_it = true;
			if (stream is System.IO.FileStream)
			{
				System.IO.FileStream fs = (System.IO.FileStream)stream;
				setBaseURI_XML(fs.Name, false);
				set_it = false;
			}
			if (set_it)
			{
				RenderingContext rc = getRC();
				if (rc != null)
				{
					// generate(string, string) stores this parameter before opening the file.
					String tempname = rc.getRunParameter("xml-file-name");
					if (tempname != null)
					{
						if (!IOHelper.isPathRooted(tempname))
						{
							tempname = IOHelper.makeRooted(tempname);
						}
						tempname = IOHelper.stripFileNameLeavingPath(tempname);
						setBaseURI_XML(tempname, false);
					}
				}
			}
		}

		/// <summary>
		/// Only a FileStream yields an XSL base URI; for any other stream the current XSL base URI
		/// is left unchanged.
		/// </summary>
		private void tryAndSetBaseURI_XSL(System.IO.Stream stream)
		{
			if (stream == null)
			{
				return;
			}
			if (stream is System.IO.FileStream)
			{
				System.IO.FileStream fs = (System.IO.FileStream)stream;
				setBaseURI_XSL(fs.Name, false);
			}
		}

		/// <summary>
		/// Used by generate(Stream, Stream, bool); it passes a null XSL stream so the input is read
		/// directly as FO.
		/// </summary>
		private void generateStreams(System.IO.Stream template, System.IO.Stream output, bool closeOutputStream)
		{
			if (StringHelper.empty(_rc.Settings.BaseURI_XML))
			{
				tryAndSetBaseURI_XML(template);
			}
			else
			{
				// Pushed onto a list because getBaseUri_XML hands the whole list to the
				// CustomUrlResolver used during XSLT loading.
				_baseURI_XML.push_back(_rc.Settings.BaseURI_XML);
			}
			generateStreams(template, null, output, closeOutputStream, null);
		}

		/// <summary>
		/// Opens the template read-only and creates or truncates the PDF file; when pdfFileName is
		/// empty no output stream is set on the rendering context.
		/// </summary>
		public void generate(string templateFileName, string pdfFileName)
		{
			RenderingContext rcx = getRC();
			if (rcx != null)
			{
				rcx.setRunParameter("xml-file-name", templateFileName);
			}
			setBaseURI_XML_IfPathIsRooted(templateFileName);

			System.IO.Stream input = new System.IO.FileStream(templateFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
			System.IO.Stream output = null;
			if (!StringHelper.empty(pdfFileName))
			{
				output = new System.IO.FileStream(pdfFileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
			}
                        // using accepts a null output. Disposing after generateStreams has already
                        // closed the stream (closeOutputStream is true) has no further effect on a
                        // FileStream.
                        using(input) {
             using(output){
			generateStreams(input, output, true);
            }}
		}

		public void generate(System.IO.Stream documentStream, System.IO.Stream PDFStream, bool closeOutputStream)
		{
			generateStreams(documentStream, PDFStream, closeOutputStream);
		}

		/// <summary>
		/// Passing a null xslStream skips the transform and treats documentStream as FO.
		/// </summary>
		public void generate(System.IO.Stream documentStream, System.IO.Stream xslStream, System.IO.Stream PDFStream, bool closeOutputStream)
		{
			generateStreams(documentStream, xslStream, PDFStream, closeOutputStream, null);
		}

		public void generate(System.IO.Stream documentStream, System.IO.Stream xslStream, System.IO.Stream PDFStream, bool closeOutputStream, System.Collections.Hashtable xsltParams)
		{
			generateStreams(documentStream, xslStream, PDFStream, closeOutputStream, xsltParams);
		}

		public override void render()
		{
			_renderer.endPDFFile();
		}

		public override void initialiseRenderer()
		{
			_renderer.initialise(getRC());
		}

		public Renderer getRenderer()
		{
			return _renderer;
		}

		/// <summary>
		/// A MemoryStream is copied whole via ToArray, regardless of its Position. Other streams
		/// are read in 64 KB chunks from their current position until Read returns 0. The caller's
		/// stream is not closed.
		/// </summary>
		public void addNamedImage(string key, System.IO.Stream stream)
		{
			if (key == null || stream == null)
			{
				ibex4.logging.Logger.getLogger().severe("cannot call addNamedImage with null key or stream");
				return;
			}

			byte[] bytes = null;
			if (stream is System.IO.MemoryStream)
			{
				System.IO.MemoryStream ms = (System.IO.MemoryStream)stream;
				bytes = ms.ToArray();
			}
			else
			{
				System.IO.MemoryStream ms = new System.IO.MemoryStream();
				int BUFFER = 65536;
				byte[] data = new byte[BUFFER]; 
				int count = 0;
				count = stream.Read(data, 0, BUFFER);
				while (count > 0)
				{
					ms.Write(data, 0, count);
					count = stream.Read(data, 0, BUFFER);
				}
				bytes = ms.ToArray();
			}
			// An empty stream stores nothing, so an earlier image under the same key survives.
			if (bytes != null && bytes.Length > 0)
			{
				_namedImages[key.ToLower()] = bytes;
			}
		}

		/// <summary>
		/// Unlike the stream overload, an empty array is stored and replaces any earlier entry.
		/// </summary>
		public void addNamedImage(string key, byte[] image)
		{
			if (key == null || image == null)
			{
				ibex4.logging.Logger.getLogger().severe("cannot call addNamedImage with null key or stream");
				return;
			}
			_namedImages[key.ToLower()] = image;
		}

		internal byte[] getNamedImage(string key)
		{
			if (key == null)
			{
				return null;
			}
			return (byte[])_namedImages[key.ToLower()];
		}

		public virtual int getPageCount()
		{
			return getPagesCreated();
		}

		public override void ForcePDFVersion(string value)
		{
			base.ForcePDFVersion(value);
		}

		/// <summary>
		/// Does nothing when there is no rendering context.
		/// </summary>
		public void setNetworkCredentials(string prefix, string username, string password, string domain)
		{
			RenderingContext rc = getRC();
			if (rc != null)
			{
				rc.addCredentials(prefix, username, password, domain);
			}
		}

		public void setWebProxy(System.Net.IWebProxy proxy)
		{
			getRC().setWebProxy(proxy);
		}
		private void generateStreams(System.IO.Stream xml_stream, System.IO.Stream xsl_stream, System.IO.Stream output_stream, bool closeOutputStream, System.Collections.Hashtable xsltParams)
		{
			RenderingContext rc = getRC();
			// The default font family is applied first, before the renderer is initialised and any
			// input is read.
			setProperty("font-family", rc.Settings.DefaultFontFamily);
			if (output_stream != null)
			{
                // Without an output stream the context keeps whatever destination it already has.
                rc.setDestinationStream(output_stream);
			}
			rc.initialiseRenderer();
			if (StringHelper.empty(rc.Settings.BaseURI_XML))
			{
				tryAndSetBaseURI_XML(xml_stream);
			}
			else
			{
				_baseURI_XML.push_back(_rc.Settings.BaseURI_XML);
			}
			// A configured XSL base URI takes precedence; otherwise one is taken from a FileStream
			// stylesheet.
			if (StringHelper.empty(rc.Settings.BaseURI_XSL))
			{
				tryAndSetBaseURI_XSL(xsl_stream);
			}
			else
			{
				setBaseURI_XSL(rc.Settings.BaseURI_XSL, false);
			}

			Object assembler = getRC().getAssembler();

			// if no XSLT required, doc stream is template with FO data in it
			IntermediateFormatCreator creator = null;

			// otherwise, doc stream is output from XSLT (FO data in text form)
			string xsl_swap_file_name = null;
			System.IO.Stream fo_stream = null;
			if (xsl_stream == null)
			{
				creator = new IntermediateFormatCreator(this, xml_stream);
			}
			else
			{
				ibex4.logging.Logger.getLogger().info("doing XSLT transform");
				// XSLT transform
				try
				{
					System.Xml.Xsl.XslCompiledTransform xslt = new System.Xml.Xsl.XslCompiledTransform();
					System.Xml.Xsl.XsltArgumentList lst = new System.Xml.Xsl.XsltArgumentList();
					// String values become XSLT parameters in the empty namespace; any other value
					// is registered as an extension object whose namespace URI is the key. A
					// non-string key throws on the cast and lands in the catch below.
					if (xsltParams != null && xsltParams.Count > 0)
					{
						foreach(DictionaryEntry de in xsltParams)
						{
							ibex4.logging.Logger.getLogger().info("[" + de.Key + "]=[" + de.Value + "]");
							if (de.Value is string)
							{
								lst.AddParam((string)de.Key, "", (string)de.Value);
							}
							else
							{
								lst.AddExtensionObject((string)de.Key, de.Value);
							}
						}
					}
					System.Xml.XmlResolver resolver;
					string url = getBaseUri_XSL();
					GenericList list = getBaseUri_XML();
					// The resolver gets the XML base URI list and the XSL base URI, so relative
					// imports, includes and document() calls made while loading can be resolved.
					resolver = new CustomUrlResolver(list, url);
                    // The two true arguments enable the document() function and embedded script
                    // blocks.
                    System.Xml.Xsl.XsltSettings settings = new System.Xml.Xsl.XsltSettings(true, true);
                    System.Xml.XmlReaderSettings rd =
 		                    new System.Xml.XmlReaderSettings();
                    // In .NET a limit of 0 means no cap on characters produced by entity
                    // expansion. DTDs are parsed, but with no resolver the reader fetches no
                    // external resources.
                    rd.MaxCharactersFromEntities = 0;
                    rd.DtdProcessing = System.Xml.DtdProcessing.Parse;
                    rd.XmlResolver = null;
                    // The XSL base URI is passed as the reader's base URI so relative references
                    // in the stylesheet resolve against it.
                    System.Xml.XmlReader read = System.Xml.XmlReader.Create(xsl_stream, rd, url);

            xslt.Load(read, settings, resolver);

					{
						// Falls back to a DefaultTemporaryFileManager when the configured manager
						// returns no file name.
						ITemporaryFileManager manager = rc.getTemporaryFileManager();
						xsl_swap_file_name = manager.getFileName();
						if (xsl_swap_file_name == null)
						{
							xsl_swap_file_name = new DefaultTemporaryFileManager().getFileName();
						}
						fo_stream = new System.IO.FileStream(xsl_swap_file_name,	System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
						{
							System.Xml.XmlDocument d = new System.Xml.XmlDocument();
							rd.XmlResolver = null;
							
      // Reuses the stylesheet reader settings, but this reader is given no base URI.
      System.Xml.XmlReader rea = System.Xml.XmlReader.Create(xml_stream, rd);

						d.Load(rea);
							xslt.Transform(new System.Xml.XmlNodeReader(d), lst, fo_stream);
							// The transform result is closed and reopened read-only, so the
							// creator reads the file from its beginning.
							fo_stream.Close();
							fo_stream = new System.IO.FileStream(xsl_swap_file_name, System.IO.FileMode.Open, System.IO.FileAccess.Read);
							creator = new IntermediateFormatCreator(this, fo_stream);
							ibex4.logging.Logger.getLogger().info("XSLT transform completed");
						}
					}
				}
				catch (System.Exception e)
				{
					// When exceptions are not rethrown, the failure is logged, the output stream
					// is closed if requested and no PDF is produced.
					if (!rc.Settings.ThrowExceptionOnXSTLException)
					{
						ibex4.logging.Logger.getLogger().severe("XSLT Transformation failed(1).", e);
						if (closeOutputStream && output_stream != null)
						{
							try
							{
								output_stream.Close();
							}
							catch (System.Exception)
							{
							}
						}
						return;
					}
					throw e;
				}
			}
			// Both branches leave creator non-null whenever this line is reached.
			commonCreationAndClose(rc, creator, closeOutputStream, output_stream, xsl_swap_file_name, fo_stream);
		}

		/// <summary>
		/// The order matters: the FO input is parsed into intermediate form before the PDF is
		/// created, and the context is terminated before any stream is closed. The temporary FO
		/// file goes last, then the PDFCreator's own temporary file. Exceptions from the closing
		/// and deleting steps are swallowed, so cleanup never hides a completed document.
		/// </summary>
		private void commonCreationAndClose(RenderingContext rc, IntermediateFormatCreator intermediate_format_creator, bool close_output_stream,
														System.IO.Stream output_stream, string xsl_swap_file_name, System.IO.Stream fo_stream)
		{
			PDFCreator creator = new PDFCreator();
			intermediate_format_creator.readXMLIntoIntermediateForm(rc);
			// Subsetting is turned off whenever TrueType fonts are not embedded.
			if (!rc.Settings.EmbedTrueTypeFonts)
			{
				rc.Settings.SubsetFonts = false;
			}
			creator.createDocument(rc);
			rc.terminate();

			// close streams
			if (output_stream != null)
			{
				if (close_output_stream)
				{
					try
					{
						output_stream.Close();
					}
					catch (System.Exception)
					{
					}
				}
			}

			if (xsl_swap_file_name != null)
			{
				// fo_stream is closed first to release its handle on the temporary file before the
				// file is deleted.
				if (fo_stream != null)
				{
					fo_stream.Close();
					fo_stream = null;
				}
				try
				{
					// KeepFOFile leaves the transform output on disk and logs its path instead.
					if (rc.Settings.KeepFOFile)
					{
						ibex4.logging.Logger.getLogger().info("did not delete transformation result ");
						ibex4.logging.Logger.getLogger().info(xsl_swap_file_name);
					}
					else
					{
						IOHelper.deleteFile(xsl_swap_file_name);
					}
				}
				catch (System.Exception)
				{
				}
			}
			creator.deleteTempFile(rc);
		}
		/// <summary>
		/// This and the following setters are silently ignored when no rendering context exists.
		/// </summary>
		public void setTemporaryFileManager(ITemporaryFileManager manager)
		{
			if (_rc != null)
			{
				_rc.setTemporaryFileManager(manager);
			}	
		}

		public void setFontCallback(IFontCallback manager)
		{
			if (_rc != null)
			{
				_rc.setFontCallback(manager);
			}	
		}

		public void setProgressCallback(IProgressCallback callback)
		{
			if (_rc != null)
			{
				_rc.setProgressCallback(callback);
			}	
		}
		public void setPageNumberFormatCallback(IPageNumberFormatCallback callback)
		{
			if (_rc != null)
			{
				_rc.setPageNumberFormatCallback(callback);
			}	
		}
		public void setNonRegistryFontIdentifier(string font_family, bool bold, bool italic, bool truetype, string identifier)
		{
			if (_rc != null)
			{
				_rc.setNonRegistryFontIdentifier(font_family, bold, italic, truetype, identifier);
			}	
		}
	}
}
