namespace LidarReader
{
    /// <summary>
    /// A real-world coordinate triple, filled in by LasHeader.ToDoubleXYZ.
    /// </summary>
    public class PointZ
    {
        public double X;
        public double Y;
        public double Z;
    }
}
