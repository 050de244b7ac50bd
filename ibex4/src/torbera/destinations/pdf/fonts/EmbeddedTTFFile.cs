/*
 * Holds a TrueType font program and writes it out as a PDF font-file stream. The data arrives
 * whole through setData. It can then be cut down to a fixed set of tables by trim or rebuilt by
 * subset, and once cut it can be deflated by compress. The trimmed and compressed flags decide
 * which buffer writeAsPDF emits and which lengths it declares, so these calls must come before
 * writeAsPDF.
 */
using System;
using System.IO;

using xslfo.renderer;
using xslfo.collections;
using xslfo.utils.helpers;
using torbera.licensing;
using torbera.exceptions;
using torbera.logging;
using torbera.fonts;
using torbera.fonts.truetype.tables;
using torbera.destinations.pdf.primitives;


namespace torbera.destinations.pdf.fonts
{
	/// <summary>
	/// Summary description for EmbeddedTrueTypeFile.
	/// </summary>
	internal class EmbeddedTTFFile : PDFDictionary, ICloneable
	{

		
		// rawdata is the data ripped unceremoniously from the TrueType file
		private byte[] rawData;
		// trimmedData is the data retrieved from the real TrueType file
		// by calling the Subsetter
		private byte[] trimmedData;
		// The above may be compressed by using compress()
		// in which case we need to use the uncompressedData / uncompressedLength
		private int uncompressedLength;
		private byte[] compressedData;
	
		private bool compressed;

		
		
		private Encryptor encryptor_;
		
		private bool trimmed;
		
		public void setData(byte[] _rawData)
		{
			rawData = _rawData;
		}

		
		public void setEncryptor( Encryptor e )
		{
			this.encryptor_ = e;
		}
		


		public override void writeAsPDF( RenderingContext rc )
		{
			rc.openObject( getNumber() );
//			 Set the entries
			if( !trimmed ) 
			{
				// Length is the number of bytes actually written, and Length1 is the font size
				// before compression; the two differ only in the compressed case.
				addEntry( Names.LENGTH,  new PrimitiveInteger(rawData.Length));
				addEntry( Names.NAME_LENGTH1,  new PrimitiveInteger(rawData.Length));

			} 
			else if (compressed)
			{
				addEntry( Names.LENGTH,  new PrimitiveInteger(compressedData.Length ));
				addEntry( Names.NAME_LENGTH1,  new PrimitiveInteger(uncompressedLength  ));
			
				addEntry( Names.FILTER,  Names.FLATEDECODE );
			}
			else
			{
				addEntry( Names.LENGTH,  new PrimitiveInteger(trimmedData.Length ));
				addEntry( Names.NAME_LENGTH1,  new PrimitiveInteger(trimmedData.Length  ));
			}

			
			rc.startMap();
			
			writeOutTheEntriesInTheMap( rc ); 

			rc.endMap();

			rc.startStream();
			
			if( !trimmed ) 
			{
				rc.writeStreamPotentiallyEncrypted( this, rawData );
			} 
			else if (compressed)
			{
				rc.writeStreamPotentiallyEncrypted( this, compressedData ); 

			}
			else
			{
				rc.writeStreamPotentiallyEncrypted( this, trimmedData ); 
			}
			rc.endStream();
			
			rc.closeObject();
		}
		
		
		/// <summary>
		/// Writes the low 32 bits big-endian, so 0x01020304 becomes 01 02 03 04.
		/// </summary>
		private void writeLong(MemoryStream os, long n)
		{
			byte[] n1 = new byte[4];
			n1[0] = (byte)(n >> 24);
			n1[1] = (byte)(n >> 16 & 255);
			n1[2] = (byte)(n >> 8 & 255);
			n1[3] = (byte)(n & 255);
			ByteHelper.write( os, n1);
		}
		
		/// <summary>
		/// Writes two bytes big-endian, so 0x0102 becomes 01 02.
		/// </summary>
		private void writeShort(MemoryStream ms, short n)
		{
			byte[] n1 = new byte[2];
			n1[0] = (byte)(n >> 8 & 255);
			n1[1] = (byte)(n & 255);
			ByteHelper.write( ms, n1);
		}
		


		public void subset(TTFileInMemory file, Mappings mappings )
		{
			TTFileInMemory target = new TTFileInMemory();
			Subsetter subsetter = new Subsetter();
			// The subsetter fills target and returns how many of its bytes are used; only those
			// bytes are kept.
			int l  = subsetter.subset( file, target, mappings );
			trimmedData = new byte[l];
			Array.Copy( target.getData(), 0, trimmedData, 0, l );
			trimmed = true;
		}
		

		public void compress()
		{
			// Does nothing until trim or subset has run, and nothing on a second call; afterwards
			// only compressedData holds the font.
			if( trimmed == false )
			return;
			if( compressed )
			return;
			
			uncompressedLength = trimmedData.Length;
					
			compressedData = Flate.compress( this.trimmedData );
			trimmedData = null;
			compressed = true;
		}
		

		
		public void trim( TTFileInMemory file )
		{

			GenericList names = new GenericList();
			names.Add( "head" );
			names.Add( "hhea" );
			names.Add( "loca" );
			names.Add( "maxp" );
			names.Add( "glyf" );
			names.Add( "hmtx" );
			names.Add( "cmap" );
			
			
			// The hinting tables are kept only when the source font has them; the seven tables
			// above are required, and trim stops if one is missing.
			TableDirectoryEntry tde = file.getTableDirectoryEntry( "fpgm" );
			if( tde != null )
				names.Add( "fpgm" );
			
			tde = file.getTableDirectoryEntry( "cvt " );
			if( tde != null )
				names.Add( "cvt " );
			
			tde = file.getTableDirectoryEntry( "prep" );
			if( tde != null )
				names.Add( "prep" );

			string[] s = (string[])names.ToArray("".GetType());

			try
			{
				MemoryStream outTTF = new MemoryStream();
				// Copies the four-byte version tag at the start of the source file, then writes
				// the table-directory header.
				outTTF.Write(this.rawData, 0, 4);
				short numTables = (short)s.Length;
				writeShort(outTTF, numTables);
			
				// entrySelector is the exponent of the largest power of two not above the table
				// count. With 10 tables it is 3, searchRange is 128 and rangeShift is 160 - 128 =
				// 32.
				short entrySelector = 0;
				while ((1 << (entrySelector + 1)) <= numTables)
					entrySelector++;
				short searchRange = (short)((1 << entrySelector) * 16);
				writeShort(outTTF, (short)(searchRange));
			
				writeShort(outTTF, entrySelector);
			
				short rangeShift = (short)(numTables * 16);
				rangeShift -= (short)(searchRange);
				writeShort(outTTF, rangeShift);
				outTTF.Flush();
			
				// Table data begins after the 12-byte header plus 16 directory bytes per table,
				// which is 172 with 10 tables; personality and tableOffset both start there.
				long personality = outTTF.Length + (numTables*16);
				long tableOffset = personality;
				MemoryStream localTables = new MemoryStream();
			
				for (int ii = 0; ii < s.Length; ii++)
				{	
					// Each tag is written as four characters, which is why cvt carries a trailing
					// space.
					ByteHelper.write(outTTF, s[ii] );
					tde = file.getTableDirectoryEntry(s[ii]);
					if (tde == null)
					{
						// Returning here leaves rawData in place and trimmed false, so the whole
						// font is still written.
						torbera.logging.Logger.getLogger().severe("cannot find table in '" + s[ii] + "' in TrueType font file");
						return;
					}
					this.writeLong(outTTF, tde.getChecksum());
					this.writeLong(outTTF, tableOffset);
					this.writeLong(outTTF, tde.getLength());
					tableOffset += tde.getLength();
										
					// Tables are copied back to back in list order, each at the offset just
					// recorded, and keep the checksums from the source directory.
					localTables.Write(this.rawData, tde.getOffsetOfTable(), tde.getLength());
				}
				outTTF.Flush();
				localTables.Flush();
				this.rawData = null;
				MemoryStream ttffile = new MemoryStream();
				ByteHelper.write(ttffile, outTTF.ToArray() );
				ByteHelper.write(ttffile, localTables.ToArray());
				ttffile.Flush();

				this.trimmedData = ttffile.ToArray();
				ttffile = null;
				outTTF = null;
				localTables = null;
				
				trimmed = true;
			}
			catch( Exception e )
			{
				Logger.getLogger().severe( e.Message, e );
				throw new TORBERAException( e );
			}
			

		}
		


		public object clone()
		{
			try
			{
				EmbeddedTTFFile ed = (EmbeddedTTFFile) base.Clone();
				// The copy gets number zero instead of keeping the original's object number.
				ed.setNumber( 0 );
				return ed;
			}  
			catch (Exception cnse)
			{
				throw new TORBERAException( cnse );
			}   

		}


	}
}
