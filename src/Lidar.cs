/*
 * Turns LAS lidar files into MapWinGIS shapefiles inside a MapWindow host, reporting progress on
 * the host's status bar. CreateMBRIndex reads only each file's header and writes one polygon per
 * file holding its extent, version and point counts. ImportLas reads the header and then every
 * point record, passes each point through CheckClassFilter, the optional return filters and
 * CheckDecimateFilter, and writes the points that pass with WritePointToShpFile. CreateAttributes
 * and WritePointToShpFile both read the same attribute checklist on the form, so the columns they
 * create and fill stay aligned only while its checks are unchanged during an import. Both
 * top-level methods catch errors, show them in a message box and return false.
 */
using System;
using System.Windows.Forms;
using MapWinGIS;
using MapWindow.Interfaces;


namespace LidarReader
{
    /// <summary>
    /// Holds only static methods and no fields; everything they use comes from the form, host and
    /// file arguments.
    /// </summary>
    class Lidar
    {
        /// <summary>
        /// Writes one rectangle per file listed in frm.lstFiles, using each header's bounds and
        /// counts. Returns false after showing the error if any step throws, with the streams of the
        /// file that failed and the index shapefile closed.
        /// </summary>
        public static bool CreateMBRIndex(frmIndex frm, IMapWin g_mapWin)
        {
            // Declared outside the try so the catch can close whichever of them were opened before
            // the failure.
            Shapefile shp = null;
            System.IO.Stream fs = null;
            System.IO.BinaryReader br = null;
            try
            {
                string saveFileName = frm.txtOutputLoc.Text;
                g_mapWin.StatusBar[1].Text = "Creating Las Index...";
                g_mapWin.StatusBar.ShowProgressBar = true;
                g_mapWin.StatusBar.ProgressBarValue = 0;

                //Create *.shp
                shp = new Shapefile();
                // Fields and shapes are added while in edit mode, and StopEditingShapes(true, ...)
                // after the loop applies them to the new file.
                shp.CreateNew(saveFileName, ShpfileType.SHP_POLYGON);

                shp.StartEditingShapes(true, null);

                //Create attributes
                Field f = new Field();

                //name
                f.Type = FieldType.STRING_FIELD;
                f.Name = "Name";
                f.Width = 30;
                // Each field is appended at index NumFields, so indices follow insertion order:
                // Name 0, FilePath 1, Version 2, PtCount 3, MaxX 4, MinX 5, MaxY 6, MinY 7, MaxZ
                // 8, MinZ 9, and NumReturn1 to NumReturn5 at 10 to 14. The EditCellValue calls in
                // the loop use these fixed numbers, so reordering the fields breaks them.
                int i = shp.NumFields;
                shp.EditInsertField(f, ref i, null);

                //Path
                f = new Field();
                f.Type = FieldType.STRING_FIELD;
                f.Name = "FilePath";
                f.Width = 100;
                i = shp.NumFields;
                shp.EditInsertField(f, ref i, null);

                int count = 0;

                //Version
                f = new Field();
                f.Type = FieldType.DOUBLE_FIELD;
                f.Name = "Version";
                f.Precision = 1;
                i = shp.NumFields;
                shp.EditInsertField(f, ref i, null);

                //PtCount
                f = new Field();
                f.Type = FieldType.DOUBLE_FIELD;
                f.Name = "PtCount";
                f.Precision = 0;
                i = shp.NumFields;
                shp.EditInsertField(f, ref i, null);

                //MaxX
                f = new Field();
                f.Type = FieldType.DOUBLE_FIELD;
                f.Name = "MaxX";
                f.Precision = 3;
                i = shp.NumFields;
                shp.EditInsertField(f, ref i, null);

                //MinX
                f = new Field();
                f.Type = FieldType.DOUBLE_FIELD;
                f.Name = "MinX";
                f.Precision = 3;
                i = shp.NumFields;
                shp.EditInsertField(f, ref i, null);

                //MaxY
                f = new Field();
                f.Type = FieldType.DOUBLE_FIELD;
                f.Name = "MaxY";
                f.Precision = 3;
                i = shp.NumFields;
                shp.EditInsertField(f, ref i, null);

                //MinY
                f = new Field();
                f.Type = FieldType.DOUBLE_FIELD;
                f.Name = "MinY";
                f.Precision = 3;
                i = shp.NumFields;
                shp.EditInsertField(f, ref i, null);

                //MaxZ
                f = new Field();
                f.Type = FieldType.DOUBLE_FIELD;
                f.Name = "MaxZ";
                f.Precision = 3;
                i = shp.NumFields;
                shp.EditInsertField(f, ref i, null);

                //MinZ
                f = new Field();
                f.Type = FieldType.DOUBLE_FIELD;
                f.Name = "MinZ";
                f.Precision = 3;
                i = shp.NumFields;
                shp.EditInsertField(f, ref i, null);

                //NumReturn1
                f = new Field();
                f.Type = FieldType.DOUBLE_FIELD;
                f.Name = "NumReturn1";
                f.Precision = 0;
                i = shp.NumFields;
                shp.EditInsertField(f, ref i, null);

                //NumReturn2
                f = new Field();
                f.Type = FieldType.DOUBLE_FIELD;
                f.Name = "NumReturn2";
                f.Precision = 0;
                i = shp.NumFields;
                shp.EditInsertField(f, ref i, null);

                //NumReturn3
                f = new Field();
                f.Type = FieldType.DOUBLE_FIELD;
                f.Name = "NumReturn3";
                f.Precision = 0;
                i = shp.NumFields;
                shp.EditInsertField(f, ref i, null);

                //NumReturn4
                f = new Field();
                f.Type = FieldType.DOUBLE_FIELD;
                f.Name = "NumReturn4";
                f.Precision = 0;
                i = shp.NumFields;
                shp.EditInsertField(f, ref i, null);

                //NumReturn5
                f = new Field();
                f.Type = FieldType.DOUBLE_FIELD;
                f.Name = "NumReturn5";
                f.Precision = 0;
                i = shp.NumFields;
                shp.EditInsertField(f, ref i, null);

                for (int j = 0; j < frm.lstFiles.Items.Count; j++)
                {
                    string lasFile = frm.lstFiles.Items[j].ToString();
                    //read LAS file
                    fs = new System.IO.FileStream(lasFile, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                    // FileShare.Read lets other readers open the LAS file meanwhile; this pair is
                    // closed at the end of the iteration, before the next file's pair is opened in
                    // the same variables.
                    br = new System.IO.BinaryReader(fs);
                    LasHeader hdr = new LasHeader();
                    hdr.Read(br);

                    //Create new shape
                    Shape shp1 = new Shape();
                    shp1.ShapeType = ShpfileType.SHP_POLYGON;

                    //Create an envelope from the Max & Min XY values.
                    Point p = new Point();
                    // The five points run min-min, min-max, max-max, max-min and back to the
                    // first, closing the ring and going clockwise, the direction the shapefile
                    // format uses for outer rings. A file with MinX 10, MaxX 20, MinY 5, MaxY 8
                    // gives (10,5) (10,8) (20,8) (20,5) (10,5).
                    p.x = hdr.MinX; p.y = hdr.MinY;
                    int ii = shp1.numPoints;
                    shp1.InsertPoint(p, ref ii);
                    p = new Point();
                    p.x = hdr.MinX; p.y = hdr.MaxY;
                    ii = shp1.numPoints;
                    shp1.InsertPoint(p, ref ii);
                    p = new Point();
                    p.x = hdr.MaxX; p.y = hdr.MaxY;
                    ii = shp1.numPoints;
                    shp1.InsertPoint(p, ref ii);
                    p = new Point();
                    p.x = hdr.MaxX; p.y = hdr.MinY;
                    ii = shp1.numPoints;
                    shp1.InsertPoint(p, ref ii);
                    p = new Point();
                    p.x = hdr.MinX; p.y = hdr.MinY;
                    ii = shp1.numPoints;
                    shp1.InsertPoint(p,ref ii);

                    count = shp.NumShapes;
                    // Inserting at NumShapes appends; since the new shapefile starts empty and
                    // gets one shape per file, the new shape's index equals j, which the cell
                    // writes below use as the row.
                    shp.EditInsertShape(shp1, ref count);

                    shp.EditCellValue(0, j, System.IO.Path.GetFileNameWithoutExtension(lasFile));
                    shp.EditCellValue(1, j, lasFile);
                    //Version
                    double ver = Convert.ToDouble(hdr.VersionMajor + "." + hdr.VersionMinor, System.Globalization.CultureInfo.InvariantCulture);
                    // ver is built by joining major and minor with a dot and parsing with the
                    // invariant culture, so the dot is read as the decimal separator in any
                    // locale; major 1, minor 2 gives 1.2.
                    shp.EditCellValue(2, j, ver);

                    //PtCount
                    shp.EditCellValue(3, j, Convert.ToDouble(hdr.Count));
                    //MaxX
                    shp.EditCellValue(4, j, hdr.MaxX);
                    //MinX
                    shp.EditCellValue(5, j, hdr.MinX);
                    //MaxY
                    shp.EditCellValue(6, j, hdr.MaxY);
                    //MinY
                    shp.EditCellValue(7, j, hdr.MinY);
                    //MaxZ
                    shp.EditCellValue(8, j, hdr.MaxZ);
                    //MinZ
                    shp.EditCellValue(9, j, hdr.MinZ);

                    //Num Returns
                    shp.EditCellValue(10, j, Convert.ToDouble(hdr.PtNumByReturn[0]));
                    // PtNumByReturn entries 0 to 4 fill NumReturn1 to NumReturn5 (fields 10 to
                    // 14), so the count for return number N sits at index N-1.
                    shp.EditCellValue(11, j, Convert.ToDouble(hdr.PtNumByReturn[1]));
                    shp.EditCellValue(12, j, Convert.ToDouble(hdr.PtNumByReturn[2]));
                    shp.EditCellValue(13, j, Convert.ToDouble(hdr.PtNumByReturn[3]));
                    shp.EditCellValue(14, j, Convert.ToDouble(hdr.PtNumByReturn[4]));

                    // Code for progress bar.
                    g_mapWin.StatusBar.ProgressBarValue = Convert.ToInt32((double)j / Math.Max(frm.lstFiles.Items.Count - 1, 1) * 100.0);
                    Application.DoEvents();
                    br.Close();
                    fs.Close();
                }
                g_mapWin.StatusBar.ProgressBarValue = 100;
                // Edits are applied only here, after every file has been read, and then the bar
                // and status text are reset.
                shp.StopEditingShapes(true, true, null);
                shp.Close();
                g_mapWin.StatusBar.ProgressBarValue = 0;
                g_mapWin.StatusBar[1].Text = "";

                return true;
            }
            catch (Exception e)
            {
                if (br != null) br.Close();
                if (fs != null) fs.Close();
                if (shp != null) shp.Close();
                MessageBox.Show(e.Message + "\n\n" + e.StackTrace);
                return false;
            }
        }
        /// <summary>
        /// Converts one LAS file into a point shapefile at shpFile, keeping only the points that
        /// pass the form's filters. Returns true when at least one point was written. When none
        /// were, the new shapefile's files are deleted and it returns false; any exception is shown
        /// and also gives false.
        /// </summary>
        public static bool ImportLas(frmLidarImport frm, string lasFile, string shpFile, IMapWin g_mapWin)
        {
            Shapefile sf = null;
            System.IO.Stream fs = null;
            System.IO.BinaryReader br = null;
            try
            {
                g_mapWin.StatusBar[1].Text = "Processing: " + lasFile;
                sf = new Shapefile();
                //read LAS file
                fs = new System.IO.FileStream(lasFile, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                br = new System.IO.BinaryReader(fs);
                LasHeader hdr = new LasHeader();
                // The Seek below moves the stream to PointDataOffset from the header, so the loop
                // starts at the first point record whatever lies between the header and the
                // records.
                hdr.Read(br);

                //Move to the start of the data
                br.BaseStream.Seek(hdr.PointDataOffset, System.IO.SeekOrigin.Begin);

                // Any combo text other than exactly "Point", including an empty one, gives a
                // PointZ shapefile; the NULLSHAPE start value is always overwritten.
                ShpfileType sfType = ShpfileType.SHP_NULLSHAPE;
                if (frm.cboShpType.Text == "Point")
                {
                    sfType = ShpfileType.SHP_POINT;
                }
                else
                {
                    sfType = ShpfileType.SHP_POINTZ;
                }

                //instantiate the new shapefile
                sf.CreateNew(shpFile, sfType);
                // CreateAttributes runs after edit mode starts and before the first point, because
                // WritePointToShpFile fills the columns it creates by position.
                sf.StartEditingShapes(true, null);

                //Create attribute table
                CreateAttributes(sf, frm);

                //Create the filters
                bool[] ptTypes = CreateBoolArray(frm.chkListClasses);
                // Both filters are 256-entry lookup tables indexed by value: item i checked in
                // chkListClasses lets class code i through, and item N-1 checked in
                // chkListReturnNum lets return number N through.
                bool[] returnTypes = CreateBoolArray(frm.chkListReturnNum);

                g_mapWin.StatusBar.ShowProgressBar = true;
                int trueCount = 0;
                int checkCount = 0;
                // j is an int, so a count above int.MaxValue would never let the loop finish.
                for (int j = 0; j < hdr.Count; j++)
                {
                    bool go = true;
                    //read the point
                    LidarPoint p = new LidarPoint();
                    // One record is read per iteration even when a filter later drops the point,
                    // so every record is consumed in order.
                    p.ReadPoint(br, hdr);

                    // The class filter always applies. The return filters apply only when
                    // chkFilterReturn is checked; rdoGroup then picks the group combo test and
                    // rdoNumber the per-number test.
                    go = CheckClassFilter(p, ptTypes);
                    if (go && frm.chkFilterReturn.Checked && frm.rdoGroup.Checked)
                    {
                        go = CheckReturnGroupFilter(p, frm.cboReturnGrp);
                    }
                    if (go && frm.chkFilterReturn.Checked && frm.rdoNumber.Checked)
                    {
                        go = CheckReturnFilter(p, returnTypes);
                    }
                    if (go)
                    {
                        // trueCount counts the points that passed the class and return filters
                        // before decimation, so decimation keeps every Nth passing point rather
                        // than every Nth record.
                        trueCount++;
                    }
                    if (go && frm.chkDecimate.Checked)
                    {
                        // With txtDecimate 3, passing points 1 to 6 give trueCount 1 to 6, and
                        // only the 3rd and 6th are kept. The text is parsed on every passing
                        // point; a non-number or 0 throws and ends in the catch.
                        go = CheckDecimateFilter(trueCount, Convert.ToInt32(frm.txtDecimate.Text));
                    }

                    if (go)
                    {
                        Lidar.WritePointToShpFile(sf, p, frm);
                        // checkCount counts the points handed to WritePointToShpFile and decides
                        // below whether the output is kept.
                        checkCount++;
                    }
                    // The bar moves by at most one step per point, and only when the percent
                    // passes its current value, so DoEvents runs about once per percent instead of
                    // once per point. With 201 points, j = 2 gives 1% and the first step.
                    if (Convert.ToInt32(j / Math.Max(hdr.Count - 1.0, 1.0) * 100.0) > g_mapWin.StatusBar.ProgressBarValue)
                    {
                        g_mapWin.StatusBar.ProgressBarValue += 1;
                        Application.DoEvents();
                    }
                }
                g_mapWin.StatusBar.ProgressBarValue = 100;
                sf.StopEditingShapes(true, true, null);
                sf.Close();
                g_mapWin.StatusBar.ProgressBarValue = 0;
                br.Close();
                fs.Close();
                g_mapWin.StatusBar[1].Text = "";
                // checkCount 0 means every point was filtered out. The shapefile and streams are
                // already closed at this point, so its files can be deleted before returning
                // false.
                if (checkCount == 0)
                {
                    ShpfileFuncs.deleteShapefile(shpFile);
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                if (br != null) br.Close();
                if (fs != null) fs.Close();
                if (sf != null) sf.Close();
                MessageBox.Show(e.Message + "\n\n" + e.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Appends one field per checked item of chkListAttributes, in item order 0 to 9, so an
        /// attribute's field index equals the number of checked items before it. With X, Z and
        /// Class checked, the fields are X 0, Z 1 and Class 2. WritePointToShpFile walks the same
        /// items in the same order and must stay in step with this method.
        /// </summary>
        public static void CreateAttributes(Shapefile sf, frmLidarImport frm)
        {
            Field f;
            int n;
            //X
            if(frm.chkListAttributes.GetItemChecked(0))
            {
                f = new Field();
                f.Type = FieldType.DOUBLE_FIELD;
                f.Name = "X";
                f.Precision = 3;
                n = sf.NumFields;
                sf.EditInsertField(f, ref n, null);
            }
            if (frm.chkListAttributes.GetItemChecked(1))
            {
                //Y
                f = new Field();
                f.Type = FieldType.DOUBLE_FIELD;
                f.Name = "Y";
                f.Precision = 3;
                n = sf.NumFields;
                sf.EditInsertField(f, ref n, null);
            }
            if (frm.chkListAttributes.GetItemChecked(2))
            {
                //Z
                f = new Field();
                f.Type = FieldType.DOUBLE_FIELD;
                f.Name = "Z";
                f.Precision = 3;
                n = sf.NumFields;
                sf.EditInsertField(f, ref n, null);
            }
            if (frm.chkListAttributes.GetItemChecked(3))
            {
                //Intensity
                f = new Field();
                // Intensity through Source_ID are integer fields, and the writer converts each of
                // those values with Convert.ToInt32.
                f.Type = FieldType.INTEGER_FIELD;
                f.Name = "Intensity";
                n = sf.NumFields;
                sf.EditInsertField(f, ref n, null);
            }
            if (frm.chkListAttributes.GetItemChecked(4))
            {
                //ReturnNum
                f = new Field();
                f.Type = FieldType.INTEGER_FIELD;
                f.Name = "ReturnNum";
                n = sf.NumFields;
                sf.EditInsertField(f, ref n, null);
            }
            if (frm.chkListAttributes.GetItemChecked(5))
            {
                //TotReturn
                f = new Field();
                f.Type = FieldType.INTEGER_FIELD;
                f.Name = "TotReturn";
                n = sf.NumFields;
                sf.EditInsertField(f, ref n, null);
            }
            if (frm.chkListAttributes.GetItemChecked(6))
            {
                //PtType
                f = new Field();
                f.Type = FieldType.INTEGER_FIELD;
                f.Name = "Class";
                n = sf.NumFields;
                sf.EditInsertField(f, ref n, null);
            }
            if (frm.chkListAttributes.GetItemChecked(7))
            {
                //Scan Angle
                f = new Field();
                f.Type = FieldType.INTEGER_FIELD;
                f.Name = "ScanAngle";
                n = sf.NumFields;
                sf.EditInsertField(f, ref n, null);
            }
            if (frm.chkListAttributes.GetItemChecked(8))
            {
                //Source_ID
                f = new Field();
                f.Type = FieldType.INTEGER_FIELD;
                f.Name = "Source_ID";
                n = sf.NumFields;
                sf.EditInsertField(f, ref n, null);
            }
            if (frm.chkListAttributes.GetItemChecked(9))
            {
                //GPS_Time
                f = new Field();
                f.Type = FieldType.DOUBLE_FIELD;
                f.Name = "GPS_Time";
                f.Precision = 5;
                n = sf.NumFields;
                sf.EditInsertField(f, ref n, null);
            }
        }
        /// <summary>
        /// Appends one single-point shape of the shapefile's own type and fills the checked
        /// attribute columns of its row. fieldCount rises only for checked items, so it lands on
        /// the index CreateAttributes gave each field. Exceptions are shown here and not rethrown,
        /// so ImportLas goes on to the next point and still counts this one.
        /// </summary>
        public static void WritePointToShpFile(Shapefile sf, LidarPoint lidPt, frmLidarImport frm)
        {
            try
            {
                Shape s = new Shape();
                s.ShapeType = sf.ShapefileType;

                int count = s.numPoints;
                Point p = new Point();
                p.x = lidPt.X;
                p.y = lidPt.Y;
                p.Z = lidPt.Z;
                s.InsertPoint(p, ref count);

                int sCount = sf.NumShapes;
                // sCount goes in as NumShapes, which appends the shape, and is then used as the
                // row for every cell.
                sf.EditInsertShape(s, ref sCount);

                int fieldCount = 0;
                //X
                if (frm.chkListAttributes.GetItemChecked(0))
                {
                    sf.EditCellValue(fieldCount, sCount, lidPt.X);
                    fieldCount++;
                }
                //Y
                if (frm.chkListAttributes.GetItemChecked(1))
                {
                    sf.EditCellValue(fieldCount, sCount, lidPt.Y);
                    fieldCount++;
                }
                //Z
                if (frm.chkListAttributes.GetItemChecked(2))
                {
                    sf.EditCellValue(fieldCount, sCount, lidPt.Z);
                    fieldCount++;
                }
                //Intensity
                if (frm.chkListAttributes.GetItemChecked(3))
                {
                    sf.EditCellValue(fieldCount, sCount, Convert.ToInt32(lidPt.Intensity));
                    fieldCount++;
                }
                //ReturnNum
                if (frm.chkListAttributes.GetItemChecked(4))
                {
                    sf.EditCellValue(fieldCount, sCount, Convert.ToInt32(lidPt.ReturnNum));
                    fieldCount++;
                }
                //TotReturns
                if (frm.chkListAttributes.GetItemChecked(5))
                {
                    sf.EditCellValue(fieldCount, sCount, Convert.ToInt32(lidPt.TotalReturns));
                    fieldCount++;
                }
                //PtType
                if (frm.chkListAttributes.GetItemChecked(6))
                {
                    sf.EditCellValue(fieldCount, sCount, Convert.ToInt32(lidPt.PtClass));
                    fieldCount++;
                }
                //Scan Angle
                if (frm.chkListAttributes.GetItemChecked(7))
                {
                    // ScanAngle is signed, so a negative angle stays negative after conversion.
                    sf.EditCellValue(fieldCount, sCount, Convert.ToInt32(lidPt.ScanAngle));
                    fieldCount++;
                }
                //Source_ID
                if (frm.chkListAttributes.GetItemChecked(8))
                {
                    sf.EditCellValue(fieldCount, sCount, Convert.ToInt32(lidPt.SourceID));
                    fieldCount++;
                }
                //GPS_Time
                if (frm.chkListAttributes.GetItemChecked(9))
                {
                    // GPS_Time gets the value as read; for point formats other than 1 and 3,
                    // ReadPoint leaves it at the default 0.
                    sf.EditCellValue(fieldCount, sCount, lidPt.GPSTime);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message + "\n\n" + e.StackTrace);
            }
        }
        /// <summary>
        /// PtClass is a byte, so with the 256-entry table from CreateBoolArray any class code from
        /// 0 to 255 is a valid index; codes without a checked item are false and drop the point.
        /// </summary>
        public static bool CheckClassFilter(LidarPoint lidPt, bool[] boolArray)
        {
            return boolArray[lidPt.PtClass];
        }
        /// <summary>
        /// Item N-1 of the return number list is the box for return number N, so ReturnNum (3 bits,
        /// 1 to 7) is looked up one place lower. Return number 0 matches no box and does not pass.
        /// </summary>
        public static bool CheckReturnFilter(LidarPoint lidPt, bool[] boolArray)
        {
            return lidPt.ReturnNum > 0 && boolArray[lidPt.ReturnNum - 1];
        }
        /// <summary>
        /// Keeps a point only when count is a multiple of decimateNum: with decimateNum 4, counts
        /// 4, 8 and 12 pass and 1 to 3 do not. A decimateNum of 1 keeps every point.
        /// </summary>
        public static bool CheckDecimateFilter(int count, int decimateNum)
        {
            bool go = true;
            if (count % decimateNum != 0)
            {
                go = false;
            }
            return go;
        }
        /// <summary>
        /// Tests the point against the return group chosen by combo index. go stays true for index
        /// 0, -1 or any index not listed, so those keep every point.
        /// </summary>
        public static bool CheckReturnGroupFilter(LidarPoint lidPt, ComboBox cbo)
        {
            bool go = true;
            switch (cbo.SelectedIndex)
            {
                case 1:
                    // Index 1 keeps first returns with any total.
                    if (lidPt.ReturnNum != 1)
                    {
                        go = false;
                    }
                    break;
                case 2:
                    // Index 2 keeps only first returns whose total is at most 1, a pulse with a
                    // single return.
                    if (lidPt.ReturnNum != 1 || lidPt.TotalReturns > 1)
                    {
                        go = false;
                    }
                    break;
                case 3:
                    // Index 3 keeps first returns of pulses whose total is not 1, such as return 1
                    // of 3.
                    if (lidPt.ReturnNum != 1 || lidPt.TotalReturns == 1)
                    {
                        go = false;
                    }
                    break;
                case 4:
                    // Index 4 keeps returns that are neither first nor last: return 2 of 3 passes,
                    // while 1 of 3 and 3 of 3 do not.
                    if (lidPt.ReturnNum == 1 || lidPt.ReturnNum == lidPt.TotalReturns)
                    {
                        go = false;
                    }
                    break;
                case 5:
                    // Index 5 keeps last returns, including a single return 1 of 1.
                    if (lidPt.ReturnNum != lidPt.TotalReturns)
                    {
                        go = false;
                    }
                    break;
                case 6:
                    // Index 6 keeps last returns only when the total is not 1, so 1 of 1 is
                    // dropped.
                    if (lidPt.ReturnNum != lidPt.TotalReturns || lidPt.TotalReturns == 1)
                    {
                        go = false;
                    }
                    break;
            }
            return go;
        }
        /// <summary>
        /// Builds a 256-entry table with one slot per possible byte value; slot i is true when item
        /// i of the list is checked, and slots past the list's items stay false.
        /// </summary>
        public static bool[] CreateBoolArray(CheckedListBox chkList)
        {
            bool[] boolArray = new bool[256];
            for (int i = 0; i < boolArray.GetLength(0); i++)
            {
                boolArray[i] = false;
            }
            for (int i = 0; i < chkList.Items.Count; i++)
            {
                if (chkList.GetItemChecked(i))
                {
                    boolArray[i] = true;
                }
            }
            return boolArray;
        }
    }
}
