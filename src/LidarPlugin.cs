using System.IO;
using System.Windows.Forms;
using MapWindow.Interfaces;

namespace LidarReader
{
    /// <summary>
    /// The plug-in that the host loads: one toolbar button for each of the two commands, importing
    /// LAS files into point shapefiles and building an extent index of LAS files.
    /// </summary>
    public class LidarPlugin : IPlugin
    {
        internal const string ImportButtonName = "Import LAS Files";
        internal const string IndexButtonName = "Create LAS Index";

        private IMapWin g_mapWin;

        public void Initialize(IMapWin MapWin, int ParentHandle)
        {
            g_mapWin = MapWin;
            g_mapWin.Toolbar.AddButton(ImportButtonName);
            g_mapWin.Toolbar.AddButton(IndexButtonName);
        }

        public void ItemClicked(string ItemName, ref bool Handled)
        {
            if (ItemName == ImportButtonName)
            {
                ImportLasFiles();
                Handled = true;
            }
            else if (ItemName == IndexButtonName)
            {
                using (frmIndex frm = new frmIndex())
                {
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        Lidar.CreateMBRIndex(frm, g_mapWin);
                    }
                }
                Handled = true;
            }
        }

        /// <summary>
        /// Each LAS file goes into a shapefile of its own base name, beside it or in the chosen
        /// folder. Only shapefiles that got points are added to the map.
        /// </summary>
        private void ImportLasFiles()
        {
            using (frmLidarImport frm = new frmLidarImport())
            {
                if (frm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                foreach (object item in frm.lstFiles.Items)
                {
                    string lasFile = item.ToString();
                    string folder = frm.rdoOriginalLoc.Checked ? Path.GetDirectoryName(lasFile) : frm.txtOutputDir.Text;
                    string shpFile = Path.Combine(folder, Path.GetFileNameWithoutExtension(lasFile) + ".shp");
                    if (Lidar.ImportLas(frm, lasFile, shpFile, g_mapWin) && frm.chkAddShpFile.Checked)
                    {
                        g_mapWin.Layers.Add(shpFile);
                    }
                }
            }
        }
    }
}
