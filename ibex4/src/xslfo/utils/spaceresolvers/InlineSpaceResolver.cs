using xslfo.formattingobjects;

namespace xslfo.utils.spaceresolvers {

    internal class InlineSpaceResolver : AbstractSpaceResolver {
        /*
        test <fo:block wrap-option="no-wrap">the <fo:inline background-color="yellow">quick brown fox</fo:inline> jumped <fo:inline background-color="orange">over</fo:inline> the <fo:inline background-color="red">lazy white rabbit</fo:inline>. thank you.</fo:block>
        or
        <fo:inline precedence="1">xxxxx</fo:inline>
        */
        public SpaceSpecifier resolve(FOWord prev, FOWord word, bool atStartOfLine) {
            SpaceSpecifier spaceSpecifier = new SpaceSpecifier();

            // if word is a new line, no space at all..
            if (word == null) {
                return spaceSpecifier;
            }
            // if start of new line, and word does not have retain left, skip spacing
            if (atStartOfLine && !word.textarea_retainLeft) {
                return spaceSpecifier;
            }
            RangeSpecifier range = spaceSpecifier.getRange();

            // check for forced space && [forced=1]
            bool forced = false;
            int width = 0;
            if ("force".Equals(word.textarea_precedenceLeft)) {
                forced = true;
                // Forced margins on both sides are added, not maxed. E.g. forced left 3 and forced
                // right 4 give 7.
                width = width + word.textarea_raw_margin_left;
            }
            if (prev != null) {
                if ("force".Equals(prev.textarea_precedenceRight)) {
                    forced = true;
                    width = width + prev.textarea_raw_margin_right;
                }
            }
            if (forced) {
                range.set(width);
                return spaceSpecifier;
            }

            // NOTE - zeros mean resulting space should be minimal [eg 'xxRabxxRabxx']
            //      - non-zero means "force-space", if the space adjacent space value is zero or smaller, else pick
            //        smallest non-zero value
            try {
                // left, right
                int l = 0, r = 0;
                if (word.textarea_precedenceLeft != null) {
                    // A precedence other than "force" must parse as an integer. Any other text
                    // makes Convert throw, and the catch returns no space.
                    l = System.Convert.ToInt32(word.textarea_precedenceLeft);
                }
                if (prev != null) {
                    if (prev.textarea_precedenceRight != null) {
                        r = System.Convert.ToInt32(prev.textarea_precedenceRight);
                    }
                }
                // one must be non-zero
                if (l != 0 || r != 0) {
                    // Equal values here are both non-zero, which means prev is non-null, because r
                    // stays 0 without prev.
                    if (l == r) {
                        range.set(System.Math.Max(word.textarea_raw_margin_left, prev.textarea_raw_margin_right));
                        return spaceSpecifier;
                    }
                    // The higher precedence wins. E.g. l 2 with r 1 takes the word's left margin,
                    // while l 1 with r 2 takes prev's right margin.
                    if (l > r) {
                        range.set(word.textarea_raw_margin_left);
                        return spaceSpecifier;
                    }
                    // A negative l with no prev leaves the range unset.
                    if (prev != null) {
                        range.set(prev.textarea_raw_margin_right);
                    }
                    return spaceSpecifier;
                }
            } catch (System.Exception) {
                // nop
                return spaceSpecifier;
            }

            // no constraints
            if (prev == null) {
                range.set(word.textarea_raw_margin_left);
                return spaceSpecifier;
            }
            // else overhang-compensation
            range.set(System.Math.Max(word.textarea_raw_margin_left, prev.textarea_raw_margin_right));
            return spaceSpecifier;
        }
    }
}
