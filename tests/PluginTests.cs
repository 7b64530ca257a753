/*
 * Runs both commands the way a user would: a host window with the plug-in initialized, a toolbar
 * click, and the dialog filled in and accepted from a handler registered with Dialogs.WhenShown.
 * The written shapefiles are then read back and checked value by value, along with the host's
 * layer list. Each test works in its own temporary folder, and Dispose restores the culture that
 * the index test changes.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Host;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using Xunit;
using Esri = NetTopologySuite.IO.Esri;

namespace LidarReader.Tests
{
    /// <summary>Both commands, run through the plug-in as the host stand-in loads it.</summary>
    public class PluginTests : TempFolderTest
    {
        private readonly MainWindow _window;
        /// <summary>
        /// The culture is saved here so that Dispose can restore it after the index test switches
        /// to German.
        /// </summary>
        private readonly CultureInfo _culture = CultureInfo.CurrentCulture;

        public PluginTests()
        {
            LidarPlugin plugin = new LidarPlugin();
            _window = new MainWindow(plugin);
            // As in the host's Main, Initialize adds the two toolbar buttons.
            plugin.Initialize(_window, _window.Handle.ToInt32());
        }

        public override void Dispose()
        {
            _window.Dispose();
            CultureInfo.CurrentCulture = _culture;
            base.Dispose();
        }

        private void Click(string buttonName)
        {
            // StatusStrip derives from ToolStrip, so it is excluded. Items[name] finds the button
            // by Name, which AddButton sets to the text.
            _window.Controls.OfType<ToolStrip>().Single(t => !(t is StatusStrip)).Items[buttonName].PerformClick();
        }

        private string[] Layers
        {
            // The layer list is the only ListBox among the window's controls.
            get { return _window.Controls.OfType<ListBox>().Single().Items.Cast<string>().ToArray(); }
        }

        [Fact]
        public void ImportWritesEachShapefileBesideItsLasFileAndAddsItToTheMap()
        {
            // For the second point, X = -100 × 0.01 + 500000 = 499999, Y = 50 × 0.01 + 4000000 =
            // 4000000.5 and Z = 4000 × 0.001 + 100 = 104. Its intensity wraps to 65443.
            string las = LasFile.Write(PathOf("tile.las"), 1, new[] { LasFile.Point(100, 200, 3000, 1, 2, 2), LasFile.Point(-100, 50, 4000, 2, 2, 6) });
            // The plug-in creates the dialog and shows it modally during the click, so the dialog
            // is filled in from the handler.
            Dialogs.WhenShown<frmLidarImport>(frm =>
            {
                frm.lstFiles.Items.Add(las);
                frm.chkAddShpFile.Checked = true;
                Dialogs.Accept(frm);
            });

            Click(LidarPlugin.ImportButtonName);

            Feature[] features = Esri.Shapefile.ReadAllFeatures(PathOf("tile.shp"));
            Assert.Equal(new[] { "X", "Y", "Z", "Intensity" }, features[0].Attributes.GetNames());
            Assert.Equal(2, features.Length);
            Point p = (Point)features[1].Geometry;
            // With the default options, tile.shp is written next to tile.las.
            Assert.Equal(new[] { 499999.0, 4000000.5 }, new[] { p.X, p.Y });
            Assert.Equal(499999.0, (double)features[1].Attributes["X"], 6);
            Assert.Equal(4000000.5, (double)features[1].Attributes["Y"], 6);
            Assert.Equal(104.0, (double)features[1].Attributes["Z"], 6);
            Assert.Equal(65443, Convert.ToInt32(features[1].Attributes["Intensity"]));
            Assert.Equal(new[] { PathOf("tile.shp") }, Layers);
        }

        [Fact]
        public void CancelledImportWritesNothing()
        {
            string las = LasFile.Write(PathOf("tile.las"), 0, new[] { LasFile.Point(1, 2, 3, 1, 1, 2) });
            Dialogs.WhenShown<frmLidarImport>(frm =>
            {
                frm.lstFiles.Items.Add(las);
                // The form's CancelButton is clicked, so the plug-in sees a result other than OK
                // and returns before importing.
                frm.CancelButton.PerformClick();
            });

            Click(LidarPlugin.ImportButtonName);

            Assert.Equal(new[] { las }, Directory.GetFiles(Dir));
            Assert.Empty(Layers);
        }

        [Fact]
        public void IndexWritesOneRectangleForEachLasFile()
        {
            // A culture whose decimal separator is a comma.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            // X runs 0 to 1000, which gives 500000 to 500010. Y runs 0 to 2000, which gives
            // 4000000 to 4000020, and Z runs 1000 to 3000, which gives 101 to 103. Return 1 and
            // return 2 are each counted once.
            string first = LasFile.Write(PathOf("a.las"), 0, new[] { LasFile.Point(0, 0, 1000, 1, 2, 2), LasFile.Point(1000, 2000, 3000, 2, 2, 2) });
            string second = LasFile.Write(PathOf("b.las"), 3, new[] { LasFile.Point(5000, 6000, 500, 1, 1, 2), LasFile.Point(5100, 6100, 500, 1, 1, 2) });
            Dialogs.WhenShown<frmIndex>(frm =>
            {
                frm.lstFiles.Items.AddRange(new object[] { first, second });
                frm.txtOutputLoc.Text = PathOf("index.shp");
                Dialogs.Accept(frm);
            });

            Click(LidarPlugin.IndexButtonName);

            Feature[] features = Esri.Shapefile.ReadAllFeatures(PathOf("index.shp"));
            Assert.Equal(2, features.Length);
            Assert.Equal(new[] { "Name", "FilePath", "Version", "PtCount", "MaxX", "MinX", "MaxY", "MinY", "MaxZ", "MinZ",
                "NumReturn1", "NumReturn2", "NumReturn3", "NumReturn4", "NumReturn5" }, features[0].Attributes.GetNames());
            Assert.Equal(new Envelope(500000, 500010, 4000000, 4000020), features[0].Geometry.EnvelopeInternal);
            // The rectangle's ring is closed, so it holds 5 points.
            Assert.Equal(5, features[0].Geometry.NumPoints);
            IAttributesTable row = features[0].Attributes;
            Assert.Equal(new object[] { "a", first, 1.2, 2.0, 500010.0, 500000.0, 4000020.0, 4000000.0, 103.0, 101.0, 1.0, 1.0, 0.0, 0.0, 0.0 },
                row.GetValues().Select(v => v is string ? v : Convert.ToDouble(v)).ToArray());
            Assert.Equal("b", features[1].Attributes["Name"]);
            // X = 5000 × 0.01 + 500000 = 500050 and 5100 gives 500051. Y = 6000 × 0.01 + 4000000 =
            // 4000060.
            Assert.Equal(new Envelope(500050, 500051, 4000060, 4000061), features[1].Geometry.EnvelopeInternal);
        }

        [Fact]
        public void IndexOfAFileThatIsNotLasEndsInTheFormatError()
        {
            string notLas = PathOf("notes.las");
            // 400 bytes is room for a whole 227-byte header, but the file does not begin with
            // LASF.
            File.WriteAllText(notLas, new string('x', 400));
            Dialogs.WhenShown<frmIndex>(frm =>
            {
                frm.lstFiles.Items.Add(notLas);
                frm.txtOutputLoc.Text = PathOf("index.shp");
                Dialogs.Accept(frm);
            });

            string message = Dialogs.MessageOf(() => Click(LidarPlugin.IndexButtonName));

            Assert.StartsWith("Wrong file format\n\n", message);
            // After the error, no index shapefile is written.
            Assert.False(File.Exists(PathOf("index.shp")));
        }
    }
}
