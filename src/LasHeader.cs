using System;
using System.IO;
using System.Text;
using MapWinGIS;

namespace LidarReader
{
    public class LasHeader
    {
        /// <summary>
        /// Matches the bytes Read consumes: 24 for signature, source, encoding and GUID, 72 for
        /// version through header size, 15 for offset through count, 20 for the five return counts,
        /// and 96 for twelve doubles, giving 227.
        /// </summary>
        internal const int LAS_HEADER_SIZE = 227;

        private byte[] _FileSignature; // [4] of ascii;
        private UInt16 _SourceID;
        private UInt16 _GlobalEncoding;
        private UInt32 _GUID1; // GUID Data1
        private UInt16 _GUID2; //Data2
        private UInt16 _GUID3; //Data3
        private byte[] _GUID4; // [8]  Data4

        private byte _VersionMajor;
        private byte _VersionMinor;
        private byte[] _SystemID; // [32]
        private byte[] _GenSoftware; // [32]
        private UInt16 _CreateDayOfYear;
        private UInt16 _CreateYear;
        private UInt16 _HeaderSize;

        private UInt32 _PointDataOffset;
        private UInt32 _NumVariableRecs;
        private byte _PtFormatID;
        private UInt16 _PtRecordLen;
        private UInt32 _Count;
        /// <summary>
        /// One count for each return number from 1 to 5, filled in order by Read.
        /// </summary>
        private UInt32[] _PtNumByReturn = new UInt32[5];

        // scale factors / offsets
        private double _XScale;
        private double _YScale;
        private double _ZScale;

        private double _XOffset;
        private double _YOffset;
        private double _ZOffset;

        // min / max:
        private double _MaxX;
        private double _MinX;
        private double _MaxY;
        private double _MinY;
        private double _MaxZ;
        private double _MinZ;

        public string FileSignature
        {
            get
            {
                // The four signature bytes are decoded as ASCII and joined into a string, and then
                // surrounding whitespace is trimmed. This getter needs Read to have run first,
                // because the byte array is only assigned there.
                ASCIIEncoding ascEncode = new ASCIIEncoding();
                Char[] chars = ascEncode.GetChars(_FileSignature);

                string sOut = "";
                foreach (Char ch in chars)
                {
                    sOut = sOut + ch;
                }
                return sOut.Trim();
            }
        }

        public UInt16 SourceID
        {
            get { return _SourceID; }
        }

        public byte VersionMajor
        {
            get { return _VersionMajor; }
        }

        public byte VersionMinor
        {
            get { return _VersionMinor; }
        }

        public UInt32 HeaderSize
        {
            get { return _HeaderSize; }
        }

        public UInt32 PointDataOffset
        {
            get { return _PointDataOffset; }
        }

        public byte PointFormatID
        {
            get { return _PtFormatID; }
        }

        public UInt16 PointRecordLength
        {
            get { return _PtRecordLen; }
        }

        public UInt32 Count
        {
            get { return _Count; }
        }

        /// <summary>
        /// Returns the field's own array rather than a copy, so any change a caller makes to it
        /// shows in this header.
        /// </summary>
        public UInt32[] PtNumByReturn
        {
            get { return _PtNumByReturn; }
        }

        public double XScale
        {
            get { return _XScale; }
        }

        public double YScale
        {
            get { return _YScale; }
        }

        public double ZScale
        {
            get { return _ZScale; }
        }

        public double XOffset
        {
            get { return _XOffset; }
        }

        public double YOffset
        {
            get { return _YOffset; }
        }

        public double ZOffset
        {
            get { return _ZOffset; }
        }

        public double MinX
        {
            get { return _MinX; }
        }

        public double MinY
        {
            get { return _MinY; }
        }

        public double MinZ
        {
            get { return _MinZ; }
        }

        public double MaxX
        {
            get { return _MaxX; }
        }

        public double MaxY
        {
            get { return _MaxY; }
        }

        public double MaxZ
        {
            get { return _MaxZ; }
        }

        public LasHeader()
        {
        }

        public void Read(BinaryReader br)
        {
            // Rewinding makes the header parse from the file start wherever the reader was left,
            // so the stream must support seeking.
            br.BaseStream.Position = 0;

            _FileSignature = br.ReadBytes(4); // [4] of ascii;
            _SourceID = br.ReadUInt16();
            _GlobalEncoding = br.ReadUInt16();
            _GUID1 = br.ReadUInt32(); // GUID Data1
            _GUID2 = br.ReadUInt16(); //Data2
            _GUID3 = br.ReadUInt16(); //Data3
            _GUID4 = br.ReadBytes(8); //GUID[4]; Data4

            _VersionMajor = br.ReadByte();
            _VersionMinor = br.ReadByte();
            _SystemID = br.ReadBytes(32); // [32]
            _GenSoftware = br.ReadBytes(32); // [32]
            _CreateDayOfYear = br.ReadUInt16();
            _CreateYear = br.ReadUInt16();
            _HeaderSize = br.ReadUInt16();

            _PointDataOffset = br.ReadUInt32();
            _NumVariableRecs = br.ReadUInt32();
            _PtFormatID = br.ReadByte();
            _PtRecordLen = br.ReadUInt16();
            _Count = br.ReadUInt32();

            // Five UInt32 values, 20 bytes in all.
            for (int i = 0; i < 5; i++)
            {
                _PtNumByReturn[i] = br.ReadUInt32();
            }

            // scale factors / offsets
            _XScale = br.ReadDouble();
            _YScale = br.ReadDouble();
            _ZScale = br.ReadDouble();

            _XOffset = br.ReadDouble();
            _YOffset = br.ReadDouble();
            _ZOffset = br.ReadDouble();

            // min / max:
            _MaxX = br.ReadDouble();
            _MinX = br.ReadDouble();
            _MaxY = br.ReadDouble();
            _MinY = br.ReadDouble();
            _MaxZ = br.ReadDouble();
            _MinZ = br.ReadDouble();

            // The check runs only after all 227 bytes have been consumed, so the reader has moved
            // past the header whether or not it passes, and the fields stay filled even when the
            // exception is thrown.
            if (_HeaderSize != LAS_HEADER_SIZE) // unexpected header size
            {
                throw new Exception("Wrong file format");
            }
        }

        /// <summary>
        /// Each raw integer is scaled and then shifted, and the result is written into the caller's
        /// PointZ. For example, x = 12345 with XScale 0.01 and XOffset 500000 gives X = 123.45 +
        /// 500000 = 500123.45.
        /// </summary>
        public void ToDoubleXYZ(int x, int y, int z, PointZ pntOut)
        {
            pntOut.X = (x * _XScale) + _XOffset;
            pntOut.Y = (y * _YScale) + _YOffset;
            pntOut.Z = (z * _ZScale) + _ZOffset;
        }
    }
}
