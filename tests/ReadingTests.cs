/*
 * Checks the reading of LAS headers and point records against files that LasFile.Write builds in
 * each test's temporary folder. Each test reads the file back through an in-memory BinaryReader
 * and parses the header with LasHeader.Read. For points, it then seeks to PointDataOffset and
 * calls LidarPoint.ReadPoint once per record.
 */
using System;
using System.IO;
using Xunit;

namespace LidarReader.Tests
{
    /// <summary>The reading rules that every command rests on: the header and the point records.</summary>
    public class ReadingTests : TempFolderTest
    {
        /// <summary>
        /// The whole file is loaded into memory, so the returned reader holds no handle on the
        /// temporary file that Dispose deletes.
        /// </summary>
        private BinaryReader Open(byte format, ushort headerSize, params LasRecord[] points)
        {
            string path = LasFile.Write(PathOf("a.las"), format, points, headerSize);
            return new BinaryReader(new MemoryStream(File.ReadAllBytes(path)));
        }

        [Fact]
        public void HeaderFieldsLandWhereTheyBelong()
        {
            BinaryReader br = Open(0, 227, LasFile.Point(10, 20, 30, 1, 2, 2), LasFile.Point(-40, 50, 60, 2, 2, 2), LasFile.Point(70, -80, 90, 5, 5, 2));
            // The reader is left 100 bytes into the header, so the signature assertion below
            // expects Read to take the header from the start of the stream whatever the position.
            br.ReadBytes(100);
            LasHeader hdr = new LasHeader();
            hdr.Read(br);

            Assert.Equal("LASF", hdr.FileSignature);
            Assert.Equal(17, hdr.SourceID);
            Assert.Equal(1, hdr.VersionMajor);
            Assert.Equal(2, hdr.VersionMinor);
            Assert.Equal(227u, hdr.HeaderSize);
            // Expects the point records to begin right after the 227-byte header, with nothing in
            // between.
            Assert.Equal(227u, hdr.PointDataOffset);
            Assert.Equal(0, hdr.PointFormatID);
            Assert.Equal(20, hdr.PointRecordLength);
            Assert.Equal(3u, hdr.Count);
            // Return numbers 1, 2 and 5 of the three points give one count each in slots one, two
            // and five.
            Assert.Equal(new uint[] { 1, 1, 0, 0, 1 }, hdr.PtNumByReturn);
            Assert.Equal(new[] { LasFile.XScale, LasFile.YScale, LasFile.ZScale }, new[] { hdr.XScale, hdr.YScale, hdr.ZScale });
            Assert.Equal(new[] { LasFile.XOffset, LasFile.YOffset, LasFile.ZOffset }, new[] { hdr.XOffset, hdr.YOffset, hdr.ZOffset });
            // Raw X values 10, -40 and 70 give 500000.7 and 499999.6, so one raw unit is 0.01
            // here; Z's 30 to 90 giving 100.03 to 100.09 implies 0.001.
            Assert.Equal(500000.7, hdr.MaxX, 6);
            Assert.Equal(499999.6, hdr.MinX, 6);
            Assert.Equal(4000000.5, hdr.MaxY, 6);
            Assert.Equal(3999999.2, hdr.MinY, 6);
            Assert.Equal(100.09, hdr.MaxZ, 6);
            Assert.Equal(100.03, hdr.MinZ, 6);
        }

        [Fact]
        public void HeaderSizeOtherThan227IsRejected()
        {
            BinaryReader br = Open(0, 235, LasFile.Point(1, 2, 3, 1, 1, 2));

            Exception e = Assert.Throws<Exception>(() => new LasHeader().Read(br));
            Assert.Equal("Wrong file format", e.Message);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        public void TwoRecordsInARowReadForEachPointFormat(byte format)
        {
            LasRecord second = LasFile.Point(250, -300, 4500, 3, 4, 12);
            BinaryReader br = Open(format, 227, LasFile.Point(1, 2, 3, 1, 1, 2), second);
            LasHeader hdr = new LasHeader();
            hdr.Read(br);
            br.BaseStream.Seek(hdr.PointDataOffset, SeekOrigin.Begin);
            // The first record is read and dropped, so the second one checks that each format
            // moves the reader forward by exactly one record.
            new LidarPoint().ReadPoint(br, hdr);

            LidarPoint p = new LidarPoint();
            p.ReadPoint(br, hdr);

            Assert.Equal(500002.5, p.X, 6);
            Assert.Equal(3999997.0, p.Y, 6);
            Assert.Equal(104.5, p.Z, 6);
            Assert.Equal(second.Intensity, p.Intensity);
            Assert.Equal(3, p.ReturnNum);
            Assert.Equal(4, p.TotalReturns);
            Assert.Equal(LidarPoint.LasPointClassification.OverlapPoints, (LidarPoint.LasPointClassification)p.PtClass);
            Assert.Equal(second.ScanAngle, p.ScanAngle);
            Assert.Equal(second.SourceID, p.SourceID);
            // Only formats 1 and 3 carry GPS time, and only formats 2 and 3 carry colour; the
            // other formats must leave those fields at zero.
            Assert.Equal(format == 1 || format == 3 ? second.GPSTime : 0, p.GPSTime);
            bool rgb = format == 2 || format == 3;
            Assert.Equal(rgb ? new[] { second.Red, second.Green, second.Blue } : new ushort[3], new[] { p.Red, p.Green, p.Blue });
            // Ending exactly at the stream's end confirms that no bytes of the last record are
            // left unread.
            Assert.Equal(br.BaseStream.Length, br.BaseStream.Position);
        }
    }
}
