using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;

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
                    foreach (Match m in Regex.Matches(s, @"\((?:\\.|[^\\)])*\)"))
                        sb.Append(Unescape(m.Value.Substring(1, m.Value.Length - 2)));
                return sb.ToString();
            }
        }

        static string Unescape(string s) => Regex.Replace(s, @"\\([0-7]{1,3}|.)", m =>
            char.IsDigit(m.Groups[1].Value[0]) ? ((char)Convert.ToInt32(m.Groups[1].Value, 8)).ToString()
            : m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value);
    }
}
