/*
 * Writes the outer frame of a PDF file to the rendering context's output. initialise stores the
 * context and writes the header. endPDFFile then adds the late objects: output intents, math
 * objects, the optional AcroForm, the catalog's own objects, the info dictionary and the
 * encryption or ID data. It flushes every queued object, then writes the cross-reference section
 * and the trailer. Each late object is wrapped in a RenderedObject, which serialises it to bytes
 * at once, so all entries must be added before wrapping. The fields infoBlock, _encrypt_block,
 * _idBlock and _section are filled during endPDFFile and read back by the trailer.
 */
using System;

using ibex4.collections;
using ibex4.constants;
using ibex4.config;
using ibex4.exceptions;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.versioning;
using ibex4.utils;
using ibex4.utils.helpers;
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.primitives;
using ibex4.formattingobjects;
using ibex4.logical;

using System.Collections;
using System.Collections.Generic;

namespace ibex4.renderer {

    /// <summary>
    /// The Renderer class provides several utility functions to write PDF primitives
    /// and structures to our output stream.
    /// </summary>
    internal class Renderer {

        /// <summary>
        /// The cross-reference section for this rendering.
        /// </summary>
        private CrossReferenceSection _section;

        /// <summary>
        /// The block of information for the PDF file.
        /// </summary>
        private PDFDictionary infoBlock;

        /// <summary>
        /// The encryption block.
        /// </summary>
        private PDFDictionary _encrypt_block;

        /// <summary>
        /// The id block.
        /// </summary>
        private PrimitiveArrayExpandable _idBlock;

        /// <summary>
        /// The rendering context.
        /// </summary>
        protected RenderingContext _rc;

        /// <summary>
        /// Outputs a string to the PDF file
        /// </summary>
        /// <param name="s">The string to write to the file.</param>
        protected void output(string s) {
            // Converts the string with ByteHelper and sends it through the byte overload, so all
            // text output ends up in _rc.write.
            output(ByteHelper.getBytes(s));
        }

        /// <summary>
        /// Outputs an array of bytes to the PDF file
        /// </summary>
        /// <param name="bytes">The bytes to write to the file.</param>
        private void output(byte[] bytes) {
            // _rc is null until initialise has run, so every output overload needs initialise to
            // be called first.
            _rc.write(bytes);
        }

        /// <summary>
        /// Outputs an object which implements the Writeable interface
        /// to the PDF file
        /// </summary>
        /// <param name="wr">The object that (knows how to) write itself as PDF to the file.</param>
        private void output(IWriteableAsPDF wr) {
            // The object serialises itself straight into the current rendering context stream.
            wr.writeAsPDF(_rc);
        }
        
        /// <summary>
        /// Writes the first two lines of every PDF file.
        /// </summary>
        /// <exception cref="IbexException">IOException</exception>
        protected virtual void outputDocumentHeader() {
            // Used when there is no context or no document; otherwise the document's own PDF
            // version replaces it.
            string pdfVersion = "1.3";
            if (_rc != null) {
                DocumentBase doc = _rc.getDocument();
                if (doc != null) {
                    pdfVersion = doc.getPDFVersion();
                }
            }
            output("%PDF-" + pdfVersion + "\n");

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Builds a second comment line from these characters plus CR LF; it is encoded as
            // UTF-8 below, so each character becomes more than one byte.
            sb.Append("%").Append('È').Append('Á').Append('Ä').Append('×').
                Append('\r').Append('\n');
             byte[] binarySign = System.Text.Encoding.UTF8.GetBytes(sb.ToString());
             

            output(binarySign);
        }

        /// <summary>
        /// Create the object with all the PDF metadata.
        /// </summary>
        /// <param name="rc">The rendering context.</param>
        /// <since>2015-06-16</since>
        private void makeInfoObject(RenderingContext rc) {
            // doc is used here before the null check below, and is also used again after that
            // block for the custom attributes.
            DocumentBase doc = rc.getDocument();
            infoBlock = new ibex4.destinations.pdf.PDFDictionary();
            // The object number is reserved now so later entries and the trailer's /Info reference
            // all point at the same number.
            infoBlock.setNumber(rc.getNext());

            infoBlock.addEntry(Names.PRODUCER,
                    PrimitiveFactory.makeString(XVersion.getInfoVersion(), doc, infoBlock));

            // Creation and modification dates both come from the same context timestamp, so they
            // are always equal.
            infoBlock.addEntry(Names.CREATIONDATE,
                    PrimitiveFactory.makeDate(doc, infoBlock, rc.getCreationDateTime()));
            infoBlock.addEntry(Names.MODIFICATION_DATE,
                    PrimitiveFactory.makeDate(doc, infoBlock, rc.getCreationDateTime()));

            // now copy the entries in the document ROOT FO into the 
            // "info" object in the PDF file
            if (doc != null) {
                // Each of subject, author, title and keywords is skipped when the context reports
                // that it was already loaded from metadata, so values are not written twice.
                if (rc.getSubjectLoadedFromMetadata() == false) {
                    string subject = doc.@get(Ids.SUBJECT).getSpecifiedWithUnits();
                    if (!StringHelper.empty(subject)) {
                        infoBlock.addEntry(Names.SUBJECT, PrimitiveFactory.makeStringUnicode(subject, doc, infoBlock));
                    }
                }

                if (rc.getAuthorLoadedFromMetadata() == false) {
                    string author = doc.@get(Ids.AUTHOR).getSpecifiedWithUnits();
                    if (!StringHelper.empty(author)) {
                        infoBlock.addEntry(Names.AUTHOR, PrimitiveFactory.makeStringUnicode(author, doc, infoBlock));
                    }
                }

                // When the title is empty, a placeholder title is written for PDF/X (checked
                // first) or PDF/A output; plain PDF output gets no title entry.
                if (rc.getTitleLoadedFromMetadata() == false) {
                    string title = doc.@get(Ids.TITLE).getSpecifiedWithUnits();
                    if (!StringHelper.empty(title)) {
                        infoBlock.addEntry(Names.TITLE, PrimitiveFactory.makeStringUnicode(title, doc, infoBlock));
                    } else {
                        // ensure PDFX requirements not busted
                        if (rc.getCreatingPDFXFile()) {
                            infoBlock.addEntry(Names.TITLE, PrimitiveFactory.makeStringUnicode("required-pdfx-title", doc, infoBlock));
                        } else if (rc.getCreatingPDFAFile()) {
                            infoBlock.addEntry(Names.TITLE, PrimitiveFactory.makeStringUnicode("required-pdfa-title", doc, infoBlock));
                        }
                    }
                }

                // Creator has no metadata flag, so a non-empty creator property is always copied.
                string creator = doc.@get(Ids.CREATOR).getSpecifiedWithUnits();
                if (!StringHelper.empty(creator)) {
                    infoBlock.addEntry(Names.CREATOR, PrimitiveFactory.makeStringUnicode(creator, doc, infoBlock));
                }

                if (rc.getKeywordsLoadedFromMetadata() == false) {
                    string keywords = doc.@get(Ids.KEYWORDS).getSpecifiedWithUnits();
                    if (!StringHelper.empty(keywords)) {
                        infoBlock.addEntry(Names.KEYWORDS, PrimitiveFactory.makeStringUnicode(keywords, doc, infoBlock));
                    }
                }

                if (rc.getCreatingPDFXFile()) {
                    infoBlock.addEntry(Names.TRAPPED, Names.FALSE);
                }
            }


            if (rc.getCreatingPDFXFile()) {
                infoBlock.addEntry(Names.GTS_PDFXVersion,
                        new PrimitiveString(infoBlock, rc.Settings.PDFX_VERSION));
            }

            GenericMap custom_attribs = doc.customAttributes();
            if (custom_attribs != null) {
                // Each custom attribute key becomes a PDF name; if building the name or the string
                // fails, the error is logged and the loop goes on with the next entry.
                foreach (DictionaryEntry entry in custom_attribs) {
                    string key = (string) entry.Key;
                    string value = (string) entry.Value;
                    try {
                        Name name = new Name(key);
                        infoBlock.addEntry(name, PrimitiveFactory.makeStringUnicode(value, doc, infoBlock));
                    } catch (Exception e) {
                        Logger.getLogger().info("error adding customer property [" + key + "] " + e.Message);
                    }
                }
            }

            Catalog catalog = rc.getCatalog();
            if (catalog != null) {
                // Wrapping serialises the dictionary now, so this must stay the last step after
                // all entries are added; without a catalog the info object is never queued.
                catalog.getUnwrittenObjects().push_back(new RenderedObject(rc,infoBlock));
            }            
        }

        /// <summary>
        /// Write the output intents in the catalog.
        /// </summary>
        /// <param name="rc">The rendering context.</param>
        /// <since>2015-06-16</since>
        private void addPDFXOutputIntents(RenderingContext rc) {
            // Only PDF/X output gets an output intent; otherwise the catalog is left unchanged.
            if (!rc.getCreatingPDFXFile()) {
                return;
            }

            Catalog catalog = rc.getCatalog();
            if (catalog != null) {
                PDFXInfo info = rc.getPDFXInfo();
                PrimitiveArrayExpandable intentsEntry = new PrimitiveArrayExpandable();
                PrimitiveDictionary dict = new PrimitiveDictionary();
                dict.addEntry(Names.TYPE, Names.OUTPUT_INTENT);
                dict.addEntry(Names.S, Names.GTS_PDFX);
                dict.addEntry(Names.INFO, new PrimitiveString(catalog, info.info));
                dict.addEntry(Names.OUTPUT_CONDITION_IDENTIFIER, new PrimitiveString(catalog, info.outputConditionIdentifier));
                dict.addEntry(Names.OUTPUT_CONDITION, new PrimitiveString(catalog, info.outputCondition));
                dict.addEntry(Names.REGISTRY_NAME, new PrimitiveString(catalog, info.registryName));

                // A new stream object takes the next object number and is marked with /N 4.
                PDFDictionaryWithStream pdfo = new PDFDictionaryWithStream(rc.getNext());
                pdfo.addEntry(Names.N, new PrimitiveInteger(4));

                // An empty or missing file name leaves the stream with no profile bytes, but it is
                // still queued and referenced below.
                string profileFile = info.colorProfileFileName;
                if (!StringHelper.empty(profileFile)) {
                    try {
                        System.IO.MemoryStream mem = new System.IO.MemoryStream();
                        byte[] buf = new byte[1024];
                        // The profile file is copied into memory in 1024-byte chunks and appended
                        // to the stream in one piece.
                        System.IO.FileStream fis = new System.IO.FileStream(profileFile, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                        int read = 0;
                        while ((read = fis.Read(buf, 0, buf.Length)) > 0) {
                            mem.Write(buf,0,read);
                        }
                        fis.Close();
                        byte[] bytes = mem.ToArray();
                        if (bytes != null) {
                            Logger.getLogger().info("uncompressed size of color profile file is " + bytes.Length);
                        }
                        pdfo.append(bytes);
                    } catch (Exception e) {
                        // A read failure is only logged; the stream is still written without the
                        // profile data.
                        Logger.getLogger().severe("failed to read color profile from file " + profileFile
                                + " PDF will be corrupted [" + e.Message + "]");
                    }
                }

                if (pdfo != null) {
                    // The stream is serialised here, after its data has been appended, and the
                    // intent then refers to it indirectly.
                    catalog.getUnwrittenObjects().push_back(new RenderedObject(rc,pdfo));
                    dict.addEntry(Names.DESTOUTPUTPROFILE, new IndirectReference(pdfo));
                }

                // The intents array holds this single dictionary and replaces the catalog's
                // /OutputIntents entry.
                intentsEntry.add(dict);
                catalog.addEntry(Names.OUTPUT_INTENTS, intentsEntry);
            }
        }

        /// <summary>
        /// Write the output intents in the catalog.
        /// </summary>
        /// <param name="rc">The rendering context.</param>
        /// <since>2015-06-16</since>
        private void addPDFAOutputIntents(RenderingContext rc) {
            // Only PDF/A output gets this intent; the subtype is GTS_PDFA1 instead of GTS_PDFX.
            if (!rc.getCreatingPDFAFile()) {
                return;
            }

            Catalog catalog = rc.getCatalog();
            if (catalog != null) {
                PDFAInfo info = rc.getPDFAInfo();
                PrimitiveArrayExpandable intentsEntry = new PrimitiveArrayExpandable();
                PrimitiveDictionary dict = new PrimitiveDictionary();
                dict.addEntry(Names.TYPE, Names.OUTPUT_INTENT);
                dict.addEntry(Names.S, Names.GTS_PDFA1);
                dict.addEntry(Names.INFO, new PrimitiveString(catalog, info.info));
                dict.addEntry(Names.OUTPUT_CONDITION_IDENTIFIER, new PrimitiveString(catalog, info.outputConditionIdentifier));
                dict.addEntry(Names.OUTPUT_CONDITION, new PrimitiveString(catalog, info.outputCondition));
                dict.addEntry(Names.REGISTRY_NAME, new PrimitiveString(catalog, info.registryName));

                // With the default colour profile, no new stream is made; the intent points to the
                // existing colour space stream by its object number.
                if (rc.getUsingDefaultColorProfile()) {
                    dict.addEntry(Names.DESTOUTPUTPROFILE,
                            new IndirectReferenceStub(rc.getColorSpaceStreamObjectNumber()));
                } else {
                    PDFDictionaryWithStream pdfo = new PDFDictionaryWithStream(rc.getNext());
                    pdfo.addEntry(Names.N, new PrimitiveInteger(4));

                    // Unlike the PDF/X path, only a null name is skipped here, so the stream may
                    // stay empty if the name is null.
                    if ((info != null) && (info.color_profile_file_name != null)) {
                        try {
                            System.IO.MemoryStream mem = new System.IO.MemoryStream();
                            byte[] buf = new byte[1024];
                            System.IO.FileStream fis = new System.IO.FileStream(info.color_profile_file_name, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                            int read = 0;
                            while ((read = fis.Read(buf, 0, buf.Length)) > 0) {
                                mem.Write(buf,0,read);
                            }
                            fis.Close();
                            byte[] bytes = mem.ToArray();
                            if (bytes != null) {
                                Logger.getLogger().info("uncompressed size of color profile file is " + bytes.Length);
                            }
                            pdfo.append(bytes);
                        } catch (Exception e) {
                            Logger.getLogger().severe("failed to read color profile from file " + info.color_profile_file_name
                                    + " PDF will be corrupted [" + e.Message + "]");
                        }
                    }
                    // Queued after any profile bytes are appended, because the RenderedObject
                    // captures the content at construction.
                    catalog.getUnwrittenObjects().push_back(new RenderedObject(rc,pdfo));                    
                    dict.addEntry(Names.DESTOUTPUTPROFILE, new IndirectReference(pdfo));
                }
                intentsEntry.add(dict);
                catalog.addEntry(Names.OUTPUT_INTENTS, intentsEntry);
            }
        }

        /// <summary>
        /// Encrypt the document, and enter the encryption keys.
        /// </summary>
        /// <param name="rc">The rendering context.</param>
        /// <param name="onlyMakeId">Whether to only create the document id, without the encryption block.</param>
        /// <since>2015-06-16</since>
        private void makeEncryptBlock(RenderingContext rc, bool onlyMakeId) {

            // If no encryptor exists yet, a standard security handler is created for the document
            // and stored in the context, so the ID below can always be read.
            EncryptorBase encryptor = rc.getEncryptor();
            if (encryptor == null) {
                encryptor = _rc.setEncryptor(StandardSecurityHandlerFactory.getHandler(_rc, _rc.getDocument()));
            }

            // When onlyMakeId is true (PDF/X, PDF/A or signing without encryption), no /Encrypt
            // dictionary is built and the trailer omits it.
            if (!onlyMakeId) {
                _encrypt_block = new PDFDictionary();
                _encrypt_block.addEntry(Names.FILTER, new Name("Standard"));
                _encrypt_block.addEntry(Names.V, new PrimitiveInteger(encryptor.getV()));
                _encrypt_block.addEntry(Names.O, new PrimitiveUnicodeString(encryptor.getO()));
                _encrypt_block.addEntry(Names.U, new PrimitiveUnicodeString(encryptor.getU()));
                _encrypt_block.addEntry(Names.LENGTH, new PrimitiveInteger(encryptor.getKeyLengthBits()));

                // The permissions value from the encryptor is cast to int before it is written as
                // the /P integer.
                int P = (int) encryptor.getPEntry();
                _encrypt_block.addEntry(Names.P, new PrimitiveInteger(P));

                _encrypt_block.addEntry(Names.R, new PrimitiveInteger(encryptor.getR()));

                // The number is assigned after all entries and before wrapping, so the trailer's
                // /Encrypt reference matches the queued object.
                _encrypt_block.setNumber(rc.getNext());
                rc.getCatalog().getUnwrittenObjects().push_back(
                    new ibex4.destinations.pdf.RenderedObject(rc, _encrypt_block));
            }


            // The /ID array holds the same document id twice, as both the first and the second
            // element.
            _idBlock = new PrimitiveArrayExpandable();
            byte[] documentId = rc.getEncryptor().getDocumentId();
            _idBlock.add(new PrimitiveUnicodeString(documentId));
            _idBlock.add(new PrimitiveUnicodeString(documentId));
        }

        /// <summary>
        /// Write the PDF header line.
        /// </summary>
        /// <param name="rc">The rendering context.</param>
        /// <since>2015-06-16</since>
        public void initialise(RenderingContext rc) {
            // Must be called before any other method, since output, endPDFFile and getRC all
            // depend on the stored context.
            _rc = rc;
            outputDocumentHeader();
        }

        /// <summary>
        /// Write out the unwritten objects to the PDF file.
        /// </summary>
        /// <since>2015-06-16</since>
        public void writeUnwrittenObjects(bool endOfFile) {
            // endOfFile is passed through to the catalog, which decides what it writes for that
            // flag; endPDFFile passes true.
            Catalog catalog = _rc.getCatalog();
            catalog.writeUnwrittenObjects(endOfFile);
        }

        /// <summary>
        /// Write out all the dictionary contents of the dictionary
        /// objects that were created after the rendering of the
        /// document as it semi-final form.
        /// </summary>
        /// <since>2015-06-16</since>
        public virtual void endPDFFile() {
            Catalog catalog = _rc.getCatalog();

            // The intents, math objects and AcroForm run first, so their catalog entries and
            // queued objects exist before the catalog makes its own objects.
            addPDFXOutputIntents(_rc);
            addPDFAOutputIntents(_rc);
            addMathObjects(_rc);

            if (ibex4.config.UserAgentDefaults.SecurityEnableDigitalSigning) {
                makeAcroformObject(_rc);
            }

            catalog.makePDFObjects(_rc);

            // The info object is made after the catalog objects and before encryption, so it takes
            // a later object number.
            makeInfoObject(_rc);

            bool encrypt = _rc.getDocument().getEncrypted();
            // Encryption, PDF/X, PDF/A or digital signing each need a document ID, but only real
            // encryption builds the /Encrypt dictionary.
            if (encrypt || _rc.getCreatingPDFXFile() || _rc.getCreatingPDFAFile() ||
                    ibex4.config.UserAgentDefaults.SecurityEnableDigitalSigning) {
                bool onlyMakeId = !encrypt;
                makeEncryptBlock(_rc, onlyMakeId);
            }

            // Every queued object must be written, with its offset set, before the cross-reference
            // table reads those offsets.
            writeUnwrittenObjects(true);

            crossReferenceTable(catalog);
            
            trailer(catalog);
        }

        /// <summary>
        /// Generate the cross-reference table.
        /// </summary>
        /// <param name="catalog">The catalog.</param>
        /// <since>2015-06-16</since>
        private void crossReferenceTable(Catalog catalog) {
            // Records the number of the last object placed, only for the error message below.
            int last_written = 0;
            ibex4.collections.GenericList written_objects = catalog.getWrittenObjects();
            // The section is sized from the count of written objects, and offsets are indexed by
            // object number.
            _section = new CrossReferenceSection(written_objects.Count);
            long[] offsets = _section.getOffsets();
            foreach (RenderedObject obj in written_objects) {
                int n = obj.getObjectNumber();
        		// An object whose number does not fit in the offsets array is logged and left out
        		// of the table; this does not stop the loop.
        		if (n >= offsets.Length) {
                    Logger.getLogger().severe(
                            "internal error: an object was created but not added to catalog, last written=" + last_written);
                } else {
                    offsets[obj.getObjectNumber()] = obj.getOffset();
                    last_written = obj.getObjectNumber();
                }
            }

            // The section starts at the current output offset, which is the position the trailer
            // later gives after startxref.
            _section.setStartAddress(_rc.getOffset());
            output(_section);
        }

        /// <summary>
        /// Generate the trailer dictionary at the end of the PDF file.
        /// </summary>
        /// <param name="catalog">The catalog.</param>
        /// <since>2015-06-16</since>
        private void trailer(Catalog catalog) {
            try {
                _rc.write("trailer\n<<\n");

                Names.SIZE.writeAsPDF(_rc);
                _rc.write(Bytes.SPACE);
                // /Size is the entry count of the cross-reference section built just before.
                PDFReal.getBytes(_rc, (long)_section.getCountOfEntries());
                _rc.write(Bytes.CR);

                Names.INFO.writeAsPDF(_rc);
                _rc.write(Bytes.SPACE);
                // infoBlock must have been created by makeInfoObject, since only its reference is
                // written here.
                infoBlock.getReference(_rc);
                _rc.write(Bytes.CR);

                // /Encrypt appears only when a full encryption dictionary was built, while /ID
                // appears whenever makeEncryptBlock ran.
                if (_encrypt_block != null) {
                    Names.ENCRYPT.writeAsPDF(_rc);
                    _rc.space();
                    _encrypt_block.getReference(_rc);
                    _rc.write(Bytes.CR);
                }

                if (_idBlock != null) {
                    Names.ID.writeAsPDF(_rc);
                    _rc.write(Bytes.SPACE);
                    _idBlock.writeAsPDF(_rc);
                    _rc.write(Bytes.CR);
                }

                Names.ROOT.writeAsPDF(_rc);
                _rc.write(Bytes.SPACE);
                catalog.getReference(_rc);

                _rc.write("\n>>\nstartxref\n");
                PDFReal.getBytes(_rc, _section.getStartAddress());
                _rc.write("\n%%EOF\n");
            } catch (Exception e) {
                // Any failure while writing the trailer is rethrown wrapped in an IbexException.
                throw new IbexException(e);
            }
        }

        /// <summary>
        /// Add the AcroForm object to the output.
        /// </summary>
        /// <param name="rc">The rendering context.</param>
        /// <since>2015-06-16</since>      
        public void makeAcroformObject(RenderingContext rc) {

            // The AcroForm dictionary reserves its object number first so the catalog reference
            // below points at it.
            PDFDictionary dict = new PDFDictionary();
            dict.setNumber(rc.getNext());

            // the catalog references the AcroForm object, and it should appear in this list
            System.Collections.IList list = rc.getCatalog().getUnwrittenObjects();


            PrimitiveArrayExpandable fieldsArray = new PrimitiveArrayExpandable();

            PDFSignatureField sigField = rc.getDigitalSignatureField();
        
            // The fields array holds one entry, an indirect reference to the context's signature
            // field.
            fieldsArray.add(new IndirectReference(sigField));

            dict.addEntry(Names.FIELDS, fieldsArray);

            PrimitiveDictionary fontDict = new PrimitiveDictionary();


            ibex4.interfaces.ILogicalFontRO fallback_font = rc.getFont(rc.getFallbackFontHandle());   
            // Builds the default appearance string from the fallback font; for a unique name F1 it
            // becomes "/F1 0 Tf 0 g".
            string fallback3 = "/" + fallback_font.getUniqueName() + " 0 Tf 0 g";
            PrimitiveString fallback2 = new PrimitiveString(dict, fallback3); 

            UsedFontCollection fonts = rc.getDocument().getFontsUsedInFields();
            // The fallback font is added to the fields' font collection so it is written and
            // listed in the /DR font dictionary.
            fonts.addFont(fallback_font);

            fonts.writeUnwrittenFontsToObjectList(rc);
            fontDict.addEntry(Names.FONT, fonts.makeDictionary(rc));

            dict.addEntry(Names.DR, fontDict);
            dict.addEntry(Names.DA, fallback2);
 
            // The catalog gets an indirect /AcroForm entry; endPDFFile calls this before
            // catalog.makePDFObjects.
            rc.getCatalog().addEntry(Names.ACROFORM, new IndirectReference(dict));

            // Both objects are serialised only after all their entries are set, and are queued on
            // the unwritten list fetched earlier.
            list.Add(new ibex4.destinations.pdf.RenderedObject(rc,dict));
            list.Add(new ibex4.destinations.pdf.RenderedObject(rc,sigField));
        }

        /// <summary>
        /// Add all PDF models of math to the output.
        /// </summary>
        /// <param name="rc">The rendering context.</param>
        /// <since>2015-06-16</since>        
        private void addMathObjects(RenderingContext rc) {

            ibex4.collections.GenericList vec = rc.getCatalog().getMathObjects();
            // A null or empty math list adds nothing.
            if (vec != null && vec.size() > 0) {

                System.Collections.IList list = rc.getCatalog().getUnwrittenObjects();
                // Each math object is serialised at once and queued for the final write.
                foreach (ibex4.destinations.pdf.PDFObject obj in vec) {
                    list.Add(new ibex4.destinations.pdf.RenderedObject(rc, obj));
                }
            }
        }

        /// <summary>
        /// Retrieve the rendering context.
        /// </summary>
        /// <returns>The rendering context.</returns>
        /// <since>2015-06-16</since>        
        public RenderingContext getRC() {
            // Returns null if initialise has not been called.
            return _rc;
        }
    }
}
