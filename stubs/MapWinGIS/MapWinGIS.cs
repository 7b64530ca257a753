// Stand-in for the shapefile library that the plug-in uses (a Windows-only ActiveX library that
// no registry here serves). Only the members that src/ calls. Edits are kept in memory at the
// indices given, and StopEditingShapes writes .shp, .shx and .dbf through
// NetTopologySuite.IO.Esri.Shapefile.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.IO.Esri.Dbf.Fields;
using NetTopologySuite.IO.Esri.Shapefiles.Writers;

namespace MapWinGIS
{
    public enum ShpfileType
    {
        SHP_NULLSHAPE = 0,
        SHP_POINT = 1,
        SHP_POLYGON = 5,
        SHP_POINTZ = 11
    }

    public enum FieldType
    {
        STRING_FIELD,
        INTEGER_FIELD,
        DOUBLE_FIELD
    }

    public class Point
    {
        public double x { get; set; }
        public double y { get; set; }
        public double Z { get; set; }
    }

    public class Field
    {
        public FieldType Type { get; set; }
        public string Name { get; set; }
        public int Width { get; set; }
        public int Precision { get; set; }
    }

    public class Shape
    {
        internal readonly List<Point> Points = new List<Point>();

        public ShpfileType ShapeType { get; set; }

        public int numPoints
        {
            get { return Points.Count; }
        }

        public bool InsertPoint(Point NewPoint, ref int PointIndex)
        {
            Points.Insert(PointIndex, NewPoint);
            return true;
        }
    }

    public class Shapefile
    {
        // Wide enough for any Int32 with its sign, and for a projected coordinate with decimals.
        private const int IntegerWidth = 11;
        private const int DoubleWidth = 19;

        private readonly List<Field> _fields = new List<Field>();
        private readonly List<Shape> _shapes = new List<Shape>();
        private readonly List<object[]> _rows = new List<object[]>();
        private string _path;

        public ShpfileType ShapefileType { get; private set; }

        public int NumFields
        {
            get { return _fields.Count; }
        }

        public int NumShapes
        {
            get { return _shapes.Count; }
        }

        public bool CreateNew(string ShapefileName, ShpfileType ShapefileType)
        {
            _path = ShapefileName;
            this.ShapefileType = ShapefileType;
            return true;
        }

        public bool StartEditingShapes(bool StartEditTable, object cBack)
        {
            return true;
        }

        public bool EditInsertField(Field NewField, ref int FieldIndex, object cBack)
        {
            _fields.Insert(FieldIndex, NewField);
            return true;
        }

        public bool EditInsertShape(Shape Shape, ref int ShapeIndex)
        {
            _shapes.Insert(ShapeIndex, Shape);
            _rows.Insert(ShapeIndex, new object[_fields.Count]);
            return true;
        }

        public bool EditCellValue(int FieldIndex, int ShapeIndex, object newVal)
        {
            _rows[ShapeIndex][FieldIndex] = newVal;
            return true;
        }

        public bool StopEditingShapes(bool ApplyChanges, bool StopEditTable, object cBack)
        {
            if (ApplyChanges)
            {
                DbfField[] columns = _fields.Select(ToDbfField).ToArray();
                ShapeType type = ShapefileType == ShpfileType.SHP_POINT ? ShapeType.Point
                    : ShapefileType == ShpfileType.SHP_POINTZ ? ShapeType.PointZM : ShapeType.Polygon;
                // Streams of its own, so that the writer makes just the .shp, .shx and .dbf.
                using (Stream shp = File.Create(_path))
                using (Stream shx = File.Create(Path.ChangeExtension(_path, ".shx")))
                using (Stream dbf = File.Create(Path.ChangeExtension(_path, ".dbf")))
                using (ShapefileWriter writer = NetTopologySuite.IO.Esri.Shapefile.OpenWrite(shp, shx, dbf, null, new ShapefileWriterOptions(type, columns)))
                {
                    for (int i = 0; i < _shapes.Count; i++)
                    {
                        writer.Geometry = ToGeometry(_shapes[i]);
                        for (int j = 0; j < columns.Length; j++)
                        {
                            columns[j].Value = _rows[i][j];
                        }
                        writer.Write();
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Close only returns true in this stub, because the files are already written and closed
        /// inside StopEditingShapes, whereas the library's Close releases the shapefile it holds
        /// open.
        /// </summary>
        public bool Close()
        {
            return true;
        }

        private static DbfField ToDbfField(Field f)
        {
            switch (f.Type)
            {
                case FieldType.STRING_FIELD:
                    return new DbfCharacterField(f.Name, f.Width);
                case FieldType.INTEGER_FIELD:
                    // Integer and double columns get the fixed widths above and ignore
                    // Field.Width, while the library builds the column with the width that the
                    // field gives.
                    return new DbfNumericInt32Field(f.Name, IntegerWidth);
                default:
                    return new DbfNumericDoubleField(f.Name, DoubleWidth, f.Precision);
            }
        }

        private static Geometry ToGeometry(Shape s)
        {
            switch (s.ShapeType)
            {
                case ShpfileType.SHP_POINT:
                    return new NetTopologySuite.Geometries.Point(s.Points[0].x, s.Points[0].y);
                case ShpfileType.SHP_POINTZ:
                    return new NetTopologySuite.Geometries.Point(s.Points[0].x, s.Points[0].y, s.Points[0].Z);
                default:
                    return new Polygon(new LinearRing(s.Points.Select(p => new Coordinate(p.x, p.y)).ToArray()));
            }
        }
    }
}
