/*
 * Adjusts the words of a laid-out FOLine so that it is justified, right-aligned or centered within
 * a measure mps. justify first grows leaders toward their maximum length, then spreads the
 * remaining space over breakable words and over gaps between letters, according to the user
 * agent's spaces percentage. rightAlign and centerAlign instead insert an FOWordAlignmentSpacer
 * before the first word, sized to all or half of the free space. Each method returns without
 * change when the line already fills or overflows the measure, or has no words.
 */
using xslfo.collections;
using xslfo.formattingobjects;
using xslfo.properties.generated;
using xslfo.renderer;

namespace xslfo.utils
{
    ///<summary>
    ///Applies alignment rules to a line
    ///
    ///  1.1
    ///</summary>
    internal class Justifier
    {
        private const short LEADER_LENGTH = 151;
        private const int LEADER_LENGTH_MAXIMUM = 282;

        public void justify(RenderingContext rc, int mps, bool isFirstLine, FOLine line)
        {

            // Leading and trailing spaces are removed before measuring, so they take no share of
            // the expansion.
            line.deleteTrailingSpaces();
            line.deleteLeadingSpace();

            int extraSpace = mps - line.area_inlineProgressionDimension;

            if (extraSpace <= 0)
            {
                return;
            }



            GenericList words = line.getWords();

            if (words == null || words.Count == 0)
            {
                return;
            }



            int wordCnt = words.Count;



            GenericList leaders = null;
            int neededForLeaders = 0;

            foreach (FOWord word in words)
            {
                if (word is FOWordLeader)
                {
                    // A leader with zero width only has its width recalculated and is given no
                    // extra space in this pass.
                    if (word.area_inlineProgressionDimension == 0)
                    {
                        word.recalculateWidth();
                    }
                    else
                    {
                        LeaderLengthProperty llp = (LeaderLengthProperty)word.get(LEADER_LENGTH);
                        // The line's content width is set to mps for the maximum-length lookup and
                        // then restored, so the maximum is computed against the full measure.
                        int currentContentWidth = line.area_content_inlineProgressionDimension;
                        line.area_content_inlineProgressionDimension = mps;
                        int calcMaxWidth = llp.get(LEADER_LENGTH_MAXIMUM).getMps(word);
                        ((FOWordLeader)word).setCalculateMaxWidth(calcMaxWidth);
                        line.area_content_inlineProgressionDimension = currentContentWidth;
                        // Only leaders still short of their maximum are collected, and
                        // neededForLeaders sums their shortfalls.
                        if (calcMaxWidth > word.area_inlineProgressionDimension)
                        {
                            if (leaders == null)
                            {
                                leaders = new GenericList();
                            }

                            leaders.Add((FOWordLeader)word);
                            neededForLeaders += (calcMaxWidth - word.area_inlineProgressionDimension);
                        }
                    }
                }
            }


            if (leaders != null && leaders.size() > 0 && neededForLeaders > 0)
            {
                int usedSpaceForLeaders = 0;
                foreach (FOWordLeader leader in leaders)
                {
                    int leaderMaximumCalculated = leader.getCalculatedMaxWidth();
                    int leaderNeededWidth = leaderMaximumCalculated - leader.area_inlineProgressionDimension;
                    // Each leader gets a share of min(extraSpace, neededForLeaders) in proportion
                    // to its own shortfall: shortfalls of 30 and 10 with 20 spare give 15 and 5.
                    // Truncation to int can leave a few units unused.
                    double ratio = (double)leaderNeededWidth / (double)neededForLeaders;
                    int addToLeaderAmount = (int)(ratio * System.Math.Min(extraSpace, neededForLeaders));
                    leader.area_inlineProgressionDimension += addToLeaderAmount;
                    usedSpaceForLeaders += addToLeaderAmount;
                }

                extraSpace -= usedSpaceForLeaders;
                if (extraSpace <= 0)
                {
                    return;
                }
            }

            // With a single word nothing can be spread; if that word is empty, a plain FOWord of
            // half the spare width is inserted before it.
            if (words.Count == 1)
            {
                FOWord firstWord = (FOWord)words.first();
                if (firstWord.isEmpty())
                {
                    FOWord w = new FOWord(rc, firstWord.getCachedFontSize(), rc.getCurrentPage());
                    w.setFont(firstWord.getFont());
                    w.area_inlineProgressionDimension = extraSpace / 2;
                    w.setParent(firstWord.getParent());

                    words.Insert(0, w);
                }
                return;
            }

            FOWord[] breakableArr = new FOWord[wordCnt];
            FOWord[] splittableArr = new FOWord[wordCnt];
            int breakableCount = 0;
            int splitCount = 0;
            int letterSpaceCount = 0;
            int index = 0;


            foreach (FOWord word in words)
            {
                // Break words are candidates for space expansion; other words with at least two
                // letters add letterCount - 1 letter gaps.
                if (word is FOWordBreakBase)
                {
                    breakableArr[breakableCount++] = word;
                }
                else
                {
                    int letterCount = word.getLetterCount();
                    if (letterCount > 1)
                    {
                        splittableArr[splitCount++] = word;
                        letterSpaceCount += (letterCount - 1);
                    }
                }
                index++;
            }



            int remainder = extraSpace;


            // The user agent percentage is turned into a fraction clamped to 0..1. With no letter
            // gaps, all of the space goes to breakable words.
            float maxJustifyPercentToSpaces = rc.getUserAgent().JustificationPercentAllocatedToSpaces / 100.0f;
            maxJustifyPercentToSpaces = System.Math.Min(1.0f, maxJustifyPercentToSpaces);
            maxJustifyPercentToSpaces = System.Math.Max(0.0f, maxJustifyPercentToSpaces);

            if (letterSpaceCount < 1)
            {
                maxJustifyPercentToSpaces = 1.0f;
            }

            //first put the allocated share of the expansion into spaces
            if (maxJustifyPercentToSpaces != 0.0f && breakableCount > 0)
            {
                // Each breakable word is offered an equal share; for example, 100 spare at 60%
                // over 3 words offers 20 each. remainder drops by what each word actually expands.
                int breakableExpandSize = (int)(maxJustifyPercentToSpaces * extraSpace / breakableCount);
                for (int i = 0; i < breakableCount; i++)
                {
                    remainder -= breakableArr[i].expandFirstCharBy(breakableExpandSize);
                }
            }


            //now put the rest of the expansion between letters
            if (remainder > 0 && letterSpaceCount > 0)
            {
                // What is left is divided evenly over all letter gaps; integer division, and the
                // amounts words actually take, can leave part of the remainder unplaced.
                int split2ExpandSize = remainder / letterSpaceCount;
                for (int i = 0; i < splitCount; i++)
                {
                    if (i == 0)
                    {
                        remainder -= splittableArr[i].increaseWidthOfEachcharExceptFirst(split2ExpandSize);
                    }
                    else
                    {
                        remainder -= splittableArr[i].increaseWidthOfEachcharExceptFirst(split2ExpandSize);
                    }
                }
            }
        }


        public void rightAlign(RenderingContext rc, int mps, FOLine line)
        {

            if (line == null)
            {
                return;
            }



            GenericList words = line.getWords();

            //this also calculates the inline progression width for the line
            line.deleteTrailingSpace();

            // rightAlign measures after removing only the trailing space, and the spacer takes all
            // of the spare width so the words end at mps.
            int extraSpace = mps - line.area_inlineProgressionDimension;


            if (extraSpace <= 0)
            {
                return;
            }

            if (words == null || words.Count == 0)
            {
                return;
            }


            FOWord firstWord = (FOWord)words[0];


            FOWord w = new FOWordAlignmentSpacer(rc, firstWord.getCachedFontSize(), rc.getCurrentPage());
            w.setFont(firstWord.getFont());
            w.area_inlineProgressionDimension = extraSpace;
            w.setParent(firstWord.getParent());
            words.Insert(0, w);


        }


        public void centerAlign(RenderingContext rc, int mps, FOLine line)
        {

            // centerAlign measures the line as it stands, without removing spaces; with mps 1000
            // and 800 used, it inserts a 100-wide spacer.
            int extraSpace = mps - line.area_inlineProgressionDimension;


            if (extraSpace <= 0)
            {
                return;
            }

            GenericList words = line.getWords();
            if (words == null || words.Count == 0)
            {
                return;
            }




            FOWord firstWord = (FOWord)words[0];

            FOWord w = new FOWordAlignmentSpacer(rc, firstWord.getCachedFontSize(), rc.getCurrentPage());
            w.setFont(firstWord.getFont());
            w.area_inlineProgressionDimension = extraSpace / 2;
            w.setParent(firstWord.getParent());

            words.Insert(0, w);
        }
    }
}
