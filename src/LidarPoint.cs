using System.IO;

namespace LidarReader
{
    /// <summary>
    /// One LAS point record, decoded from the reader's current position. The coordinates are kept
    /// scaled through the header, and the other fields are kept raw.
    /// </summary>
    public class LidarPoint
    {
        #region Classes

        /// <summary>
        /// Classifies a point
        /// </summary>
        public enum LasPointClassification
        {
            /// <summary>
            /// The values follow the order of the LAS classification codes, with overlap points at
            /// code 12.
            /// </summary>
            CreatedNeverClassified = 0x0,
            Unclassified,
            Ground,
            LowVegetation,
            MediumVegetation,
            HighVegetation,
            Building,
            LowPoint,
            ModelKeyPoint,
            Water,
            Reserved1,
            Reserved2,
            OverlapPoints = 12
        }

        /// <summary>
        /// Records the scan direction of the point
        /// </summary>
        public enum ScanDirection : byte
        {
            Positive = 0,
            Negative = 1
        }
        #endregion

        #region Fields

        int _X;
        int _Y;
        int _Z;
        ushort _Intensity;
        byte _ReturnNum;
        byte _TotalReturns;
        ScanDirection _ScanDir;
        bool _EdgeFlight;
        byte _PtClass;
        sbyte _ScanAngle;
        byte _UserData;
        ushort _SourceID;
        double _GPSTime;

        ushort _Red;
        ushort _Green;
        ushort _Blue;
        #endregion

        /// <summary>
        /// Filled in by the header during ReadPoint. The X, Y and Z properties read from it, not
        /// from the raw integers.
        /// </summary>
        PointZ _ptZ = new PointZ();

        public LidarPoint()
        {
        }

        /// <summary>
        /// Reads the fields in record order, advancing the reader by 20 bytes, plus 8 for GPS time
        /// in formats 1 and 3, plus 6 for RGB in formats 2 and 3. The stream stays aligned only for
        /// those formats. A format with extra bytes would shift every later record.
        /// </summary>
        public void ReadPoint(BinaryReader br, LasHeader hdr)
        {
            _X = br.ReadInt32();
            _Y = br.ReadInt32();
            _Z = br.ReadInt32();
            hdr.ToDoubleXYZ(_X, _Y, _Z, _ptZ);
            _Intensity = br.ReadUInt16();
            byte bField = br.ReadByte();
            // The flag byte packs the return number in bits 0-2 and the return total in bits 3-5,
            // with the direction and edge flags in bits 6 and 7. For example, 0x0A gives return 2
            // of 1.
            _ReturnNum = (byte)(bField & 0x7);
            _TotalReturns = (byte)((bField & 0x38) >> 3);
            // A set bit 6 maps to Positive and a clear bit to Negative.
            _ScanDir = ((bField & 0x40) != 0 ? ScanDirection.Positive : ScanDirection.Negative);
            _EdgeFlight = ((bField & 0x80) != 0);
            _PtClass = br.ReadByte();
            _ScanAngle = br.ReadSByte();
            _UserData = br.ReadByte();
            _SourceID = br.ReadUInt16();
            if (hdr.PointFormatID == 1 || hdr.PointFormatID == 3)
            {
                _GPSTime = br.ReadDouble();
            }
            if (hdr.PointFormatID == 2 || hdr.PointFormatID == 3)
            {
                _Red = br.ReadUInt16();
                _Green = br.ReadUInt16();
                _Blue = br.ReadUInt16();
            }

        }
        #region Properties

        /// <summary>
        /// X coordinate of the point.
        /// </summary>
        public double X
        {
            get { return _ptZ.X; }
        }

        /// <summary>
        /// Y coordinate of the point.
        /// </summary>
        public double Y
        {
            get { return _ptZ.Y; }
        }

        /// <summary>
        /// Z coordinate of the point
        /// </summary>
        public double Z
        {
            get { return _ptZ.Z; }
        }

        /// <summary>
        /// Intensity of the point
        /// </summary>
        /// <remarks>Hight value
        /// are brigher.</remarks>
        public ushort Intensity
        {
            get { return _Intensity; }
        }

        /// <summary>
        /// Return Number of the point
        /// </summary>
        public byte ReturnNum
        {
            get { return _ReturnNum; }
        }

        /// <summary>
        /// Number of returns for the point
        /// </summary>
        public byte TotalReturns
        {
            get { return _TotalReturns; }
        }

        /// <summary>
        /// The scan direction of the point
        /// </summary>
        public ScanDirection ScanDir
        {
            get { return _ScanDir; }
        }

        /// <summary>
        /// Records if the point is on the edge of a flight path.
        /// </summary>
        public bool EdgeFlight
        {
            get { return _EdgeFlight; }
        }
        /// <summary>
        /// Class type of the point
        /// </summary>
        /// <remarks>This is a number defined
        /// by the LAS spec.</remarks>
        public byte PtClass
        {
            get { return _PtClass; }
        }

        /// <summary>
        /// Scan angle of the point.
        /// </summary>
        /// <remarks>Number of degrees from
        /// directly below the lidar pointing left is negative
        /// pointing right is positive.</remarks>
        public sbyte ScanAngle
        {
            get { return _ScanAngle; }
        }

        /// <summary>
        /// User data byte is user or application specific information.
        /// </summary>
        public byte UserData
        {
            get { return _UserData; }
        }

        /// <summary>
        /// ID of the source of this file (Mission/Flightpath, etc)
        /// </summary>
        public ushort SourceID
        {
            get { return _SourceID; }
        }

        /// <summary>
        /// GPS time this scan was taken.
        /// </summary>
        public double GPSTime
        {
            get { return _GPSTime; }
        }

        /// <summary>
        /// Red value for the point.
        /// </summary>
        public ushort Red
        {
            get { return _Red; }
        }

        /// <summary>
        /// Green value for the point.
        /// </summary>
        public ushort Green
        {
            get { return _Green; }
        }

        /// <summary>
        /// Blue value for the point.
        /// </summary>
        public ushort Blue
        {
            get { return _Blue; }
        }
        #endregion
    }
}
