/*
 * Writes the outer structure of a PDF file around its body objects. initialise stores the
 * rendering context and writes the header, and writeUnwrittenObjects drains the catalog's
 * unwritten list, recording each object's byte offset and moving it to the written list.
 * endPDFFile queues the output intents, math objects, optional AcroForm, catalog objects, info
 * dictionary and optional encryption dictionary, flushes them, then writes the cross-reference
 * table from the recorded offsets and the trailer. The fields infoBlock, encryptBlock_, _idBlock
 * and _section carry results from those earlier steps to trailer, so trailer depends on the rest
 * of endPDFFile having run first.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using torbera.destinations.pdf;
using torbera.destinations.pdf.primitives;
using torbera.interfaces;
using torbera.logging;
using xslfo.collections;
using xslfo.destinations.pdf;
using xslfo.logical;
using xslfo.utils;
using xslfo.utils.helpers;


namespace xslfo.renderer
{

	using Catalog = torbera.destinations.pdf.Catalog;
	using Properties = torbera.destinations.pdf.Properties;
	using RenderedObject = torbera.destinations.pdf.RenderedObject;
	using TORBERAException = torbera.exceptions.TORBERAException;
	using UsedFontCollection = torbera.logical.UsedFontCollection;


	/// <summary>
	///  Renders to PDF
	/// </summary>
	class Renderer
	{
		public Renderer()
		{
		}
		/// <summary>
		/// Built by crossReferenceTable; trailer reads its entry count for /Size and its start
		/// address for startxref.
		/// </summary>
		private CrossReferenceSection _section;
		/// <summary>
		/// Set by makeInfoObject and dereferenced by trailer, so makeInfoObject must run before
		/// trailer.
		/// </summary>
		private PDFDictionary infoBlock;
		/// <summary>
		/// Stays null unless makeEncryptBlock runs with onlyMakeId false; trailer writes /Encrypt
		/// only when it is set.
		/// </summary>
		private PDFDictionary encryptBlock_;
		/// <summary>
		/// Two-entry file identifier array; trailer writes /ID only when makeEncryptBlock has
		/// created it.
		/// </summary>
		private PrimitiveArrayExpandable _idBlock;

		/// <summary>
		/// Set by initialise; every write goes through it, and its running offset is what the
		/// cross-reference table records.
		/// </summary>
		protected RenderingContext _rc;

		protected void output(string s)
		{
			output(ByteHelper.getBytes(s));
		}
		private void output(byte[] bytes)
		{
			_rc.write(bytes);
		}

		private void output(IWriteable wr)
		{
			wr.writeAsPDF(_rc);
		}

		/// <summary>
		/// Falls back to version 1.3 when there is no context or no document; a document reporting
		/// "1.4" gives the first line "%PDF-1.4".
		/// </summary>
		protected virtual void outputDocumentHeader()
		{
			string pdfversion = "1.3";
			if (_rc != null)
			{
				PDFDocumentBase document = _rc.getDocument();
				if (document != null)
				{
					pdfversion = document.getPDFVersion();
				}
			}
			this.output("%PDF-" + pdfversion + "\n");
			this.output("%\\342\\343\n");
		}

		/// <summary>
		/// Builds the document information dictionary, numbers it, fills Producer and both dates,
		/// adds only the metadata strings that are non-empty, adds PDF/X entries and custom
		/// attributes, then queues it on the catalog's unwritten list.
		/// </summary>
		private void makeInfoObject(RenderingContext rc)
		{
			PDFDocumentBase metadata = rc.getDocument();

			infoBlock = new PDFDictionary();
			// The object number is taken now so the trailer's /Info reference and the
			// cross-reference entry use the same number.
			infoBlock.setNumber(rc.getNext());

			infoBlock.addEntry(Names.PRODUCER, PrimitiveFactory.makeString(XVersion.GetInfoVersion(), metadata, infoBlock));

			// render date and time
			infoBlock.addEntry(Names.CREATIONDATE, PrimitiveFactory.makeDate(metadata, infoBlock));

			// The modification date comes from a separate makeDate call, just like the creation
			// date.
			infoBlock.addEntry(Names.MODIFICATION_DATE, PrimitiveFactory.makeDate(metadata, infoBlock));
			string strvalue;

			// Title / subject attributes

			if (metadata != null)
			{
				// Subject, Author, Title, Creator and Keywords are each omitted when the document
				// value is null or empty, rather than written as empty strings.
				strvalue = metadata.get(eDocCharacteristic.DOC_SUBJECT).getString(metadata);

				if (StringHelper.nullOrEmpty(strvalue) == false)
				{
					infoBlock.addEntry(Names.SUBJECT, PrimitiveFactory.makeStringUnicode(strvalue, metadata, infoBlock));
				}

				strvalue = metadata.get(eDocCharacteristic.DOC_AUTHOR).getString(metadata);

				if (StringHelper.nullOrEmpty(strvalue) == false)
				{
					infoBlock.addEntry(Names.AUTHOR, PrimitiveFactory.makeStringUnicode(strvalue, metadata, infoBlock));
				}

				strvalue = metadata.get(eDocCharacteristic.DOC_TITLE).getString(metadata);

				// In PDF/X mode a missing title is replaced by a placeholder, so Title is present
				// whenever metadata exists.
				if ((strvalue != null) && (strvalue.Length > 0))
				{
					infoBlock.addEntry(Names.TITLE, PrimitiveFactory.makeStringUnicode(strvalue, metadata, infoBlock));
				}
				else
				{
					if (rc.creatingPDFXFile())
					{
						infoBlock.addEntry(Names.TITLE, PrimitiveFactory.makeStringUnicode("required-pdfx-title", metadata, infoBlock));
					}
				}

				strvalue = metadata.get(eDocCharacteristic.DOC_CREATOR).getString(metadata);
				if (StringHelper.nullOrEmpty(strvalue) == false)
				{
					infoBlock.addEntry(Names.CREATOR, PrimitiveFactory.makeStringUnicode(strvalue, metadata, infoBlock));
				}
				strvalue = metadata.get(eDocCharacteristic.DOC_KEYWORDS).getString(metadata);
				if (StringHelper.nullOrEmpty(strvalue) == false)
				{
					infoBlock.addEntry(Names.KEYWORDS, PrimitiveFactory.makeStringUnicode(strvalue, metadata, infoBlock));
				}
				// Trapped is added only inside the metadata branch, while GTS_PDFXVersion below is
				// added in PDF/X mode even without metadata.
				if (rc.creatingPDFXFile())
				{
					// NOTE, PDFX requires that the trapped field be present
					infoBlock.addEntry(Names.TRAPPED, Names.FALSE);
				}
			}

			if (rc.creatingPDFXFile())
			{
				// PDFX requires that the GTS_PDFXVersion field be present in infoblock
				infoBlock.addEntry(Names.GTS_PDFXVersion, new PrimitiveString(infoBlock, "PDF/X-3:2002"));
			}

			// ** CUSTOM ATTRIBUTES BEGIN
			GenericMap cust = metadata.customAttributes();
			// Each custom key becomes a PDF Name; a key that fails Name creation or addEntry is
			// logged at info level and skipped, and the remaining keys are still added.
			if (cust != null)
			{
				string name, value;
				Name outputname;
				foreach (DictionaryEntry e in cust)
				{
					name = (string)e.Key;
					value = (string)e.Value;
					try
					{
						outputname = new Name(name);

						infoBlock.addEntry(outputname, PrimitiveFactory.makeStringUnicode(value, metadata, infoBlock));
					}
					catch (Exception ex)
					{
						Logger.getLogger().info("error adding customer property [" + name + "] " + ex.Message);
					}
				}
			}
			// **CUSTOM ATTRIBUTES END

			Catalog catalog = rc.getCatalog();

			// With no catalog the info dictionary is built but never queued, so it is neither
			// written nor given an offset.
			if (catalog != null)
			{
				catalog.getUnwrittenObjects().Add(new RenderedObject(rc, infoBlock));
			}
		}

		/// <summary>
		/// Does nothing unless a PDF/X file is being made. Otherwise it builds a one-element
		/// OutputIntents array whose dictionary carries the PDFXInfo strings and an indirect
		/// reference to a stream holding the color profile bytes; that stream is queued for
		/// writing.
		/// </summary>
		private void addPDFXOutputIntents(RenderingContext rc)
		{
			if (rc.creatingPDFXFile() == false)
			{
				return;
			}

			Catalog catalog = rc.getCatalog();

			if (catalog != null)
			{
				PDFXInfo pdfxInfo = rc.getPDFXInfo();

				PrimitiveArrayExpandable mv = new PrimitiveArrayExpandable();

				PrimitiveDictionary outputIntentDict = new PrimitiveDictionary();

				outputIntentDict.addEntry(Names.TYPE, Names.OUTPUT_INTENT);

				outputIntentDict.addEntry(Names.S, Names.GTS_PDFX);

				outputIntentDict.addEntry(Names.INFO, new PrimitiveString(catalog, pdfxInfo.info));

				outputIntentDict.addEntry(Names.OUTPUT_CONDITION_IDENTIFIER, new PrimitiveString(catalog, pdfxInfo.outputConditionIdentifier));

				outputIntentDict.addEntry(Names.OUTPUT_CONDITION, new PrimitiveString(catalog, pdfxInfo.outputCondition));

				outputIntentDict.addEntry(Names.REGISTRY_NAME, new PrimitiveString(catalog, pdfxInfo.registryName));

				// The profile stream takes the next object number so that it can be referenced
				// indirectly from the output intent.
				PDFDictionaryWithStream destOutputProfile = new PDFDictionaryWithStream(rc.getNext());

				// 3 for Srgb/RGB
				// 4 for CMYK
				// 1 for Greyscale
				destOutputProfile.addEntry(Names.N, new PrimitiveInteger(4));


				string colorProfileFileName = pdfxInfo.colorProfileFileName;

				// The file is copied in 1024-byte chunks into memory. On any failure the error is
				// logged as severe and execution continues; the stream is still queued and
				// referenced, without the profile bytes.
				try
				{
					FileStream fIn;
					byte[] buffer = new byte[1024];
					MemoryStream bMem = new MemoryStream();

					fIn = new FileStream(colorProfileFileName, FileMode.Open, FileAccess.Read);
					int bytesRead = 0;
					while ((bytesRead = fIn.Read(buffer, 0, buffer.Length)) > 0)
					{
						bMem.Write(buffer, 0, bytesRead);
					}
					fIn.Close();
					byte[] ibuffer = bMem.ToArray();
					if (ibuffer != null)
					{
						Logger.getLogger().info("uncompressed size of color profile file is " + ibuffer.Length);
					}
					destOutputProfile.append(ibuffer);
				}
				catch (Exception e)
				{
					Logger.getLogger().severe("failed to read color profile from file " + colorProfileFileName + " PDF will be corrupted [" + e.Message + "]");
				}

				catalog.getUnwrittenObjects().Add(new RenderedObject(rc, destOutputProfile));

				outputIntentDict.addEntry(Names.DESTOUTPUTPROFILE, new IndirectReference(destOutputProfile));

				mv.add(outputIntentDict);

				catalog.addEntry(Names.OUTPUT_INTENTS, mv);
			}
		}

		/// <summary>
		/// Makes sure the context has an encryptor, creating one from the document if needed. When
		/// onlyMakeId is false it builds a standard-handler dictionary (V 1, R 2) from the
		/// encryptor's O, U and P values, numbers it and queues it; in both cases it builds the ID
		/// array.
		/// </summary>
		private void makeEncryptBlock(RenderingContext rc, bool onlyMakeId)
		{
			Encryptor enc = rc.getEncryptor();

			if (enc == null)
			{
				enc = rc.setEncryptor(new Encryptor(rc.getDocument()));
			}

			if (onlyMakeId == false)
			{
				encryptBlock_ = new PDFDictionary();

				encryptBlock_.addEntry(Names.FILTER, new Name("Standard"));
				encryptBlock_.addEntry(Names.V, new PrimitiveInteger(1));
				encryptBlock_.addEntry(Names.O, new PrimitiveUnicodeString(enc.getOValue()));
				encryptBlock_.addEntry(Names.U, new PrimitiveUnicodeString(enc.getUValue()));
				// The unchecked cast keeps the low 32 bits, so a permission value of 0xFFFFFFFC
				// becomes -4.
				int p = unchecked((int)enc.getPEntry());
				encryptBlock_.addEntry(Names.P, new PrimitiveInteger(p));
				encryptBlock_.addEntry(Names.R, new PrimitiveInteger(2));
				encryptBlock_.setNumber(rc.getNext());
				rc.getCatalog().getUnwrittenObjects().Add(new RenderedObject(rc, encryptBlock_));
			}

			_idBlock = new PrimitiveArrayExpandable();
			byte[] arbitrary_bytes = rc.getEncryptor().getDocumentId();
			// The same document id bytes fill both entries of the ID array.
			_idBlock.add(new PrimitiveUnicodeString(arbitrary_bytes));
			_idBlock.add(new PrimitiveUnicodeString(arbitrary_bytes));

		}

		/// <summary>
		/// Must run before any other output call, since _rc is null until now; the header becomes
		/// the first bytes written by this renderer.
		/// </summary>
		public void initialise(RenderingContext rc)
		{
			_rc = rc;
			this.outputDocumentHeader();
		}

		// write out render objects that have been added to the catalog
		public void writeUnwrittenObjects()
		{
			// Writes the catalog's pending objects at the current offset and moves them onto its
			// written list.
			Catalog cat = this._rc.getCatalog();
			writeRenderedObjectsCollection(cat.getUnwrittenObjects(), cat.getWrittenObjects());
		}
		/// <summary>
		/// The order matters: every step before writeUnwrittenObjects only queues objects, the
		/// flush then assigns their offsets, and the cross-reference table and trailer need those
		/// offsets and the fields set along the way.
		/// </summary>
		public virtual void endPDFFile()
		{
			Catalog catalog = this._rc.getCatalog();

			// add additional entries at the end

			addPDFXOutputIntents(this._rc);

			addMathObjects(_rc);

			if(UserAgentDefaults.SecurityEnableDigitalSigning)
			{
				makeAcroformObject(this._rc);
			}
			catalog.makePDFObjects(_rc);

			makeInfoObject(_rc);

			bool documentRequiresSecurity = _rc.getDocument().getEncrypted();

			if (documentRequiresSecurity || _rc.creatingPDFXFile() || UserAgentDefaults.SecurityEnableDigitalSigning)
			{
				// Security block
				bool onlyMakeId = !documentRequiresSecurity;
				// For an unencrypted PDF/X or signed file, documentRequiresSecurity is false, so
				// onlyMakeId is true and only the ID array is made, with no /Encrypt entry.
				makeEncryptBlock(_rc, onlyMakeId);
			}

			// write out any objects remaining in the catalog

			writeUnwrittenObjects();

			// Runs after the final flush so that every object's offset is known; trailer then
			// reads _section.
			crossReferenceTable(catalog);
			trailer(catalog);
		}

		/// <summary>
		/// Each object's offset is set to the current output position before it is written, so it
		/// marks the object's start. Objects with null or empty content receive an offset but write
		/// nothing. Afterwards every object moves to the written list and the unwritten list is
		/// emptied.
		/// </summary>
		public void writeRenderedObjectsCollection(GenericList unwrittenObjects, GenericList writtenObjects)
		{
			foreach (RenderedObject obj in unwrittenObjects)
			{
				obj.setOffset(this._rc.getOffset());

				byte[] b = obj.getContent();

				if (b != null && b.Length != 0)
				{
					output(obj.getContent());

					// possibly free memory
					obj.free();
				}
			}

			// Objects are moved even when nothing was written for them, so they still take part in
			// the cross-reference table.
			writtenObjects.AddRange(unwrittenObjects);

			unwrittenObjects.Clear();
		}

		/// <summary>
		/// Sizes the section by the number of written objects and stores each offset at the index
		/// given by its object number. For example, 10 written objects give slots 0 to 9, and an
		/// object numbered 10 is only logged.
		/// </summary>
		private void crossReferenceTable(Catalog catalog)
		{
			GenericList writtenObjects = catalog.getWrittenObjects();

			_section = new CrossReferenceSection(writtenObjects.Count);

			long[] offsets = _section.getOffsets();

			foreach (RenderedObject ro in catalog.getWrittenObjects())
			{
				//
				// many object types in Catalog's written objects are just placeholders, used
				// to store data in from the point in time the catalog was written
				//
				// in practice, there is only 1 instance of each of these kind of fairly course
				// object types, the wrappers (RenderedObject) containing rendering information
				// are created separately for writing

				int objectId = ro.getObjectNumber();
				if (objectId >= offsets.Length)
				{
					Logger.getLogger().severe("internal error: object " + objectId + " was created but not added to catalog");
				}
				else
				{
					offsets[ro.getObjectNumber()] = ro.getOffset();
				}
			}

			// The start address is the offset before the table is written, which is the value
			// trailer puts after startxref.
			_section.setStartAddress(this._rc.getOffset());

			this.output(_section);
		}

		/// <summary>
		/// Writes the trailer dictionary with /Size, /Info, optional /Encrypt and /ID, and /Root,
		/// then startxref with the section's start address and %%EOF. Any exception is rethrown
		/// wrapped in TORBERAException.
		/// </summary>
		private void trailer(Catalog catalog)
		{
			try
			{
				this._rc.write("trailer\n<<\n");
				Names.SIZE.writeAsPDF(this._rc);
				this._rc.write(Bytes.SPACE);

					// The section's entry count becomes the /Size value.
					PDFReal.getBytes(this._rc, (long)_section.getCountOfEntries());
				this._rc.write(Bytes.CR);
				Names.INFO.writeAsPDF(this._rc);
				this._rc.write(Bytes.SPACE);

				// Writes the reference to the info dictionary numbered in makeInfoObject.
				infoBlock.getReference(_rc);

				this._rc.write(Bytes.CR);

				if (encryptBlock_ != null)
				{
					Names.ENCRYPT.writeAsPDF(this._rc);
					this._rc.space();
					encryptBlock_.getReference(_rc);
					this._rc.write(Bytes.CR);
				}

				if (_idBlock != null)
				{
					Names.ID.writeAsPDF(this._rc);
					this._rc.write(Bytes.SPACE);
					_idBlock.writeAsPDF(_rc);
					this._rc.write(Bytes.CR);
				}

				

				Names.ROOT.writeAsPDF(this._rc);
				this._rc.write(Bytes.SPACE);
				catalog.getReference(_rc);
				this._rc.write("\n>>\nstartxref\n");

					PDFReal.getBytes(this._rc, _section.getStartAddress());
				this._rc.write("\n%%EOF\n");
			}
			catch (Exception e)
			{
				throw new TORBERAException(e);
			}
		}

		/// <summary>
		/// Builds an AcroForm dictionary whose Fields array references the context's signature
		/// field. It also holds a resource font dictionary and a default appearance string such as
		/// "/F1 0 Tf 0 g" for a fallback font with unique name F1. The AcroForm is referenced from
		/// the catalog, and both it and the signature field are queued for writing.
		/// </summary>
		public void makeAcroformObject(RenderingContext rc)
		{
			PDFDictionary acroform = new PDFDictionary();

			acroform.setNumber(rc.getNext());

			IList cat = rc.getCatalog().getUnwrittenObjects();

			// put the object into the unwritten objects to be written when file ends on PDF writing

			//AcroForm fieldset has a reference to the signature object
			// /Fields [6 0 R]
			PrimitiveArrayExpandable pae = new PrimitiveArrayExpandable();

			PDFSignatureField signatonField = rc.getDigitalSignatureField();

			pae.add(new IndirectReference(signatonField));

			acroform.addEntry(Names.FIELDS, pae);

			PrimitiveDictionary pInner = new PrimitiveDictionary();

			// use arial, Helvetica, Tahoma, Sans ... we'll use Helvetica as it is one of the base 14

			// PDFXv4 DA attribute was previously unset, according to adobe, the default should resolve
			// to a NULL string - according to the PDFXv4 spec, DA should be set - choose a different font
			 
			ILogicalFontRO helvetica = rc.getFallbackFont();

			StringBuilder sb = new StringBuilder("/");
			sb.Append(helvetica.getUniqueName());
			sb.Append(" 0 Tf 0 g");

			PrimitiveString pStr = new PrimitiveString(acroform, sb.ToString());

			UsedFontCollection usedFonts = (UsedFontCollection)rc.getDocument().getFontsUsedInFields();

			// The fallback font joins the document's field-font collection, and pending fonts are
			// queued as objects before the font dictionary is built from that collection.
			usedFonts.addFont(helvetica);

			usedFonts.writeUnwrittenFontsToObjectList(rc);

			pInner.addEntry(Names.FONT, usedFonts.makeDictionary(rc));

			acroform.addEntry(Names.DR, pInner);

			PrimitiveString pInnerStr = new PrimitiveString(acroform, "/" + helvetica.getUniqueName() + " 0 Tf 0 g ");

			// add to the catalogue
			acroform.addEntry(Names.DA, pStr);

			rc.getCatalog().addEntry(Names.ACROFORM, new IndirectReference(acroform));
			cat.Add(new RenderedObject(rc, acroform));

			cat.Add(new RenderedObject(rc, signatonField));

		}

		/// <summary>
		/// Queues each catalog math object for writing as a RenderedObject; a null or empty list
		/// adds nothing.
		/// </summary>
		private void addMathObjects(RenderingContext rc)
		{
			GenericList mathObjects = (GenericList)rc.getCatalog().getMathObjects();

			if(mathObjects!=null && mathObjects.size()>0)
			{
				IList unwrittenObjects = rc.getCatalog().getUnwrittenObjects();

				foreach (PDFObject obj in mathObjects)
				{
					unwrittenObjects.Add(new RenderedObject(rc, obj));
				}
			}
		}

		/// <summary>
		/// Returns null until initialise has been called.
		/// </summary>
		public RenderingContext getRC()
		{
			return _rc;
		}
	}

}
