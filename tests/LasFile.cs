/*
 * Builds LAS test files in the header and point-record layout of the LAS 1.x format. Point derives
 * every attribute from x, y and z, so tests can predict each value. Write lays down a fixed
 * 227-byte header, computes return counts and extents from the records, then writes the records in
 * point data formats 0 to 3.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace LidarReader.Tests
{
    /// <summary>One point record as stored in the file: raw integers and the flag byte.</summary>
    internal class LasRecord
    {
        /// <summary>
        /// These are raw stored integers. The real-world value is raw × scale + offset.
        /// </summary>
        public int X, Y, Z;
        public ushort Intensity;
        public byte Flags;
        public byte Class;
        public sbyte ScanAngle;
        public ushort SourceID;
        public double GPSTime;
        public ushort Red, Green, Blue;

        /// <summary>
        /// The low three bits hold the return number. Point stores the total in bits 3 to 5.
        /// </summary>
        public int ReturnNum { get { return Flags & 7; } }
    }

    /// <summary>Writes LAS 1.x files byte by byte, as the format lays them out.</summary>
    internal static class LasFile
    {
        public const double XScale = 0.01, YScale = 0.01, ZScale = 0.001;
        public const double XOffset = 500000, YOffset = 4000000, ZOffset = 100;

        /// <summary>
        /// The derived fields wrap at their type's bounds. For x = -100, Intensity is (ushort)(-93)
        /// = 65443, and for x = 100, ScanAngle is -10.
        /// </summary>
        public static LasRecord Point(int x, int y, int z, int returnNum, int totalReturns, byte cls)
        {
            return new LasRecord
            {
                X = x, Y = y, Z = z, Class = cls,
                Flags = (byte)(returnNum | (totalReturns << 3)),
                Intensity = (ushort)(x + 7), ScanAngle = (sbyte)-(x % 90), SourceID = (ushort)(y + 3),
                GPSTime = 1000.25 + x, Red = (ushort)(x + 1), Green = (ushort)(y + 2), Blue = (ushort)(z + 3)
            };
        }

        public static string Write(string path, byte format, IList<LasRecord> points, ushort headerSize = 227)
        {
            // Format 0 records are 20 bytes. Format 1 adds 8 for GPS time, 2 adds 6 for RGB and 3
            // adds both, for 34.
            bool gps = format == 1 || format == 3, rgb = format == 2 || format == 3;
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                w.Write(Encoding.ASCII.GetBytes("LASF"));
                w.Write((ushort)17);            // source ID
                w.Write((ushort)0);             // global encoding
                w.Write(new byte[16]);          // GUID
                // These are the version major and minor numbers, 1.2.
                w.Write((byte)1);
                w.Write((byte)2);
                w.Write(new byte[64]);          // system ID and generating software
                w.Write((ushort)100);
                w.Write((ushort)2026);
                // The header-size field can be made to differ from the 227 bytes actually written
                // before the points, which always start at 227.
                w.Write(headerSize);
                w.Write((uint)227);             // point data offset
                w.Write((uint)0);               // variable length records
                w.Write(format);
                w.Write((ushort)(20 + (gps ? 8 : 0) + (rgb ? 6 : 0)));
                w.Write((uint)points.Count);
                // Only return numbers 1 to 5 are counted. A point with return 0, such as 0 of 0,
                // is counted in none.
                for (int r = 1; r <= 5; r++)
                {
                    w.Write((uint)points.Count(p => p.ReturnNum == r));
                }
                foreach (double d in new[] { XScale, YScale, ZScale, XOffset, YOffset, ZOffset })
                {
                    w.Write(d);
                }
                // Extents are written as max then min for X, Y and Z in real-world units. Max and
                // Min throw on an empty list, so at least one point is required.
                w.Write(points.Max(p => p.X) * XScale + XOffset);
                w.Write(points.Min(p => p.X) * XScale + XOffset);
                w.Write(points.Max(p => p.Y) * YScale + YOffset);
                w.Write(points.Min(p => p.Y) * YScale + YOffset);
                w.Write(points.Max(p => p.Z) * ZScale + ZOffset);
                w.Write(points.Min(p => p.Z) * ZScale + ZOffset);
                foreach (LasRecord p in points)
                {
                    w.Write(p.X);
                    w.Write(p.Y);
                    w.Write(p.Z);
                    w.Write(p.Intensity);
                    w.Write(p.Flags);
                    w.Write(p.Class);
                    w.Write(p.ScanAngle);
                    w.Write((byte)0);           // user data
                    w.Write(p.SourceID);
                    if (gps)
                    {
                        w.Write(p.GPSTime);
                    }
                    if (rgb)
                    {
                        w.Write(p.Red);
                        w.Write(p.Green);
                        w.Write(p.Blue);
                    }
                }
            }
            return path;
        }
    }
}
