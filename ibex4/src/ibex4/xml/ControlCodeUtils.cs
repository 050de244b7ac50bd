/*
 * Text preparation passes that read the first inputLen characters of an input array and write into
 * a caller-supplied output array. They return how many characters they wrote, never more than
 * inputLen, so an output at least inputLen long is enough. The passes strip control codes, apply a
 * whitespace treatment, a linefeed treatment or whitespace collapsing, and each can feed the next
 * through the returned length. splitIntoStrings cuts text into word and break tokens, using
 * getLanguage to split where the language of adjacent characters changes.
 */
using System;
using System.Text;
using ibex4.bidi;
using ibex4.collections;
using ibex4.constants;
using ibex4.creation;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.xml
{
    /// <summary>
    /// Summary description for ControlCodeUtils.
    /// </summary>
    class ControlCodeUtils
    {
        /// <summary>
        /// Reuses the caller's buffer and results list, clearing both first. Break characters flush
        /// the current word and become one-character tokens, and tabs become a single-space token.
        /// Surrogates always join the current word. Other characters join the word unless it is
        /// already longer than LongestPermittedWord or the previous input character maps to a
        /// different language. Example: input "ab cα" gives the tokens "ab", " ", "c", "α".
        /// </summary>
        public static void splitIntoStrings(RenderingContext rc, StringBuilder buffer, char[] input, int inputLen, GenericList results)
        {
            BidiTypeResolver bidiTypeResolver = rc.getBidiTypeResolver();

            buffer.Length =0;
            results.clear();

            for (int i = 0; i < inputLen; i++)
            {
                char ch = input[i];

                // This branch, the next three and the 8234–8238 branch share one shape: push the
                // pending word if there is one, then push the character itself as a token.
                if (ch == '\n' || ch == 8232)
                {
                    if (buffer.Length > 0)
                    {
                        results.push_back(buffer.ToString());
                        buffer.Length =0;
                    }

                    results.push_back(StringHelper.make(ch));
                }
                else if (ch == ' ')
                {
                    if (buffer.Length > 0)
                    {
                        results.push_back(buffer.ToString());
                        buffer.Length =0;
                    }

                    results.push_back(StringHelper.make(ch));
                }
                else if (ch == 8203)
                {
                    if (buffer.Length > 0)
                    {
                        results.push_back(buffer.ToString());
                        buffer.Length =0;
                    }

                    results.push_back(StringHelper.make(ch));
                }
                else if (ch == 8288)
                {
                    if (buffer.Length > 0)
                    {
                        results.push_back(buffer.ToString());
                        buffer.Length =0;
                    }

                     results.push_back(StringHelper.make(ch));
                }
                else if (CharacterProcessor.getIsHighSurrogate(ch))
                {
                    // Surrogates are tested before the length and language checks, so both halves
                    // of a pair land in the same word, even past LongestPermittedWord.
                    buffer.Append(ch);
                }
                else if (CharacterProcessor.getIsLowSurrogate(ch))
                {
                    buffer.Append(ch);
                }
                else if (ch >= 8234 && ch <= 8238)
                {
                    if (buffer.Length > 0)
                    {
                        results.push_back(buffer.ToString());
                        buffer.Length =0;
                    }

                    results.push_back(StringHelper.make(ch));

                }
                else if (ch == '\t')
                {
                    // A tab flushes the word like a space and yields a space token, so no token
                    // from this method contains a tab.
                    if (buffer.Length > 0)
                    {
                        results.push_back(buffer.ToString());
                        buffer.Length =0;
                    }

                    results.push_back(StringHelper.make(' '));
                }
                else if (ch == '\r')
                {
                    // Unlike the tab, a carriage return is kept as a "\r" token.
                    if (buffer.Length > 0)
                    {
                        results.push_back(buffer.ToString());
                        buffer.Length =0;
                    }

                    results.push_back(StringHelper.make('\r'));
                }
                else if (buffer.Length > rc.Settings.LongestPermittedWord)
                {
                    //start a new word regardless of where the
                    //space character is.
                    results.push_back(buffer.ToString());
                    // The test is strictly greater, so a word reaches LongestPermittedWord + 1
                    // characters before it is split. With a limit of 3, "abcdef" gives "abcd" and
                    // "ef".
                    buffer.Length =0;
                    buffer.Append(ch);
                }
                else if (getDifferentLanguages(bidiTypeResolver, input, i, ch))
                {
                    //don't attach marks that are different to base characters!
                    if (buffer.Length > 0)
                    {
                        // The check compares with input[i - 1], which may be a space or break that
                        // was already flushed; then the buffer is empty and the character simply
                        // starts the word.
                        results.push_back(buffer.ToString());
                        buffer.Length =0;
                    }
                    buffer.Append(ch);
                }
                else if (i>0&&getDifferentLanguages(bidiTypeResolver, input, i, ch))
                {
                    //don't attach marks that are different to base characters!
                    results.push_back(buffer.ToString());
                    buffer.Length =0;
                    buffer.Append(ch);
                }
                else
                {
                    buffer.Append(ch);
                }
            }

            //we've reached the end of the text.
            if (buffer.Length > 0)
            {
                // Pushes the last word, which no break followed.
                results.push_back(buffer.ToString());
            }
        }

        private static bool getDifferentLanguages(BidiTypeResolver resolver, char[] input, int pos1, char ch)
        {

            // The first character has no predecessor and never counts as a change.
            if (pos1 == 0) return false;

            char ch1 = input[pos1 - 1];

            // Compares the languages of the two characters; for example, 'b' then 'α' gives latin
            // against greek, so the result is true.
            return !(ControlCodeUtils.getLanguage(ch1) == ControlCodeUtils.getLanguage(ch));
        }

        /// <summary>
        /// Keeps characters from space upward and line feeds, turns tabs into spaces, and drops
        /// every other character below 32, including carriage returns. Example: "a\r\n\tb" becomes
        /// "a\n b" and the method returns 4.
        /// </summary>
        public static int removeControlCodes(char[] input, int inputLen, char[] output)
        {
            int out_pos = 0;

            for (int i = 0; i < inputLen; i++)
            {
                char ch = input[i];

                //if the character is below a space, we may need to treat it
                //specially, otherwise we can just accept it.
                if (ch >= 32)
                {
                    output[out_pos++] = ch;
                }
                else if (ch == '\t')
                {
                    // Convert tabs to a normal space
                    output[out_pos++] = ' ';
                }
                else if (ch == '\n')
                {
                    output[out_pos++] = ch;
                }
            }

            return out_pos;
        }

        /// <summary>
        /// Drops every character that CharHelper.IsWhiteSpace accepts and keeps the rest in order.
        /// </summary>
        public static int applyWhitespaceTreatment_ignore(char[] input, int inputLen, char[] output)
        {
            int out_pos = 0;

            for (int i = 0; i < inputLen; i++)
            {
                char ch = input[i];

                if (!CharHelper.IsWhiteSpace(ch))
                {
                    output[out_pos++] = ch;
                }
            }

            return out_pos;
        }

        /// <summary>
        /// The flag turns on at a line feed and stays on across the whitespace that follows, which
        /// is dropped. The next non-whitespace character turns it off, and further line feeds are
        /// kept. Example: "a\n  b" becomes "a\nb" and the method returns 3.
        /// </summary>
        public static int applyWhitespaceTreatment_ignore_if_after_linefeed(char[] input, int inputLen, char[] output)
        {
            bool flagLastWasIgnoredLinefeed = false;
            int out_pos = 0;

            for (int i = 0; i < inputLen; i++)
            {
                char ch = input[i];

                if (!flagLastWasIgnoredLinefeed)
                {
                    output[out_pos++] = ch;
                    flagLastWasIgnoredLinefeed = (ch == '\n');
                }
                else if (ch == '\n')
                {
                    output[out_pos++] = ch;
                    flagLastWasIgnoredLinefeed = true;
                }
                else if (!CharHelper.IsWhiteSpace(ch))
                {
                    output[out_pos++] = ch;
                    flagLastWasIgnoredLinefeed = false;
                }
            }
            return out_pos;
        }

        /// <summary>
        /// Mirror of the after-linefeed pass: it walks the input backwards, filling output from its
        /// last index down, so whitespace just before a line feed is dropped. The kept characters
        /// end up in the last out_pos slots, and Array.Copy moves them to the front. Array.Copy
        /// within one array behaves as if the source were copied first, so the overlap does no
        /// harm. Example: "a  \nb" becomes "a\nb" and the method returns 3.
        /// </summary>
        public static int applyWhitespaceTreatment_ignore_if_before_linefeed(char[] input, int inputLen, char[] output)
        {
            bool flagLastWasIgnoredLinefeed = false;

            int out_pos = 0;
            // Uses the whole output length, not inputLen, so output must have room. With a longer
            // output, the result is still moved to index 0.
            int outPosReverse = output.Length - 1;

            for (int i = inputLen - 1; i >= 0; i--)
            {
                char ch = input[i];

                if (!flagLastWasIgnoredLinefeed)
                {
                    output[outPosReverse--] = ch;
                    out_pos++;
                    flagLastWasIgnoredLinefeed = (ch == '\n');
                }
                else if (ch == '\n')
                {
                    output[outPosReverse--] = ch;
                    out_pos++;
                }
                else if (!CharHelper.IsWhiteSpace(ch))
                {
                    output[outPosReverse--] = ch;
                    out_pos++;
                    flagLastWasIgnoredLinefeed = false;
                }
            }

            if (out_pos > 0)
            {
                Array.Copy(output, output.Length - out_pos, output, 0, out_pos);
            }

            return out_pos;
        }

        public static int applyWhitespaceTreatment_preserve(char[] input, int inputLen, char[] output)
        {
            Array.Copy(input, 0, output, 0, inputLen);

            return inputLen;
        }

        /// <summary>
        /// Chooses the pass for the treatment; each pass returns the count it wrote to output.
        /// </summary>
        public static int applyWhitespaceTreatment(char[] input, int inputLen, char[] output, eWhitespaceTreatment whitespaceTreatment)
        {
            switch (whitespaceTreatment)
            {

                case eWhitespaceTreatment.ignore:
                    return applyWhitespaceTreatment_ignore(input, inputLen, output);

                case eWhitespaceTreatment.preserve:
                    return applyWhitespaceTreatment_preserve(input, inputLen, output);

                case eWhitespaceTreatment.ignore_if_after_linefeed:
                    return applyWhitespaceTreatment_ignore_if_after_linefeed(input, inputLen, output);

                case eWhitespaceTreatment.ignore_if_before_linefeed:
                    return applyWhitespaceTreatment_ignore_if_before_linefeed(input, inputLen, output);

                // The surrounding case, and any unknown value, applies the after-line-feed
                // pass into the copy, then the before-line-feed pass into output.
                case eWhitespaceTreatment.ignore_if_surrounding_linefeed:
                default:

                    //can't do this in a single pass AFAICT - store
                    //version before change was applied to be safe.
                    char[] copy = new char[inputLen];
                    Array.Copy(input, 0, copy, 0, inputLen);
                    // The after-linefeed pass reads input and writes into copy, leaving input
                    // untouched. Example: "a \n b" gives "a \nb" here, and then the
                    // before-linefeed pass gives "a\nb".
                    int alternate = applyWhitespaceTreatment_ignore_if_after_linefeed(input, inputLen, copy);

                    if (alternate == 0)
                    {
                        // With nothing left, the second pass is skipped and output is not written.
                        return 0;
                    }

                    return applyWhitespaceTreatment_ignore_if_before_linefeed(copy, alternate, output);
            }
        }

        /// <summary>
        /// Removes every line feed; other characters keep their order.
        /// </summary>
        public static int applyLinefeedTreatment_ignore(char[] input, int inputLen, char[] output)
        {
            int out_pos = 0;

            for (int i = 0; i < inputLen; i++)
            {
                char ch = input[i];

                if (ch != '\n')
                {
                    output[out_pos++] = ch;
                }
            }

            return out_pos;
        }

        /// <summary>
        /// Replaces each line feed with a space, so the length is unchanged.
        /// </summary>
        public static int applyLinefeedTreatment_treat_as_space(char[] input, int inputLen, char[] output)
        {
            int out_pos = 0;

            for (int i = 0; i < inputLen; i++)
            {
                char ch = input[i];

                if (ch == '\n')
                {
                    output[out_pos++] = ' ';
                }
                else
                {
                    output[out_pos++] = ch;
                }
            }

            return out_pos;
        }

        public static int applyLinefeedTreatment_preserve(char[] input, int inputLen, char[] output)
        {
            Array.Copy(input, 0, output, 0, inputLen);

            return inputLen;
        }

        /// <summary>
        /// An unknown treatment falls through to treat_as_space along with that case.
        /// </summary>
        public static int applyLinefeedTreatment(char[] input, int inputLen, char[] output, eLinefeedTreatment treatment)
        {

            switch (treatment)
            {

                case eLinefeedTreatment.ignore:
                    return applyLinefeedTreatment_ignore(input, inputLen, output);

                case eLinefeedTreatment.preserve:
                    return applyLinefeedTreatment_preserve(input, inputLen, output);

                case eLinefeedTreatment.treat_as_space:
                default:
                    return applyLinefeedTreatment_treat_as_space(input, inputLen, output);
            }
        }

        /// <summary>
        /// With collapse off, this is a plain copy. With it on, the first character of each run of
        /// whitespace other than line feed is kept and the rest of the run is dropped; a line feed
        /// or any other character ends the run. Example: "a   b" becomes "a b", and "a \n  b"
        /// becomes "a \n b".
        /// </summary>
        public static int applyWhitespaceCollapse(char[] input, int inputLen, char[] output, bool collapse)
        {
            int out_pos = 0;

            if (!collapse)
            {
                out_pos = inputLen;
                Array.Copy(input, 0, output, 0, out_pos);
            }
            else
            {

                //ignore spaces after spaces
                bool after_whitespace = false;

                for (int i = 0; i < inputLen; i++)
                {
                    char ch = input[i];

                    if (!after_whitespace)
                    {
                        output[out_pos++] = ch;
                        after_whitespace = (CharHelper.IsWhiteSpace(ch) && ch != '\n');
                    }
                    else
                    {
                        bool is_space = (CharHelper.IsWhiteSpace(ch) && ch != '\n');

                        if (!is_space)
                        {
                            output[out_pos++] = ch;
                            after_whitespace = is_space;
                        }
                    }
                }
            }

            return out_pos;
        }

        /// <summary>
        /// Maps a character to an elang value by ordered range tests, returning latin when none
        /// matches. The first ten tests use only upper bounds, so each relies on the tests above it
        /// having already returned: 0x0400 fails the 0x3FF test and so reaches cyrillic. Values
        /// from 0x7FB up to 0x0EFF, and any other gap, fall through to latin.
        /// </summary>
        public static elang getLanguage(int ch) {
                       
            if (ch <= 0x02FE)
                return elang.latin;

            if (ch <= 0x3FF)
                return elang.greek;

            if (ch <= 0x0523)
                return elang.cyrillic;

            if (ch <= 0x0589)
                return elang.armenian;

            if (ch <= 0x05F4)
                return elang.hebrew;

            if (ch <= 0x06FF)
                return elang.arabic;

            if (ch <= 0x074F)
                return elang.syriac;

            if (ch <= 0x076D)
                return elang.arabic;

            if (ch <= 0x7B1)
                return elang.thaana;

            if (ch <= 0x7fa)
                return elang.nko;


            // From here each test checks both ends of its range, and the ranges do not overlap, so
            // the order of these tests does not change the result.
            if (ch >= 0x0F00 && ch <= 0x0FFF)
                return elang.tibetan;

            if (ch >= 0x1400 && ch <= 0x167F)
                return elang.unified_canadian_aboriginal;

            if (ch >= 0x18B0 && ch <= 0x18FF)
                return elang.unified_canadian_aboriginal;

            if (ch >= 0x1E00 && ch <= 0x1EFF)
                return elang.latin;

            if (ch >= 0x2580 && ch <= 0x2595)
                return elang.latin;

            if (ch >= 0x25A0 && ch <= 0x25FF)
                return elang.latin;

            if (ch >= 0x2600 && ch <= 0x26C3)
                return elang.latin;

            if (ch >= 0x2701 && ch <= 0x27BE)
                return elang.latin;
            if (ch >= 0x27C0 && ch <= 0x27EF)
                return elang.latin;
            if (ch >= 0x27F0 && ch <= 0x27FF)
                return elang.latin;

            if (ch >= 0x2C60 && ch <= 0x2C7F)
                return elang.latin;

            // Example: 0x4E2D lies in 0x4E00–0x9FFF and gives cjk.
            if (ch >= 0x4E00 && ch <= 0x9FFF)
                return elang.cjk;
            if (ch >= 0x3400 && ch <= 0x4DBF)
                return elang.cjk;
            if (ch >= 0x20000 && ch <= 0x2B81F)
                return elang.cjk;
            if (ch >= 0x2E80 && ch <= 0x2EFF)
                return elang.cjk;
            if (ch >= 0x2F00 && ch <= 0x2FDF)
                return elang.cjk;
            if (ch >= 0x2FF0 && ch <= 0x2FFF)
                return elang.cjk;

            if (ch >= 0x3000 && ch <= 0x303F)
                return elang.cjk;


            if (ch >= 0x31C0 && ch <= 0x31EF)
                return elang.cjk;
            if (ch >= 0x3200 && ch <= 0x32FF)
                return elang.cjk;
            if (ch >= 0x3300 && ch <= 0x33FF)
                return elang.cjk;

            if (ch >= 0xF900 && ch <= 0xFAFF)
                return elang.cjk;
            if (ch >= 0xFE30 && ch <= 0xFE4F)
                return elang.cjk;
            if (ch >= 0x2F800 && ch <= 0x2FA1F)
                return elang.cjk;


            if (ch >= 0xA720 && ch <= 0xA721)
            {
                return elang.latin;
            }

            return elang.latin;
        }
    }
}
