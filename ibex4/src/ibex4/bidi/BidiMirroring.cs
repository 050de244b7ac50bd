namespace ibex4.bidi
{
    /// <summary>
    /// Unicode Character Mirroring Library
    /// </summary>
    internal class BidiMirroring
    {
        #region Fields/Properties

        /// <summary>
        /// Shared table from a source character to its mirrored character. It is written only
        /// inside the static constructor and read by get, so after type initialization it is used
        /// read-only.
        /// </summary>
        private static ibex4.collections.GenericMap _map;
        #endregion
        
        /// <summary>
        /// Private so that no instance can be created; every use goes through the static get
        /// method.
        /// </summary>
        private BidiMirroring()
        {}
        
        /// <summary>
        /// The runtime runs this block once, before the first call to get, so a lookup never sees a
        /// partly filled table. If anything here throws, the type fails to initialize and every
        /// later call to get raises a TypeInitializationException.
        /// </summary>
        static BidiMirroring()  //the constructor for this class is the static block. It's just constructing a map with lots of data....
        {
            // The map must exist before the first setCharChar call below. Each pair is then
            // entered in both directions, so looking up either side yields the other, and
            // get(get('(')) gives back '('.
            _map = new ibex4.collections.GenericMap();
            
            // Entries are listed in ascending order of the source character, starting with the
            // ASCII brackets. Partners that sit next to each other in code order appear on
            // adjacent lines.
            _map.setCharChar('('  , ')');
            _map.setCharChar(')'  , '(');
            _map.setCharChar('<'  , '>');
            _map.setCharChar('>'  , '<');
            _map.setCharChar('['  , ']');
            _map.setCharChar(']'  , '[');
            _map.setCharChar('{'  , '}');
            _map.setCharChar('}'  , '{');
            _map.setCharChar('«'  , '»');
            _map.setCharChar('»'  , '«');
            _map.setCharChar('‹'  , '›');
            _map.setCharChar('›'  , '‹');
            _map.setCharChar('⁅'  , '⁆');
            _map.setCharChar('⁆'  , '⁅');
            _map.setCharChar('⁽'  , '⁾');
            _map.setCharChar('⁾'  , '⁽');
            _map.setCharChar('₍'  , '₎');
            _map.setCharChar('₎'  , '₍');
            // The set-membership symbols pair in both directions, but all three forward entries
            // come before the three reverse ones because the list keeps ascending source order.
            _map.setCharChar('∈'  , '∋');
            _map.setCharChar('∉'  , '∌');
            _map.setCharChar('∊'  , '∍');
            _map.setCharChar('∋'  , '∈');
            _map.setCharChar('∌'  , '∉');
            _map.setCharChar('∍'  , '∊');
            // This partner lies far away in code order, so the reverse entry, '⧵' back to '∕',
            // appears much further down the list. The same split happens for '≃', '⊘', '⊦', '⊨',
            // '⊩' and '⊫'. An edit that keeps only one half makes that mirroring one-way.
            _map.setCharChar('∕'  , '⧵');
            _map.setCharChar('∼'  , '∽');
            _map.setCharChar('∽'  , '∼');
            // '≃' mirrors to '⋍'. The entry mapping '⋍' back to '≃' sits later, among the other
            // symbols in its range.
            _map.setCharChar('≃'  , '⋍');
            _map.setCharChar('≒'  , '≓');
            _map.setCharChar('≓'  , '≒');
            _map.setCharChar('≔'  , '≕');
            _map.setCharChar('≕'  , '≔');
            _map.setCharChar('≤'  , '≥');
            _map.setCharChar('≥'  , '≤');
            _map.setCharChar('≦'  , '≧');
            _map.setCharChar('≧'  , '≦');
            _map.setCharChar('≨'  , '≩');
            _map.setCharChar('≩'  , '≨');
            _map.setCharChar('≪'  , '≫');
            _map.setCharChar('≫'  , '≪');
            _map.setCharChar('≮'  , '≯');
            _map.setCharChar('≯'  , '≮');
            _map.setCharChar('≰'  , '≱');
            _map.setCharChar('≱'  , '≰');
            _map.setCharChar('≲'  , '≳');
            _map.setCharChar('≳'  , '≲');
            _map.setCharChar('≴'  , '≵');
            _map.setCharChar('≵'  , '≴');
            _map.setCharChar('≶'  , '≷');
            _map.setCharChar('≷'  , '≶');
            _map.setCharChar('≸'  , '≹');
            _map.setCharChar('≹'  , '≸');
            _map.setCharChar('≺'  , '≻');
            _map.setCharChar('≻'  , '≺');
            _map.setCharChar('≼'  , '≽');
            _map.setCharChar('≽'  , '≼');
            _map.setCharChar('≾'  , '≿');
            _map.setCharChar('≿'  , '≾');
            _map.setCharChar('⊀'  , '⊁');
            _map.setCharChar('⊁'  , '⊀');
            _map.setCharChar('⊂'  , '⊃');
            _map.setCharChar('⊃'  , '⊂');
            _map.setCharChar('⊄'  , '⊅');
            _map.setCharChar('⊅'  , '⊄');
            _map.setCharChar('⊆'  , '⊇');
            _map.setCharChar('⊇'  , '⊆');
            _map.setCharChar('⊈'  , '⊉');
            _map.setCharChar('⊉'  , '⊈');
            _map.setCharChar('⊊'  , '⊋');
            _map.setCharChar('⊋'  , '⊊');
            _map.setCharChar('⊏'  , '⊐');
            _map.setCharChar('⊐'  , '⊏');
            _map.setCharChar('⊑'  , '⊒');
            _map.setCharChar('⊒'  , '⊑');
            // '⊘' and '⦸' form a pair split the same way. The entry mapping '⦸' back to '⊘' comes
            // well after this one.
            _map.setCharChar('⊘'  , '⦸');
            _map.setCharChar('⊢'  , '⊣');
            _map.setCharChar('⊣'  , '⊢');
            // These four symbols pair with characters in a much higher block. Their reverse
            // entries near the end of the table complete each two-way mapping.
            _map.setCharChar('⊦'  , '⫞');
            _map.setCharChar('⊨'  , '⫤');
            _map.setCharChar('⊩'  , '⫣');
            _map.setCharChar('⊫'  , '⫥');
            _map.setCharChar('⊰'  , '⊱');
            _map.setCharChar('⊱'  , '⊰');
            _map.setCharChar('⊲'  , '⊳');
            _map.setCharChar('⊳'  , '⊲');
            _map.setCharChar('⊴'  , '⊵');
            _map.setCharChar('⊵'  , '⊴');
            _map.setCharChar('⊶'  , '⊷');
            _map.setCharChar('⊷'  , '⊶');
            _map.setCharChar('⋉'  , '⋊');
            _map.setCharChar('⋊'  , '⋉');
            _map.setCharChar('⋋'  , '⋌');
            _map.setCharChar('⋌'  , '⋋');
            _map.setCharChar('⋍'  , '≃');
            _map.setCharChar('⋐'  , '⋑');
            _map.setCharChar('⋑'  , '⋐');
            _map.setCharChar('⋖'  , '⋗');
            _map.setCharChar('⋗'  , '⋖');
            _map.setCharChar('⋘'  , '⋙');
            _map.setCharChar('⋙'  , '⋘');
            _map.setCharChar('⋚'  , '⋛');
            _map.setCharChar('⋛'  , '⋚');
            _map.setCharChar('⋜'  , '⋝');
            _map.setCharChar('⋝'  , '⋜');
            _map.setCharChar('⋞'  , '⋟');
            _map.setCharChar('⋟'  , '⋞');
            _map.setCharChar('⋠'  , '⋡');
            _map.setCharChar('⋡'  , '⋠');
            _map.setCharChar('⋢'  , '⋣');
            _map.setCharChar('⋣'  , '⋢');
            _map.setCharChar('⋤'  , '⋥');
            _map.setCharChar('⋥'  , '⋤');
            _map.setCharChar('⋦'  , '⋧');
            _map.setCharChar('⋧'  , '⋦');
            _map.setCharChar('⋨'  , '⋩');
            _map.setCharChar('⋩'  , '⋨');
            _map.setCharChar('⋪'  , '⋫');
            _map.setCharChar('⋫'  , '⋪');
            _map.setCharChar('⋬'  , '⋭');
            _map.setCharChar('⋭'  , '⋬');
            _map.setCharChar('⋰'  , '⋱');
            _map.setCharChar('⋱'  , '⋰');
            // This run crosses over: '⋲' pairs with '⋺', '⋳' with '⋻', and so on. Each partner is
            // several code points higher rather than the next character, so all the reverse
            // entries follow as a block after the forward ones.
            _map.setCharChar('⋲'  , '⋺');
            _map.setCharChar('⋳'  , '⋻');
            _map.setCharChar('⋴'  , '⋼');
            _map.setCharChar('⋶'  , '⋽');
            _map.setCharChar('⋷'  , '⋾');
            _map.setCharChar('⋺'  , '⋲');
            _map.setCharChar('⋻'  , '⋳');
            _map.setCharChar('⋼'  , '⋴');
            _map.setCharChar('⋽'  , '⋶');
            _map.setCharChar('⋾'  , '⋷');
            _map.setCharChar('⌈'  , '⌉');
            _map.setCharChar('⌉'  , '⌈');
            _map.setCharChar('⌊'  , '⌋');
            _map.setCharChar('⌋'  , '⌊');
            // This angle-bracket pair is a different character pair from the CJK angle brackets
            // entered near the end of the table. Each pair has its own two entries, and a lookup
            // of one never returns the other.
            _map.setCharChar('〈'  , '〉');
            _map.setCharChar('〉'  , '〈');
            _map.setCharChar('❨'  , '❩');
            _map.setCharChar('❩'  , '❨');
            _map.setCharChar('❪'  , '❫');
            _map.setCharChar('❫'  , '❪');
            _map.setCharChar('❬'  , '❭');
            _map.setCharChar('❭'  , '❬');
            _map.setCharChar('❮'  , '❯');
            _map.setCharChar('❯'  , '❮');
            _map.setCharChar('❰'  , '❱');
            _map.setCharChar('❱'  , '❰');
            _map.setCharChar('❲'  , '❳');
            _map.setCharChar('❳'  , '❲');
            _map.setCharChar('❴'  , '❵');
            _map.setCharChar('❵'  , '❴');
            _map.setCharChar('⟕'  , '⟖');
            _map.setCharChar('⟖'  , '⟕');
            _map.setCharChar('⟝'  , '⟞');
            _map.setCharChar('⟞'  , '⟝');
            _map.setCharChar('⟢'  , '⟣');
            _map.setCharChar('⟣'  , '⟢');
            _map.setCharChar('⟤'  , '⟥');
            _map.setCharChar('⟥'  , '⟤');
            _map.setCharChar('⟦'  , '⟧');
            _map.setCharChar('⟧'  , '⟦');
            _map.setCharChar('⟨'  , '⟩');
            _map.setCharChar('⟩'  , '⟨');
            _map.setCharChar('⟪'  , '⟫');
            _map.setCharChar('⟫'  , '⟪');
            _map.setCharChar('⦃'  , '⦄');
            _map.setCharChar('⦄'  , '⦃');
            _map.setCharChar('⦅'  , '⦆');
            _map.setCharChar('⦆'  , '⦅');
            _map.setCharChar('⦇'  , '⦈');
            _map.setCharChar('⦈'  , '⦇');
            _map.setCharChar('⦉'  , '⦊');
            _map.setCharChar('⦊'  , '⦉');
            _map.setCharChar('⦋'  , '⦌');
            _map.setCharChar('⦌'  , '⦋');
            // These four brackets pair crosswise, outer with outer and inner with inner. '⦍' goes
            // to '⦐' and '⦎' to '⦏', not to their immediate neighbours.
            _map.setCharChar('⦍'  , '⦐');
            _map.setCharChar('⦎'  , '⦏');
            _map.setCharChar('⦏'  , '⦎');
            _map.setCharChar('⦐'  , '⦍');
            _map.setCharChar('⦑'  , '⦒');
            _map.setCharChar('⦒'  , '⦑');
            _map.setCharChar('⦓'  , '⦔');
            _map.setCharChar('⦔'  , '⦓');
            _map.setCharChar('⦕'  , '⦖');
            _map.setCharChar('⦖'  , '⦕');
            _map.setCharChar('⦗'  , '⦘');
            _map.setCharChar('⦘'  , '⦗');
            // Reverse half of the '⊘' pair entered earlier. Together the two entries make lookups
            // of that pair symmetric.
            _map.setCharChar('⦸'  , '⊘');
            _map.setCharChar('⧀'  , '⧁');
            _map.setCharChar('⧁'  , '⧀');
            _map.setCharChar('⧄'  , '⧅');
            _map.setCharChar('⧅'  , '⧄');
            _map.setCharChar('⧏'  , '⧐');
            _map.setCharChar('⧐'  , '⧏');
            _map.setCharChar('⧑'  , '⧒');
            _map.setCharChar('⧒'  , '⧑');
            _map.setCharChar('⧔'  , '⧕');
            _map.setCharChar('⧕'  , '⧔');
            _map.setCharChar('⧘'  , '⧙');
            _map.setCharChar('⧙'  , '⧘');
            _map.setCharChar('⧚'  , '⧛');
            _map.setCharChar('⧛'  , '⧚');
            _map.setCharChar('⧵'  , '∕');
            _map.setCharChar('⧸'  , '⧹');
            _map.setCharChar('⧹'  , '⧸');
            _map.setCharChar('⧼'  , '⧽');
            _map.setCharChar('⧽'  , '⧼');
            _map.setCharChar('⨫'  , '⨬');
            _map.setCharChar('⨬'  , '⨫');
            _map.setCharChar('⨭'  , '⨮');
            _map.setCharChar('⨮'  , '⨭');
            _map.setCharChar('⨴'  , '⨵');
            _map.setCharChar('⨵'  , '⨴');
            _map.setCharChar('⨼'  , '⨽');
            _map.setCharChar('⨽'  , '⨼');
            _map.setCharChar('⩤'  , '⩥');
            _map.setCharChar('⩥'  , '⩤');
            _map.setCharChar('⩹'  , '⩺');
            _map.setCharChar('⩺'  , '⩹');
            _map.setCharChar('⩽'  , '⩾');
            _map.setCharChar('⩾'  , '⩽');
            _map.setCharChar('⩿'  , '⪀');
            _map.setCharChar('⪀'  , '⩿');
            _map.setCharChar('⪁'  , '⪂');
            _map.setCharChar('⪂'  , '⪁');
            _map.setCharChar('⪃'  , '⪄');
            _map.setCharChar('⪄'  , '⪃');
            _map.setCharChar('⪋'  , '⪌');
            _map.setCharChar('⪌'  , '⪋');
            _map.setCharChar('⪑'  , '⪒');
            _map.setCharChar('⪒'  , '⪑');
            _map.setCharChar('⪓'  , '⪔');
            _map.setCharChar('⪔'  , '⪓');
            _map.setCharChar('⪕'  , '⪖');
            _map.setCharChar('⪖'  , '⪕');
            _map.setCharChar('⪗'  , '⪘');
            _map.setCharChar('⪘'  , '⪗');
            _map.setCharChar('⪙'  , '⪚');
            _map.setCharChar('⪚'  , '⪙');
            _map.setCharChar('⪛'  , '⪜');
            _map.setCharChar('⪜'  , '⪛');
            _map.setCharChar('⪡'  , '⪢');
            _map.setCharChar('⪢'  , '⪡');
            _map.setCharChar('⪦'  , '⪧');
            _map.setCharChar('⪧'  , '⪦');
            _map.setCharChar('⪨'  , '⪩');
            _map.setCharChar('⪩'  , '⪨');
            _map.setCharChar('⪪'  , '⪫');
            _map.setCharChar('⪫'  , '⪪');
            _map.setCharChar('⪬'  , '⪭');
            _map.setCharChar('⪭'  , '⪬');
            _map.setCharChar('⪯'  , '⪰');
            _map.setCharChar('⪰'  , '⪯');
            _map.setCharChar('⪳'  , '⪴');
            _map.setCharChar('⪴'  , '⪳');
            _map.setCharChar('⪻'  , '⪼');
            _map.setCharChar('⪼'  , '⪻');
            _map.setCharChar('⪽'  , '⪾');
            _map.setCharChar('⪾'  , '⪽');
            _map.setCharChar('⪿'  , '⫀');
            _map.setCharChar('⫀'  , '⪿');
            _map.setCharChar('⫁'  , '⫂');
            _map.setCharChar('⫂'  , '⫁');
            _map.setCharChar('⫃'  , '⫄');
            _map.setCharChar('⫄'  , '⫃');
            _map.setCharChar('⫅'  , '⫆');
            _map.setCharChar('⫆'  , '⫅');
            _map.setCharChar('⫍'  , '⫎');
            _map.setCharChar('⫎'  , '⫍');
            _map.setCharChar('⫏'  , '⫐');
            _map.setCharChar('⫐'  , '⫏');
            _map.setCharChar('⫑'  , '⫒');
            _map.setCharChar('⫒'  , '⫑');
            _map.setCharChar('⫓'  , '⫔');
            _map.setCharChar('⫔'  , '⫓');
            _map.setCharChar('⫕'  , '⫖');
            _map.setCharChar('⫖'  , '⫕');
            // Reverse halves of the four pairs entered near the top, such as '⫞' back to '⊦'. They
            // complete each two-way mapping.
            _map.setCharChar('⫞'  , '⊦');
            _map.setCharChar('⫣'  , '⊩');
            _map.setCharChar('⫤'  , '⊨');
            _map.setCharChar('⫥'  , '⊫');
            _map.setCharChar('⫬'  , '⫭');
            _map.setCharChar('⫭'  , '⫬');
            _map.setCharChar('⫷'  , '⫸');
            _map.setCharChar('⫸'  , '⫷');
            _map.setCharChar('⫹'  , '⫺');
            _map.setCharChar('⫺'  , '⫹');
            // From here on, the CJK and fullwidth brackets follow the same adjacent-pair pattern
            // as the ASCII ones. The fullwidth parentheses and brackets are separate characters
            // from '(' and '[', so each has its own entries.
            _map.setCharChar('〈'  , '〉');
            _map.setCharChar('〉'  , '〈');
            _map.setCharChar('《'  , '》');
            _map.setCharChar('》'  , '《');
            _map.setCharChar('「'  , '」');
            _map.setCharChar('」'  , '「');
            _map.setCharChar('『'  , '』');
            _map.setCharChar('』'  , '『');
            _map.setCharChar('【'  , '】');
            _map.setCharChar('】'  , '【');
            _map.setCharChar('〔'  , '〕');
            _map.setCharChar('〕'  , '〔');
            _map.setCharChar('〖'  , '〗');
            _map.setCharChar('〗'  , '〖');
            _map.setCharChar('〘'  , '〙');
            _map.setCharChar('〙'  , '〘');
            _map.setCharChar('〚'  , '〛');
            _map.setCharChar('〛'  , '〚');
            _map.setCharChar('（'  , '）');
            _map.setCharChar('）'  , '（');
            _map.setCharChar('＜'  , '＞');
            _map.setCharChar('＞'  , '＜');
            _map.setCharChar('［'  , '］');
            _map.setCharChar('］'  , '［');
            _map.setCharChar('｛'  , '｝');
            _map.setCharChar('｝'  , '｛');
            _map.setCharChar('｟'  , '｠');
            _map.setCharChar('｠'  , '｟');
            _map.setCharChar('｢'  , '｣');
            _map.setCharChar('｣'  , '｢');
        }
        
        /// <summary>
        /// Gets the mirrored character of the given one, or '\u0000' if it has none.
        /// </summary>
        public static char get(char from)
        {
            return _map.getChar(from, '\u0000');
        }
    }
}
