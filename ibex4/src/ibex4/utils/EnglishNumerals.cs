/*
 * Turns a non-negative int into English words. It splits the number into millions, thousands and a
 * remainder below 1000, spells each group with the recursive expand helper, and joins the groups
 * with single spaces. Negative input gives an empty string, and no "and" or hyphens are ever
 * produced.
 */
using System;

namespace ibex4.utils
{
    /// <summary>
    /// This class converts an Integer to its representation in English words.
    /// </summary>
    internal class EnglishNumerals
    {
        //String arrays to store words and symbols.
        private static readonly string[] ones = 
        {"" , "one", "two", "three", "four", "five",
                            "six" , "seven", "eight", "nine" };

        private static readonly string[] tens = 
        { "" , "" ,"twenty" , "thirty" , "forty" , "fifty" ,
            "sixty" , "seventy" , "eighty" , "ninety"  };

        private static readonly string[] hundreds = 
        { "" ,"C" , "CC" , "CCC" , "CD" , "D" ,"DC" ,
            "DCC" , "DCCC" ,"CM"  };

        private static readonly string[] teens =
        {"","one","two","three","four","five","six",
            "seven","eight","nine","ten","eleven","twelve","thirteen",
            "fourteen","fifteen","sixteen","seventeen" ,"eighteen",
            "nineteen"};


        //This is the main method that does all the processing.
        //It splits the number into millions, thousands
        //and the rest, expands each into words,
        //then concatenates and
        //returns them.
        public static string convert(int n)
        {
            if(n<0)
            {
                return "";
            }

            // Values 0 to 19 come straight from teens; 0 maps to its first, empty entry.
            if(n<20)
            {
            return teens[n];
            
            }

            int hundreds=0,thousands=0,millions=0;
            // For 1,234,567, imDif is 234567, so millions = 1; tsDif is 567, so thousands = 234,
            // and 567 is the remainder. The result is "one million two hundred thirty four
            // thousand five hundred sixty seven".
            int imDif=n%1000000;
            if(imDif!=n)
            {
                millions=(n-imDif)/1000000;
            }

		    int tsDif=imDif%1000;
            if(tsDif!=imDif)
            {
                thousands=(imDif-tsDif)/1000;
            }
            hundreds=tsDif;

            System.Text.StringBuilder sb=new System.Text.StringBuilder();

            if(millions>0)
            {
                // Millions are not capped at 999: int.MaxValue gives expand(2147), "twenty one
                // hundred forty seven million".
                sb.Append(expand(millions)+ " million");
            }
            
            if(thousands>0)
            {
                if(sb.Length>0)
                {
                
                sb.Append(" ");
                }
                sb.Append(expand(thousands)+ " thousand");
            }
            if(hundreds>0)
            {
                if(sb.Length>0)
                {
                
                    sb.Append(" ");
                }
                sb.Append(expand(hundreds));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Below 20 it uses teens; from 100 up it gives expand(n/100) + " hundred" plus the rest
        /// when that is non-zero; and 20 to 99 uses tens with an optional ones part, so tens
        /// entries 0 and 1 are never reached. 567 gives "five hundred sixty seven", and 300 gives
        /// "three hundred".
        /// </summary>
        private static string expand(int n)
        {
            if(n<20)
            {
                return teens[n];
            }
            
            if(n>=100)
            {
            int top=(n-n%100)/100;
            if(n-(top*100)==0)
            {
                return expand(top)+" hundred";
            }
            return expand(top)+" hundred "+expand(n-(top*100));
            }
            int top2=(n-n%10)/10;
            if(n-(top2*10)==0)
            {
                return tens[top2];
            }
            return tens[top2]+" "+expand(n-(top2*10));
        }
    }
}
