/*
 * Holds the byte offset of each PDF object and writes them as the "xref" table. Callers fill the
 * array from getOffsets before calling writeAsPDF. The start address is kept alongside for whoever
 * writes the trailer.
 */
using System;
using ibex4.interfaces;

using System.Text;
using ibex4.renderer;

namespace ibex4.destinations.pdf
{
	class CrossReferenceSection : IWriteableAsPDF
	{
		private long[] _offsets;

		public CrossReferenceSection(int objects)
		{
			// One extra slot for entry 0, the head of the free list; for example, objects = 3
			// gives 4 entries and the header "0 4".
			_offsets    = new long[objects+1];
			_offsets[0] = 0;
		}

		public int getCountOfEntries() 
		{ 
			return _offsets.Length; 
		}
	
		public static String putLeadingZeros(long number, int len)
		{
            StringBuilder nb = new StringBuilder("");
        	nb.Append("00000000000000000000000000000000000").Append ( number ) ;	
            // Prefixes 35 zeros and keeps the last len characters, e.g. (42, 5) gives "00042"; a
            // number longer than len keeps only its lowest len digits.
            return nb.ToString( nb.Length -len, len );
		}

		public void writeAsPDF(RenderingContext rc) 
		{
			StringBuilder sb = new StringBuilder();
			rc.write("xref\n")
			  .write("0 ")
			  .write(this.getCountOfEntries())
			  .write("\n");
			for (int idx = 0; idx < _offsets.Length; idx ++) 
			{
				sb.Length=0;
				if (idx == 0) 
				{
					// Each entry is a 10-digit offset, a space, a 5-digit generation, a space, the
					// flag and " \n". Entry 0 is free ("f") with generation 65535; every other
					// entry is in use ("n") with generation 0.
					sb.AppendFormat("{0:0000000000} {1:00000} f \n",0,65535);
				}
				else 
				{
					sb.AppendFormat("{0:0000000000} {1:00000} n \n",_offsets[idx],0);
				}				
				
				rc.write(sb);
			}			
		}

		private long startAddress;
		public long getStartAddress() { return startAddress;  }
		public void setStartAddress(long n)  { startAddress = n; }

		public long[] getOffsets() { return _offsets;  }
	}
}
