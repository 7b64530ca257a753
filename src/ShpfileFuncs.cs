/*
 * Deletes a shapefile together with the companion files that share its base name, showing a
 * message box for each file that cannot be removed rather than throwing.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace LidarReader
{
    class ShpfileFuncs
    {
        /// <summary>
        /// Does nothing unless the .shp path itself exists, so companions left without it are not
        /// touched.
        /// </summary>
        public static void deleteShapefile(string shpFile)
        {
            if (File.Exists(shpFile))
            {
                System.Collections.ArrayList al = new System.Collections.ArrayList();
                al.Add(shpFile);
                // Companion names come from lowercasing the whole path and replacing ".shp", so
                // "C:\Out\Pts.shp" gives "c:\out\pts.shx", which still matches because Windows
                // paths ignore case. A path without ".shp" maps every entry to itself lowercased,
                // and the Exists check skips the repeats once that file is gone.
                string newFilename = shpFile.ToLower().Replace(".shp", ".shx");
                al.Add(newFilename);
                newFilename = shpFile.ToLower().Replace(".shp", ".dbf");
                al.Add(newFilename);
                newFilename = shpFile.ToLower().Replace(".shp", ".prj");
                al.Add(newFilename);
                newFilename = shpFile.ToLower().Replace(".shp", ".sbn");
                al.Add(newFilename);
                newFilename = shpFile.ToLower().Replace(".shp", ".sbx");
                al.Add(newFilename);
                newFilename = shpFile.ToLower().Replace(".shp", ".fbn");
                al.Add(newFilename);
                // ".shp.xml" keeps the full original name and adds ".xml", giving for example
                // pts.shp.xml.
                newFilename = shpFile.ToLower().Replace(".shp", ".shp.xml");
                al.Add(newFilename);
                newFilename = shpFile.ToLower().Replace(".shp", ".fbx");
                al.Add(newFilename);
                newFilename = shpFile.ToLower().Replace(".shp", ".ain");
                al.Add(newFilename);
                newFilename = shpFile.ToLower().Replace(".shp", ".aih");
                al.Add(newFilename);
                newFilename = shpFile.ToLower().Replace(".shp", ".ixs");
                al.Add(newFilename);
                newFilename = shpFile.ToLower().Replace(".shp", ".mxs");
                al.Add(newFilename);
                newFilename = shpFile.ToLower().Replace(".shp", ".atx");
                al.Add(newFilename);
                newFilename = shpFile.ToLower().Replace(".shp", ".mwsr");
                al.Add(newFilename);
                // A file that fails to delete shows a message box instead of an exception, and the
                // loop goes on with the later files.
                foreach (string x in al)
                {
                    try
                    {
                        // The Exists check skips companions that were never created.
                        if (File.Exists(x))
                        {
                            File.Delete(x);
                        }
                    }
                    catch (Exception f)
                    {
                        MessageBox.Show(f.Message + "\n\n" + f.StackTrace);
                    }
                }
            }
        }
    }
}
