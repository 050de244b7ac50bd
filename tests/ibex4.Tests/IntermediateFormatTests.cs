/*
 * Round-trips values through two binary formats: the intermediate file, written by
 * IntermediateFormatWriter and read by IntermediateFormatReader, and the
 * IbexBinaryWriter/IbexBinaryReader pair over a MemoryStream. Each test writes a known sequence
 * and reads it back. It checks both the values and that every read ends exactly where the written
 * data for that value ended.
 */
using System.IO;
using ibex4.destinations.pdf;
using ibex4.intermediateformat;
using ibex4.io;
using Xunit;

namespace ibex4.Tests
{
    /// <summary>The intermediate file and the layout cache read back what was written to them.</summary>
    public class IntermediateFormatTests
    {
        [Fact]
        public void IntermediateFileReadsBackEachRecordFromItsHeaderOffset()
        {
            string file = Path.GetTempFileName();
            var w = new IntermediateFormatWriter(file);
            // Edge values: zero, negative, values around 127 and 128, both int extremes, null, the
            // empty string, and non-ASCII text including a character outside the Basic
            // Multilingual Plane.
            object[] records = { 0, -1, 127, 128, int.MaxValue, int.MinValue, null, "", "ascii", "héllo € 中文 😀" };
            var offsets = new long[records.Length];
            for (int i = 0; i < records.Length; i++)
            {
                offsets[i] = w.getCurrentPosition();
                if (records[i] is int n) w.writeInt(n); else w.writeString((string)records[i]);
            }
            long end = w.getCurrentPosition();
            w.close();
            var r = new IntermediateFormatReader(file);
            // Reading backwards and seeking each time shows that every record can be read from its
            // offset alone.
            for (int i = records.Length - 1; i >= 0; i--)
            {
                r.seekFromBeginning(offsets[i]);
                Assert.Equal(records[i], records[i] is int ? r.readInt() : (object)r.readString());
                // The position after a read must be the next record's offset, or the end for the
                // last one.
                Assert.Equal(i + 1 < records.Length ? offsets[i + 1] : end, r.getCurrentPosition());
            }
            r.close();
            // The file holds nothing beyond the last record.
            Assert.Equal(end, new FileInfo(file).Length);
            File.Delete(file);
        }

        [Fact]
        public void LayoutCacheReadsBackWhatWasWritten()
        {
            var m = new MemoryStream();
            var w = new IbexBinaryWriter(m);
            // null and the empty string are written separately, so the reader must tell them
            // apart.
            w.WriteInt32(-7); w.WriteString(null); w.WriteString(""); w.WriteString("é€"); w.WriteSingle(1.5f); w.WriteBool(true);
            w.writeTransform(new Transform(1, 2, 3, 4, 5.5f, -6));
            w.Flush();
            m.Position = 0;
            var r = new IbexBinaryReader(m);
            Assert.Equal(-7, r.ReadInt32());
            Assert.Null(r.ReadString());
            Assert.Equal("", r.ReadString());
            Assert.Equal("é€", r.ReadString());
            Assert.Equal(1.5f, r.ReadSingle());
            Assert.True(r.ReadBoolean());
            // readTransform fills an existing Transform, so a zeroed one is passed in.
            var t = new Transform(0, 0, 0, 0, 0, 0);
            r.readTransform(t);
            Assert.Equal(new[] { 1f, 2, 3, 4, 5.5f, -6 }, new[] { t.m11, t.m12, t.m21, t.m22, t.dx, t.dy });
            Assert.Equal(m.Length, m.Position);
        }
    }
}
