/*
 * Keeps one fixed table that pairs each listed character with its mirror-image partner, and
 * answers single-character lookups against it. The static constructor fills the shared static map
 * once, before the first call to get. After that, nothing in the class changes the map, and get is
 * the only way to read it. A lookup hands the character to the map with '\0' as the fallback, so a
 * character with no entry comes back as '\0' rather than as itself. Most entries are added
 * together with their reverse, so mirroring an already mirrored character returns the original.
 */
namespace xslfo.text
{
    using xslfo.collections;

    /// <summary>
    /// The BidiMirroring class retrieves the mirroring character for use in
    /// scanning for characters to mirror in the current reordering.
    /// </summary>
    /// <seealso cref="UBidi"/>
    /// <seealso cref="UBidi.getVisualText"/>
    /// <seealso cref="UBidi.WriteReverse"/>
    public class BidiMirroring
    {
        /// <summary>
        /// A private instance of a GenericMap of all of the mirroring characters.
        ///
        /// This http://www.unicode.org/Public/UNIDATA/BidiMirroring.txt
        /// </summary>
        private static GenericMap _map;

        /// <summary>
        /// A private constructor
        /// </summary>
        private BidiMirroring()
        {
        }

        /// <summary>
        /// Static constructor to set up bidirectional mirroring character map.
        /// </summary>
        static BidiMirroring()
        {
            // The runtime runs this static constructor once, before get is first used. So every
            // lookup sees the fully built table, and get never reaches an unassigned map from
            // inside this class. Adding or removing a pair here changes the output of every later
            // call to get.
            _map = new GenericMap();
            // Keys are added in ascending code-point order, starting with the ASCII brackets.
            // Usually a key sits right beside its partner: '(' maps to ')' here, and ')' maps back
            // to '(' on the next line, so get(get('(')) yields '(' again.
            _map.Add('(', ')');
            _map.Add(')', '(');
            _map.Add('<', '>');
            _map.Add('>', '<');
            _map.Add('[', ']');
            _map.Add(']', '[');
            _map.Add('{', '}');
            _map.Add('}', '{');
            _map.Add('\u00AB', '\u00BB');
            _map.Add('\u00BB', '\u00AB');
            _map.Add('\u2039', '\u203A');
            _map.Add('\u203A', '\u2039');
            _map.Add('\u2045', '\u2046');
            _map.Add('\u2046', '\u2045');
            _map.Add('\u207D', '\u207E');
            _map.Add('\u207E', '\u207D');
            _map.Add('\u208D', '\u208E');
            _map.Add('\u208E', '\u208D');
            _map.Add('\u2208', '\u220B');
            _map.Add('\u2209', '\u220C');
            _map.Add('\u220A', '\u220D');
            _map.Add('\u220B', '\u2208');
            _map.Add('\u220C', '\u2209');
            _map.Add('\u220D', '\u220A');
            _map.Add('\u2215', '\u29F5');
            _map.Add('\u223C', '\u223D');
            _map.Add('\u223D', '\u223C');
            _map.Add('\u2243', '\u22CD');
            _map.Add('\u2252', '\u2253');
            _map.Add('\u2253', '\u2252');
            _map.Add('\u2254', '\u2255');
            _map.Add('\u2255', '\u2254');
            _map.Add('\u2264', '\u2265');
            _map.Add('\u2265', '\u2264');
            _map.Add('\u2266', '\u2267');
            _map.Add('\u2267', '\u2266');
            _map.Add('\u2268', '\u2269');
            _map.Add('\u2269', '\u2268');
            _map.Add('\u226A', '\u226B');
            _map.Add('\u226B', '\u226A');
            _map.Add('\u226E', '\u226F');
            _map.Add('\u226F', '\u226E');
            _map.Add('\u2270', '\u2271');
            _map.Add('\u2271', '\u2270');
            _map.Add('\u2272', '\u2273');
            _map.Add('\u2273', '\u2272');
            _map.Add('\u2274', '\u2275');
            _map.Add('\u2275', '\u2274');
            _map.Add('\u2276', '\u2277');
            _map.Add('\u2277', '\u2276');
            _map.Add('\u2278', '\u2279');
            _map.Add('\u2279', '\u2278');
            _map.Add('\u227A', '\u227B');
            _map.Add('\u227B', '\u227A');
            _map.Add('\u227C', '\u227D');
            _map.Add('\u227D', '\u227C');
            _map.Add('\u227E', '\u227F');
            _map.Add('\u227F', '\u227E');
            _map.Add('\u2280', '\u2281');
            _map.Add('\u2281', '\u2280');
            _map.Add('\u2282', '\u2283');
            _map.Add('\u2283', '\u2282');
            _map.Add('\u2284', '\u2285');
            _map.Add('\u2285', '\u2284');
            _map.Add('\u2286', '\u2287');
            _map.Add('\u2287', '\u2286');
            _map.Add('\u2288', '\u2289');
            _map.Add('\u2289', '\u2288');
            _map.Add('\u228A', '\u228B');
            _map.Add('\u228B', '\u228A');
            _map.Add('\u228F', '\u2290');
            _map.Add('\u2290', '\u228F');
            _map.Add('\u2291', '\u2292');
            _map.Add('\u2292', '\u2291');
            _map.Add('\u2298', '\u29B8');
            _map.Add('\u22A2', '\u22A3');
            _map.Add('\u22A3', '\u22A2');
            _map.Add('\u22A6', '\u2ADE');
            _map.Add('\u22A8', '\u2AE4');
            _map.Add('\u22A9', '\u2AE3');
            _map.Add('\u22AB', '\u2AE5');
            _map.Add('\u22B0', '\u22B1');
            _map.Add('\u22B1', '\u22B0');
            _map.Add('\u22B2', '\u22B3');
            _map.Add('\u22B3', '\u22B2');
            _map.Add('\u22B4', '\u22B5');
            _map.Add('\u22B5', '\u22B4');
            _map.Add('\u22B6', '\u22B7');
            _map.Add('\u22B7', '\u22B6');
            _map.Add('\u22C9', '\u22CA');
            _map.Add('\u22CA', '\u22C9');
            _map.Add('\u22CB', '\u22CC');
            _map.Add('\u22CC', '\u22CB');
            _map.Add('\u22CD', '\u2243');
            _map.Add('\u22D0', '\u22D1');
            _map.Add('\u22D1', '\u22D0');
            _map.Add('\u22D6', '\u22D7');
            _map.Add('\u22D7', '\u22D6');
            _map.Add('\u22D8', '\u22D9');
            _map.Add('\u22D9', '\u22D8');
            _map.Add('\u22DA', '\u22DB');
            _map.Add('\u22DB', '\u22DA');
            _map.Add('\u22DC', '\u22DD');
            _map.Add('\u22DD', '\u22DC');
            _map.Add('\u22DE', '\u22DF');
            _map.Add('\u22DF', '\u22DE');
            _map.Add('\u22E0', '\u22E1');
            _map.Add('\u22E1', '\u22E0');
            _map.Add('\u22E2', '\u22E3');
            _map.Add('\u22E3', '\u22E2');
            _map.Add('\u22E4', '\u22E5');
            _map.Add('\u22E5', '\u22E4');
            _map.Add('\u22E6', '\u22E7');
            _map.Add('\u22E7', '\u22E6');
            _map.Add('\u22E8', '\u22E9');
            _map.Add('\u22E9', '\u22E8');
            _map.Add('\u22EA', '\u22EB');
            _map.Add('\u22EB', '\u22EA');
            _map.Add('\u22EC', '\u22ED');
            _map.Add('\u22ED', '\u22EC');
            _map.Add('\u22F0', '\u22F1');
            _map.Add('\u22F1', '\u22F0');
            _map.Add('\u22F2', '\u22FA');
            _map.Add('\u22F3', '\u22FB');
            _map.Add('\u22F4', '\u22FC');
            _map.Add('\u22F6', '\u22FD');
            _map.Add('\u22F7', '\u22FE');
            _map.Add('\u22FA', '\u22F2');
            _map.Add('\u22FB', '\u22F3');
            _map.Add('\u22FC', '\u22F4');
            _map.Add('\u22FD', '\u22F6');
            _map.Add('\u22FE', '\u22F7');
            _map.Add('\u2308', '\u2309');
            _map.Add('\u2309', '\u2308');
            _map.Add('\u230A', '\u230B');
            _map.Add('\u230B', '\u230A');
            _map.Add('\u2329', '\u232A');
            _map.Add('\u232A', '\u2329');
            _map.Add('\u2768', '\u2769');
            _map.Add('\u2769', '\u2768');
            _map.Add('\u276A', '\u276B');
            _map.Add('\u276B', '\u276A');
            _map.Add('\u276C', '\u276D');
            _map.Add('\u276D', '\u276C');
            _map.Add('\u276E', '\u276F');
            _map.Add('\u276F', '\u276E');
            _map.Add('\u2770', '\u2771');
            _map.Add('\u2771', '\u2770');
            _map.Add('\u2772', '\u2773');
            _map.Add('\u2773', '\u2772');
            _map.Add('\u2774', '\u2775');
            _map.Add('\u2775', '\u2774');
            _map.Add('\u27D5', '\u27D6');
            _map.Add('\u27D6', '\u27D5');
            _map.Add('\u27DD', '\u27DE');
            _map.Add('\u27DE', '\u27DD');
            _map.Add('\u27E2', '\u27E3');
            _map.Add('\u27E3', '\u27E2');
            _map.Add('\u27E4', '\u27E5');
            _map.Add('\u27E5', '\u27E4');
            _map.Add('\u27E6', '\u27E7');
            _map.Add('\u27E7', '\u27E6');
            _map.Add('\u27E8', '\u27E9');
            _map.Add('\u27E9', '\u27E8');
            _map.Add('\u27EA', '\u27EB');
            _map.Add('\u27EB', '\u27EA');
            _map.Add('\u2983', '\u2984');
            _map.Add('\u2984', '\u2983');
            _map.Add('\u2985', '\u2986');
            _map.Add('\u2986', '\u2985');
            _map.Add('\u2987', '\u2988');
            _map.Add('\u2988', '\u2987');
            _map.Add('\u2989', '\u298A');
            _map.Add('\u298A', '\u2989');
            _map.Add('\u298B', '\u298C');
            _map.Add('\u298C', '\u298B');
            _map.Add('\u298D', '\u2990');
            _map.Add('\u298E', '\u298F');
            _map.Add('\u298F', '\u298E');
            _map.Add('\u2990', '\u298D');
            _map.Add('\u2991', '\u2992');
            _map.Add('\u2992', '\u2991');
            _map.Add('\u2993', '\u2994');
            _map.Add('\u2994', '\u2993');
            _map.Add('\u2995', '\u2996');
            _map.Add('\u2996', '\u2995');
            _map.Add('\u2997', '\u2998');
            _map.Add('\u2998', '\u2997');
            _map.Add('\u29B8', '\u2298');
            _map.Add('\u29C0', '\u29C1');
            _map.Add('\u29C1', '\u29C0');
            _map.Add('\u29C4', '\u29C5');
            _map.Add('\u29C5', '\u29C4');
            _map.Add('\u29CF', '\u29D0');
            _map.Add('\u29D0', '\u29CF');
            _map.Add('\u29D1', '\u29D2');
            _map.Add('\u29D2', '\u29D1');
            _map.Add('\u29D4', '\u29D5');
            _map.Add('\u29D5', '\u29D4');
            _map.Add('\u29D8', '\u29D9');
            _map.Add('\u29D9', '\u29D8');
            _map.Add('\u29DA', '\u29DB');
            _map.Add('\u29DB', '\u29DA');
            _map.Add('\u29F5', '\u2215');
            _map.Add('\u29F8', '\u29F9');
            _map.Add('\u29F9', '\u29F8');
            _map.Add('\u29FC', '\u29FD');
            _map.Add('\u29FD', '\u29FC');
            _map.Add('\u2A2B', '\u2A2C');
            _map.Add('\u2A2C', '\u2A2B');
            _map.Add('\u2A2D', '\u2A2E');
            _map.Add('\u2A2E', '\u2A2D');
            _map.Add('\u2A34', '\u2A35');
            _map.Add('\u2A35', '\u2A34');
            _map.Add('\u2A3C', '\u2A3D');
            _map.Add('\u2A3D', '\u2A3C');
            _map.Add('\u2A64', '\u2A65');
            _map.Add('\u2A65', '\u2A64');
            _map.Add('\u2A79', '\u2A7A');
            _map.Add('\u2A7A', '\u2A79');
            _map.Add('\u2A7D', '\u2A7E');
            _map.Add('\u2A7E', '\u2A7D');
            _map.Add('\u2A7F', '\u2A80');
            _map.Add('\u2A80', '\u2A7F');
            _map.Add('\u2A81', '\u2A82');
            _map.Add('\u2A82', '\u2A81');
            _map.Add('\u2A83', '\u2A84');
            _map.Add('\u2A84', '\u2A83');
            _map.Add('\u2A8B', '\u2A8C');
            _map.Add('\u2A8C', '\u2A8B');
            _map.Add('\u2A91', '\u2A92');
            _map.Add('\u2A92', '\u2A91');
            _map.Add('\u2A93', '\u2A94');
            _map.Add('\u2A94', '\u2A93');
            _map.Add('\u2A95', '\u2A96');
            _map.Add('\u2A96', '\u2A95');
            _map.Add('\u2A97', '\u2A98');
            _map.Add('\u2A98', '\u2A97');
            _map.Add('\u2A99', '\u2A9A');
            _map.Add('\u2A9A', '\u2A99');
            _map.Add('\u2A9B', '\u2A9C');
            _map.Add('\u2A9C', '\u2A9B');
            _map.Add('\u2AA1', '\u2AA2');
            _map.Add('\u2AA2', '\u2AA1');
            _map.Add('\u2AA6', '\u2AA7');
            _map.Add('\u2AA7', '\u2AA6');
            _map.Add('\u2AA8', '\u2AA9');
            _map.Add('\u2AA9', '\u2AA8');
            _map.Add('\u2AAA', '\u2AAB');
            _map.Add('\u2AAB', '\u2AAA');
            _map.Add('\u2AAC', '\u2AAD');
            _map.Add('\u2AAD', '\u2AAC');
            _map.Add('\u2AAF', '\u2AB0');
            _map.Add('\u2AB0', '\u2AAF');
            _map.Add('\u2AB3', '\u2AB4');
            _map.Add('\u2AB4', '\u2AB3');
            _map.Add('\u2ABB', '\u2ABC');
            _map.Add('\u2ABC', '\u2ABB');
            _map.Add('\u2ABD', '\u2ABE');
            _map.Add('\u2ABE', '\u2ABD');
            _map.Add('\u2ABF', '\u2AC0');
            _map.Add('\u2AC0', '\u2ABF');
            _map.Add('\u2AC1', '\u2AC2');
            _map.Add('\u2AC2', '\u2AC1');
            _map.Add('\u2AC3', '\u2AC4');
            _map.Add('\u2AC4', '\u2AC3');
            _map.Add('\u2AC5', '\u2AC6');
            _map.Add('\u2AC6', '\u2AC5');
            _map.Add('\u2ACD', '\u2ACE');
            _map.Add('\u2ACE', '\u2ACD');
            _map.Add('\u2ACF', '\u2AD0');
            _map.Add('\u2AD0', '\u2ACF');
            _map.Add('\u2AD1', '\u2AD2');
            _map.Add('\u2AD2', '\u2AD1');
            _map.Add('\u2AD3', '\u2AD4');
            _map.Add('\u2AD4', '\u2AD3');
            _map.Add('\u2AD5', '\u2AD6');
            _map.Add('\u2AD6', '\u2AD5');
            _map.Add('\u2ADE', '\u22A6');
            _map.Add('\u2AE3', '\u22A9');
            _map.Add('\u2AE4', '\u22A8');
            _map.Add('\u2AE5', '\u22AB');
            _map.Add('\u2AEC', '\u2AED');
            _map.Add('\u2AED', '\u2AEC');
            _map.Add('\u2AF7', '\u2AF8');
            _map.Add('\u2AF8', '\u2AF7');
            _map.Add('\u2AF9', '\u2AFA');
            _map.Add('\u2AFA', '\u2AF9');
            // From here to the end, each key is followed on the next line by its partner's entry,
            // so every remaining pair occupies two consecutive lines.
            _map.Add('\u3008', '\u3009');
            _map.Add('\u3009', '\u3008');
            _map.Add('\u300A', '\u300B');
            _map.Add('\u300B', '\u300A');
            _map.Add('\u300C', '\u300D');
            _map.Add('\u300D', '\u300C');
            _map.Add('\u300E', '\u300F');
            _map.Add('\u300F', '\u300E');
            _map.Add('\u3010', '\u3011');
            _map.Add('\u3011', '\u3010');
            _map.Add('\u3014', '\u3015');
            _map.Add('\u3015', '\u3014');
            _map.Add('\u3016', '\u3017');
            _map.Add('\u3017', '\u3016');
            _map.Add('\u3018', '\u3019');
            _map.Add('\u3019', '\u3018');
            _map.Add('\u301A', '\u301B');
            _map.Add('\u301B', '\u301A');
            _map.Add('\uFF08', '\uFF09');
            _map.Add('\uFF09', '\uFF08');
            _map.Add('\uFF1C', '\uFF1E');
            _map.Add('\uFF1E', '\uFF1C');
            _map.Add('\uFF3B', '\uFF3D');
            _map.Add('\uFF3D', '\uFF3B');
            _map.Add('\uFF5B', '\uFF5D');
            _map.Add('\uFF5D', '\uFF5B');
            _map.Add('\uFF5F', '\uFF60');
            _map.Add('\uFF60', '\uFF5F');
            _map.Add('\uFF62', '\uFF63');
            _map.Add('\uFF63', '\uFF62');
        }

        /// <summary>
        /// Returns the mirroring character for use in scanning for
        /// characters to mirror in the current reordering. Returns zero if
        /// there is no mirroring character.
        /// </summary>
        public static char get(char from)
        {
            // getChar receives '\0' as the value to return for a missing key. A character without
            // an entry, such as a letter or a digit, therefore comes back as '\0', not as itself.
            // A caller that wants such text unchanged must check for '\0' and keep its input. For
            // example, get('a') yields '\0', while get('[') yields ']'. The class only reads the
            // map here and never writes to it after the static constructor.
            return _map.getChar(from, '\0');
        }

    }

}
