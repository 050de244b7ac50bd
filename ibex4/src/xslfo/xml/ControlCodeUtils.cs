/*
 * Static helpers that rewrite a character buffer for whitespace, linefeed and collapse treatment.
 * Each treatment reads inputLen characters from input, writes to a caller-supplied output array
 * and returns how many characters it wrote, so passes can be chained by feeding one result and its
 * length into the next; output must be at least inputLen long. splitIntoStrings is separate and
 * breaks text into runs and single line-break strings.
 */
using System;
using System.Text;

using xslfo.utils;
using xslfo.utils.helpers;
using xslfo.collections;
using xslfo.constants;

namespace xslfo.xml
{
	/// <summary>
	/// Summary description for ControlCodeUtils.
	/// </summary>
	class ControlCodeUtils
	{
		/// <summary>
		/// Clears both tmpBuffer and results first, so they can be reused across calls. Each
		/// linefeed or Unicode line break becomes its own one-character entry: ab, linefeed, cd
		/// gives three entries, and two breaks in a row give two entries with no empty string
		/// between them.
		/// </summary>
		public static void splitIntoStrings( 
			StringBuilder tmpBuffer, 
			char [] input,
			int     inputLen,
			GenericList results)
		{
			tmpBuffer.Length=0;
			results.Clear();
			
			for (int i=0; i< inputLen; i++)
			{
				char c = input[i];
				if ( c == ControlCodes.LINEFEED ||
					c == ControlCodes.UNICODE_LINE_BREAK)
				{
					if ( tmpBuffer.Length > 0)
					{
						results.Add(tmpBuffer.ToString());
						tmpBuffer.Length = 0;
					}
					results.Add(new String(c,1));
				}
				else
				{
					tmpBuffer.Append(c);
				}
			}
			if ( tmpBuffer.Length > 0 ) results.Add(tmpBuffer.ToString());
		}
		
		/// <summary>
		/// Keeps characters at or above ControlCodes.SPACE, turns a tab into a space and keeps
		/// linefeeds; any other control character is dropped, so the result is never longer than
		/// the input.
		/// </summary>
		public static int removeControlCodes(
			char[] input,
			int inputLen,
			char [] output
		) 
		{
			int outputLen = 0;
			for (int i=0; i< inputLen; i++)
			{
				char c = input[i];
				if ( c >= ControlCodes.SPACE)
				{
					output[outputLen++]=c;
				}
				else if ( c == ControlCodes.TAB)
				{
					output[outputLen++]=' ';
				}
				else if ( c == ControlCodes.LINEFEED)
				{
					output[outputLen++]=c;
				}
			}
			return outputLen;
		}
		
		
		public static int applyWhitespaceTreatment_ignore(
			char[] input,
			int inputLen,
			char [] output
		)
		{
			int outputLen = 0;
			for (int i=0; i<inputLen; i++ )
			{
				char c = input[i];
				if ( ! CharHelper.IsWhiteSpace(c) )
				{
					output[outputLen++] = c;
				}
			}
			return outputLen;
		}
		
		public static int applyWhitespaceTreatment_ignore_if_after_linefeed(
			char[] input,
			int inputLen,
			char [] output
		)
		{
			// True while the previous kept character is a linefeed; whitespace is then dropped
			// until a linefeed or non-whitespace arrives. For a, linefeed, two spaces, b the
			// result is a, linefeed, b.
			bool afterLinefeed = false;
			int outputLen = 0;
			for (int i=0; i< inputLen; i++)
			{
				char c = input[i];
				if ( ! afterLinefeed ) 
				{
					output[outputLen++] = c;
					afterLinefeed = (ControlCodes.LINEFEED == c);
					continue;
				}
				// afterLineFeed == true
				if ( c == '\n')
				{
					output[outputLen++] = c;
					afterLinefeed = true;
				}
				else if ( ! CharHelper.IsWhiteSpace(c))
				{
					output[outputLen++] = c;
					afterLinefeed = false;
				}
			}
			return outputLen;
		}
		
		public static int applyWhitespaceTreatment_ignore_if_before_linefeed(
			char[] input,
			int inputLen,
			char [] output
		)
		{
			bool afterLinefeed = false;
			int outputLen = 0;
			// Walks the input backwards and fills output from its end, so output must have room
			// for the kept characters; whitespace just before a linefeed is dropped.
			int outputPos = output.Length - 1;

			for (int i=inputLen-1; i>= 0; i-- )
			{
				char c = input[i];

				if ( ! afterLinefeed ) 
				{
					output[outputPos--] = c;
					outputLen++;
					afterLinefeed = (ControlCodes.LINEFEED == c);
					continue;
				}
				// afterLineFeed == true
				if ( c == '\n')
				{
					output[outputPos--] = c;
					outputLen++;
				}
				else if ( ! CharHelper.IsWhiteSpace(c))
				{
					output[outputPos--] = c;
					outputLen++;
					afterLinefeed = false;
				}
			}
			
			if ( outputLen > 0 )
			{
				// Moves the kept tail to the start of output; Array.Copy handles the overlap
				// within one array correctly.
				Array.Copy(output, output.Length-outputLen, output, 0, outputLen);
			}
			return outputLen;
		}
		
		public static int applyWhitespaceTreatment_preserve(
			char[] input,
			int inputLen,
			char [] output
		)
		{
			
			// Copies unchanged; output must hold inputLen characters.
			Array.Copy(input, 0, output,0,inputLen);
			return inputLen;
		}
		
		public static int applyWhitespaceTreatment(
			char[] input,
			int inputLen,
			char[] output,
			eWhitespaceTreatment whitespaceTreatment
			)
		{
			switch (whitespaceTreatment)
			{
				case eWhitespaceTreatment.ignore :
					return applyWhitespaceTreatment_ignore(input,inputLen,output);
				case eWhitespaceTreatment.preserve :
					return applyWhitespaceTreatment_preserve(input,inputLen,output);
				case eWhitespaceTreatment.ignore_if_after_linefeed :
					return applyWhitespaceTreatment_ignore_if_after_linefeed(input,inputLen,output);
				case eWhitespaceTreatment.ignore_if_before_linefeed :
					return applyWhitespaceTreatment_ignore_if_before_linefeed(input,inputLen,output);
				// The surrounding case and any unknown value take the after-linefeed pass into a
				// copy, then the before-linefeed pass into output.
				case eWhitespaceTreatment.ignore_if_surrounding_linefeed :
				default:
					char[] copy = new char[inputLen];
					int l= applyWhitespaceTreatment_ignore_if_after_linefeed(input,inputLen,copy);
					// An empty result skips the second pass.
					if ( 0 == l ) return 0;
					return applyWhitespaceTreatment_ignore_if_before_linefeed(copy,l,output);
			}
		}
		
		public static int applyLinefeedTreatment_ignore(
			char[] input,
			int inputLen,
			char [] output
		)
		{
			int outputLen = 0;
			for (int i=0; i< inputLen; i++)
			{
				char c = input[i];
				if ( c != ControlCodes.LINEFEED)
				{
					output[outputLen++] = c;
				}
			}
			return outputLen;
		}
		
		public static int applyLinefeedTreatment_treat_as_space(
			char[] input,
			int inputLen,
			char [] output
		)
		{
			int outputLen = 0;
			for (int i=0; i<inputLen; i++)
			{
				char c = input[i];
				// Each linefeed becomes one space, so the length never changes.
				if ( c == ControlCodes.LINEFEED ) 
				{
					output[outputLen++] = ' ';
				}
				else
				{
					output[outputLen++] = c;
				}
			}
			return outputLen;
		}
		
		public static int applyLinefeedTreatment_preserve(
			char[] input,
			int inputLen,
			char [] output
		)
		{
			Array.Copy(input,0,output,0,inputLen);
			return inputLen;
		}
		
		public static int applyLinefeedTreatment(
			char[] input,
			int    inputLen,
			char[] output,
			eLinefeedTreatment treatment
		)
		{
			switch (treatment)
			{
				case eLinefeedTreatment.ignore:
					return applyLinefeedTreatment_ignore(input,inputLen,output);
				case eLinefeedTreatment.preserve:
					return applyLinefeedTreatment_preserve(input,inputLen,output);
				// Unknown values fall back to treating linefeeds as spaces.
				default:
				case eLinefeedTreatment.treat_as_space:
					return applyLinefeedTreatment_treat_as_space(input,inputLen,output);
			}
		}
		
		public static int applyWhitespaceCollapse(
			char [] input,
			int inputLen,
			char [] output,
			bool collapse
		)
		{
			int outputLen = 0;
			
			if ( ! collapse )
			{
				outputLen = inputLen;
				Array.Copy(input,0,output,0,outputLen);
			}
			else
			{
				// Within a run of whitespace only the first character is kept, and it may be a
				// tab; a linefeed neither counts as space nor gets dropped. So a, two spaces, tab,
				// b becomes a, space, b.
				bool previousSpace = false;
				for (int i=0; i< inputLen; i++)
				{
					char c = input[i];
					if ( ! previousSpace)
					{
						output[outputLen++] = c;
						previousSpace = CharHelper.IsWhiteSpace(c)
							&& ! (c == ControlCodes.LINEFEED);
					}
					else
					{
						bool currenctSpace = CharHelper.IsWhiteSpace(c) 
							&& ! (c == ControlCodes.LINEFEED);      // As xep seems to treat this incorrectly.
						if ( ! currenctSpace )
						{
							output[outputLen++] = c;
							previousSpace = currenctSpace;
						}
					}
				}
			}
			return outputLen;
		}
	}
}
