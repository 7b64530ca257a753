/*
 * Runs Lidar.ImportLas directly on seven crafted points and reads the written shapefile back to
 * check each filter and option. A shown import dialog supplies the settings, and an unshown host
 * window stands in for the map. Each case names the points that survive by their number n, which
 * is recovered from X.
 */
using System;
using System.IO;
using System.Linq;
using Host;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using Xunit;
using Esri = NetTopologySuite.IO.Esri;

namespace LidarReader.Tests
{
    /// <summary>The rules that import rests on, through Lidar.ImportLas with the dialog loaded.</summary>
    public class ImportRulesTests : TempFolderTest
    {
        // Point n lies at X = 500000 + n and Z = 100 + n.
        private static readonly LasRecord[] Points =
        {
            LasFile.Point(100, 0, 1000, 1, 1, 2),   // 1: first and only
            LasFile.Point(200, 0, 2000, 1, 3, 2),   // 2: first of three
            LasFile.Point(300, 0, 3000, 2, 3, 6),   // 3: intermediate
            LasFile.Point(400, 0, 4000, 3, 3, 2),   // 4: last of three
            LasFile.Point(500, 0, 5000, 1, 2, 6),   // 5: first of two
            LasFile.Point(600, 0, 6000, 2, 2, 2),   // 6: last of two
            LasFile.Point(700, 0, 7000, 0, 0, 2),   // 7: no return number
        };

        /// <summary>
        /// The host window is never shown and its plug-in is never initialized. It only serves as
        /// the map object that ImportLas receives.
        /// </summary>
        private readonly MainWindow _host = new MainWindow(new LidarPlugin());
        private readonly frmLidarImport _frm = new frmLidarImport();

        public ImportRulesTests()
        {
            // Show raises the form's Load event, so whatever the form sets up there is in place
            // before a test changes a setting.
            _frm.Show();
        }

        public override void Dispose()
        {
            _frm.Dispose();
            _host.Dispose();
            base.Dispose();
        }

        private bool Import()
        {
            // Every import reads a format 1 file, which carries GPS time, written fresh to a.las.
            return Lidar.ImportLas(_frm, LasFile.Write(PathOf("a.las"), 1, Points), PathOf("a.shp"), _host);
        }

        private Feature[] Imported()
        {
            Assert.True(Import());
            return Esri.Shapefile.ReadAllFeatures(PathOf("a.shp"));
        }

        private int[] ImportedPoints()
        {
            // This maps X back to the point number, so 500003.0 gives 3. The rounding absorbs
            // floating error from scale and offset.
            return Imported().Select(f => (int)Math.Round(((Point)f.Geometry).X - 500000)).ToArray();
        }

        [Fact]
        public void ClassFilterKeepsOnlyTheTickedClasses()
        {
            // List index 6 is class 6, as the expected result shows: points 3 and 5, both class 6,
            // drop out.
            _frm.chkListClasses.SetItemChecked(6, false);

            Assert.Equal(new[] { 1, 2, 4, 6, 7 }, ImportedPoints());
        }

        /// <summary>
        /// The group indices are read off the data. 0 keeps all points, 1 keeps return 1 and 2
        /// keeps 1 of 1. 3 keeps first of several, 4 keeps intermediate, 5 keeps return equal to
        /// total and 6 keeps last of several. Point 7, with 0 of 0, counts as a last return and as
        /// last of several.
        /// </summary>
        [Theory]
        [InlineData(0, new[] { 1, 2, 3, 4, 5, 6, 7 })]
        [InlineData(1, new[] { 1, 2, 5 })]
        [InlineData(2, new[] { 1 })]
        [InlineData(3, new[] { 2, 5 })]
        [InlineData(4, new[] { 3 })]
        [InlineData(5, new[] { 1, 4, 6, 7 })]
        [InlineData(6, new[] { 4, 6, 7 })]
        public void ReturnGroupKeepsItsReturns(int group, int[] expected)
        {
            _frm.chkFilterReturn.Checked = true;
            _frm.cboReturnGrp.SelectedIndex = group;

            Assert.Equal(expected, ImportedPoints());
        }

        [Fact]
        public void ReturnNumberKeepsThePointsWithTheTickedNumbers()
        {
            _frm.chkFilterReturn.Checked = true;
            _frm.rdoNumber.Checked = true;
            for (int i = 0; i < _frm.chkListReturnNum.Items.Count; i++)
            {
                // Items match by their text, so the list holds strings. Return 1 gives points 1, 2
                // and 5, and return 3 gives point 4.
                _frm.chkListReturnNum.SetItemChecked(i, _frm.chkListReturnNum.Items[i].Equals("1") || _frm.chkListReturnNum.Items[i].Equals("3"));
            }

            Assert.Equal(new[] { 1, 2, 4, 5 }, ImportedPoints());
        }

        [Fact]
        public void DecimationKeepsEveryNthPointThatPassedTheOtherFilters()
        {
            _frm.chkListClasses.SetItemChecked(6, false);
            _frm.chkDecimate.Checked = true;
            _frm.txtDecimate.Text = "2";

            // After the class filter, the points that pass are 1, 2, 4, 6 and 7. Keeping every
            // second of them gives 2 and 6, so the count runs only over points that passed.
            Assert.Equal(new[] { 2, 6 }, ImportedPoints());
        }

        [Fact]
        public void AttributeColumnsArePackedInTheOrderOfTheCheckedItems()
        {
            for (int i = 0; i < _frm.chkListAttributes.Items.Count; i++)
            {
                // Ticking 3, 6 and 9 gives only Intensity, Class and GPS_Time, with no X, Y or Z
                // columns.
                _frm.chkListAttributes.SetItemChecked(i, i == 3 || i == 6 || i == 9);
            }

            IAttributesTable third = Imported()[2].Attributes;

            Assert.Equal(new[] { "Intensity", "Class", "GPS_Time" }, third.GetNames());
            // The third feature is point 3. Its intensity is 300 + 7 = 307, its class is 6 and its
            // GPS time is 1000.25 + 300 = 1300.25.
            Assert.Equal(new[] { 307.0, 6.0, 1300.25 }, third.GetValues().Select(Convert.ToDouble).ToArray());
        }

        [Fact]
        public void PointZKeepsTheElevationAndPointDoesNot()
        {
            Assert.True(double.IsNaN(((Point)Imported()[0].Geometry).Z));

            _frm.cboShpType.SelectedIndex = 1;

            // Index 1 selects point Z. The Z of point 1 is 1000 × 0.001 + 100 = 101.
            Assert.Equal(101.0, ((Point)Imported()[0].Geometry).Z, 6);
        }

        [Fact]
        public void AReadErrorMidFileGivesFalseAndReleasesTheLasFile()
        {
            string las = LasFile.Write(PathOf("a.las"), 1, Points);
            using (FileStream f = File.Open(las, FileMode.Open))
            {
                // A format 1 record is 28 bytes, so cutting 10 bytes leaves the last record short
                // after a valid header.
                f.SetLength(f.Length - 10);
            }

            Assert.NotNull(Dialogs.MessageOf(() => Assert.False(Lidar.ImportLas(_frm, las, PathOf("a.shp"), _host))));
            // FileShare.None succeeds only if ImportLas left no handle open on the LAS file.
            File.Open(las, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        }

        [Fact]
        public void NoPassingPointGivesFalseAndLeavesNoShapefile()
        {
            for (int i = 0; i < _frm.chkListClasses.Items.Count; i++)
            {
                _frm.chkListClasses.SetItemChecked(i, false);
            }

            Assert.False(Import());
            // No class is ticked, so no point passes, and the folder must still hold the LAS file
            // alone.
            Assert.Equal(new[] { PathOf("a.las") }, Directory.GetFiles(Dir));
        }
    }
}
