using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

// The library keeps process-wide state (fonts, licence, logger), so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ibex4.Tests
{
    /// <summary>Reads what a test needs from a PDF: its objects, pages and the text in its content streams.</summary>
    public class Pdf
    {
        public readonly byte[] Bytes;
        public readonly string Raw;

        public Pdf(byte[] bytes)
        {
            Bytes = bytes;
            Raw = Encoding.GetEncoding("ISO-8859-1").GetString(bytes);
        }

        public static Pdf Load(string path) => new Pdf(File.ReadAllBytes(path));

        /// <summary>Generates fo through doc (a new FODocument by default) into memory and reads the PDF.</summary>
        public static Pdf Generate(string fo, ibex4.FODocument doc = null)
        {
            var pdf = new MemoryStream();
            (doc ?? new ibex4.FODocument()).generate(new MemoryStream(Encoding.UTF8.GetBytes(fo)), pdf, false);
            return new Pdf(pdf.ToArray());
        }

        public int PageCount => Regex.Matches(Raw, @"/Type\s*/Page(?![s\w])").Count;

        /// <summary>Each stream's data, inflated where it is FlateDecode.</summary>
        public IEnumerable<string> Streams()
        {
            foreach (Match m in Regex.Matches(Raw, @"<<((?:(?!>>\s*stream).)*?)>>\s*stream\r?\n", RegexOptions.Singleline))
            {
                int start = m.Index + m.Length;
                int end = Raw.IndexOf("endstream", start, StringComparison.Ordinal);
                if (end < 0) continue;
                var data = new byte[end - start];
                Array.Copy(Bytes, start, data, 0, data.Length);
                if (m.Groups[1].Value.Contains("/FlateDecode"))
                    data = Inflate(data);
                yield return Encoding.GetEncoding("ISO-8859-1").GetString(data);
            }
        }

        public static byte[] Inflate(byte[] data)
        {
            var output = new MemoryStream();
            try
            {
                using (var z = new DeflateStream(new MemoryStream(data, 2, data.Length - 2), CompressionMode.Decompress))
                    z.CopyTo(output);
            }
            catch (InvalidDataException) { }
            return output.ToArray();
        }

        /// <summary>The literal strings shown by Tj and TJ in every content stream, in order.</summary>
        public string Text
        {
            get
            {
                var sb = new StringBuilder();
                foreach (string s in Streams())
                    foreach (string shown in Shown(s))
                        sb.Append(shown);
                return sb.ToString();
            }
        }

        /// <summary>The hex strings (Identity-H) shown in every content stream, decoded through the
        /// ToUnicode CMap of the font that the last Tf selected; word gaps are TJ numbers, so no spaces.</summary>
        public string HexText
        {
            get
            {
                var sb = new StringBuilder();
                foreach (string s in ContentStreams())
                {
                    Dictionary<int, char> map = null;
                    foreach (Match m in Regex.Matches(s, @"/([^\s/]+)\s+[\d.]+\s+Tf|<([0-9A-F]+)>"))
                        if (m.Groups[1].Success) map = ToUnicode(m.Groups[1].Value);
                        else if (map != null)
                            for (int i = 0; i + 4 <= m.Groups[2].Length; i += 4)
                                if (map.TryGetValue(Convert.ToInt32(m.Groups[2].Value.Substring(i, 4), 16), out char c)) sb.Append(c);
                }
                return sb.ToString();
            }
        }

        /// <summary>The inflated content streams of the pages (quicker than Streams() where a whole font is embedded).</summary>
        public IEnumerable<string> ContentStreams() => Regex.Matches(Raw, @"/Contents\s*(\d+) 0 R").Cast<Match>().Select(m => StreamOf(Object(int.Parse(m.Groups[1].Value))));

        /// <summary>The bfchar entries of the ToUnicode CMap of the font resource named name (null if none).</summary>
        public Dictionary<int, char> ToUnicode(string name)
        {
            Match font = Regex.Match(Raw, "/" + Regex.Escape(name) + @"\s+(\d+) 0 R");
            Match cmap = font.Success ? Regex.Match(Object(int.Parse(font.Groups[1].Value)), @"/ToUnicode (\d+) 0 R") : font;
            if (!cmap.Success) return null;
            var map = new Dictionary<int, char>();
            foreach (Match m in Regex.Matches(StreamOf(Object(int.Parse(cmap.Groups[1].Value))), @"<([0-9A-F]{4})> <([0-9A-F]{4})>"))
                map[Convert.ToInt32(m.Groups[1].Value, 16)] = (char)Convert.ToInt32(m.Groups[2].Value, 16);
            return map;
        }

        /// <summary>The body of object n (between "n 0 obj" and its endobj).</summary>
        public string Object(int n)
        {
            Match m = Regex.Match(Raw, @"(?<!\d)" + n + @" 0 obj\b");
            int start = m.Index + m.Length, end = Raw.IndexOf("endobj", start, StringComparison.Ordinal);
            int stream = Raw.IndexOf("stream", start, StringComparison.Ordinal);
            if (stream >= 0 && stream < end) end = Raw.IndexOf("endobj", Raw.IndexOf("endstream", stream, StringComparison.Ordinal), StringComparison.Ordinal);
            return Raw.Substring(start, end - start);
        }

        /// <summary>For each page in page-tree order, the literal strings its content stream and its
        /// form XObjects show, in the order they are written.</summary>
        public List<List<string>> PageStrings()
        {
            var pages = new List<List<string>>();
            var todo = new List<int> { int.Parse(Regex.Match(Object(int.Parse(Regex.Match(Raw, @"/Root (\d+) 0 R").Groups[1].Value)), @"/Pages (\d+) 0 R").Groups[1].Value) };
            while (todo.Count > 0)
            {
                string o = Object(todo[0]);
                todo.RemoveAt(0);
                Match kids = Regex.Match(o, @"/Kids\s*\[([^\]]*)\]");
                if (kids.Success) { todo.InsertRange(0, Regex.Matches(kids.Groups[1].Value, @"(\d+) 0 R").Cast<Match>().Select(k => int.Parse(k.Groups[1].Value))); continue; }
                var refs = Regex.Matches(Regex.Match(o, @"/Contents\s*(\[[^\]]*\]|\d+ 0 R)").Value + Regex.Match(o, @"/XObject\s*<<[^>]*>>").Value, @"(\d+) 0 R");
                var shown = new List<string>();
                foreach (Match r in refs)
                    shown.AddRange(Shown(StreamOf(Object(int.Parse(r.Groups[1].Value)))));
                pages.Add(shown);
            }
            return pages;
        }

        /// <summary>The (inflated) data of a stream object's body.</summary>
        public static string StreamOf(string body)
        {
            Match m = Regex.Match(body, @"stream\r?\n");
            if (!m.Success) return "";
            var enc = Encoding.GetEncoding("ISO-8859-1");
            byte[] data = enc.GetBytes(body.Substring(m.Index + m.Length, body.LastIndexOf("endstream", StringComparison.Ordinal) - m.Index - m.Length));
            return enc.GetString(body.Contains("/FlateDecode") ? Inflate(data) : data);
        }

        /// <summary>The literal strings of a content stream, unescaped, in order.</summary>
        static IEnumerable<string> Shown(string stream) =>
            Regex.Matches(stream, @"\((?:\\.|[^\\)])*\)").Cast<Match>().Select(m => Unescape(m.Value.Substring(1, m.Value.Length - 2)));

        static string Unescape(string s) => Regex.Replace(s, @"\\([0-7]{1,3}|.)", m =>
            char.IsDigit(m.Groups[1].Value[0]) ? ((char)Convert.ToInt32(m.Groups[1].Value, 8)).ToString()
            : m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value);
    }
}
