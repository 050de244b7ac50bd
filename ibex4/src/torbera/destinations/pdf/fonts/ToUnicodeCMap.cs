/*
 * Generates the text of a ToUnicode CMap stream from a Mappings object. createContent first clears
 * the content, then writes the fixed PostScript header, the CIDSystemInfo dictionary and CMap name
 * taken from the CMapName, a single two-byte codespace range, the mappings in bfchar blocks, and
 * the closing lines, in the order the CMap program needs them. Every line goes through addLine,
 * which appends a Bytes.CR terminator. Mappings are visited in the order of the new-index iterator
 * and flushed in blocks of at most 100.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Text;
using torbera.fonts;
using xslfo.collections;
using xslfo.utils.helpers;

namespace torbera.destinations.pdf.fonts
{
    /**
    <P>A ToUnicodeCMap wraps (in a way) the existing pdf CMap class with functionality that
    represents the passed in Mappings object.</P>
*/

    internal class ToUnicodeCMap : PDFDictionaryWithStream, ICloneable
    {
        /// <summary>
        /// Caps each beginbfchar block: 250 mappings come out as blocks of 100, 100 and 50.
        /// </summary>
        private const int MAX_MAPPINGS_IN_ONE_GROUP = 100;

        public ToUnicodeCMap() : base(0)
        {
        }

        public void addLine(string str)
        {
            append(str);
            append(Bytes.CR);
        }

        public void addLine(StringBuilder str)
        {
            append(str.ToString());
            append(Bytes.CR);
        }

        public void createContent(Mappings mappings, CMapName name)
        {
            // Without clearing, a second call would append a second CMap after the first.
            initContent(); // clears out all old rubbish, just to make sure
            addLine("/CIDInit /ProcSet findresource begin");
            addLine("12 dict begin");
            addLine("begincmap");

            addLine("/CIDSystemInfo");
            StringBuilder tmp = new StringBuilder();

            // << /Registry (Emphasis) /Ordering (Clipboard1) /Supplement 0 >> def
            tmp.Append("<< /Registry (").Append(CMapName.registry_).Append(") /Ordering (").Append(name.getOrdering()).
                Append(") /Supplement ").Append(name.supplement_).Append(" >> def");
            addLine(tmp);

            // /CMapName /Emphasis.Clipboard1.3 def
            tmp.Length = 0;
            tmp.Append("/CMapName /").Append(name.getFullName()).Append(" def");
            addLine(tmp);
            addLine("/CMapType 2 def");
            addLine("1 begincodespacerange");
            // The range <0000> <FFFF> declares every code as two bytes wide.
            addLine("<0000> <FFFF>");
            addLine("endcodespacerange");

            IEnumerator iter = mappings.getNewIndexIterator();
            GenericList sub = new GenericList(MAX_MAPPINGS_IN_ONE_GROUP);
            // Each mapping is looked up by the new index the iterator yields; the list is flushed
            // as soon as it reaches the cap and then cleared for reuse.
            while (iter.MoveNext())
            {
                Mapping map = mappings.getMappingFromNewIndex(IntHelper.intFromObject(iter.Current));
                sub.Add(map);
                if (sub.Count >= MAX_MAPPINGS_IN_ONE_GROUP)
                {
                    outputBfGroup(sub);
                    sub.Clear();
                }
            }
            // Flushes the remainder; with an exact multiple of 100 the list is already empty, and
            // with no mappings at all no bfchar block is written.
            if (sub.Count > 0)
            {
                outputBfGroup(sub);
            }
            addLine("endcmap");

            // CMapName currentdict /CMap defineresource pop
            addLine("CMapName currentdict /CMap defineresource pop");
            addLine("end");
            addLine("end");
        }

        /// <summary>
        /// The count on the beginbfchar line is taken from the list itself, so it always equals the
        /// number of entry lines that follow; each entry pairs a mapping's new glyph index with its
        /// Unicode value, both formatted by CharUtils.expandcharCode.
        /// </summary>
        protected void outputBfGroup(GenericList group)
        {
            if (group == null || group.Count == 0)
                return;

            int groupsize = group.Count;

            StringBuilder tmp = new StringBuilder();
            tmp.Append(groupsize).Append(" beginbfchar");
            addLine(tmp);

            for (int i = 0; i < groupsize; i++)
            {
                Mapping map = (Mapping) group[i];
                tmp.Length = 0;
                tmp.Append("<").Append(CharUtils.expandcharCode(map.newGlyphIndex)).Append("> <").Append(
                    CharUtils.expandcharCode(map.unicode)).Append(">");
                addLine(tmp);
            }
            addLine("endbfchar");
        }

        public override Object Clone()
        {
            return base.Clone();
        }
    }
}
