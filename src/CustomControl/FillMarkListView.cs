/*
 * Fills a list view with fill-pattern brushes: one solid black row, then one tiled texture brush
 * for each image found under the application's image folder. InitializeDefaultFillMarkImages first
 * calls LoadFillMarkImages, which scans that folder recursively through ParseDirectoriesAndFiles
 * into fillmark_dictionary. It then adds the columns and one row per brush.
 */
using System.IO;
using System.Drawing;

using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Utilities.Drawing;
using System.Collections.Generic;

namespace VELVEMEX.CustomControl
{
    public class FillMarkListView : CustomListView
    {
        /// <summary>
        /// Keyed by bare file name, so an image in a subfolder with the same name as an earlier one
        /// replaces that brush.
        /// </summary>
        Dictionary<string, Utilities.Drawing.TextureBrush> fillmark_dictionary = new Dictionary<string, Utilities.Drawing.TextureBrush>();
        const string CONST_FILLMARK_FILENAME = "填充符";
        public FillMarkListView()
        {
        }
        
        public void InitializeDefaultFillMarkImages()
        {
            LoadFillMarkImages();
            
            // Zero width hides the first column, so the brush shows only in the second column's
            // subitem.
            Columns.Add(new BaseColumnHeader("", 0));
            Columns.Add(new BaseColumnHeader(CONST_FILLMARK_FILENAME, 160));
            
            BeginUpdate();
           
            Utilities.Drawing.SolidBrush bb = new Utilities.Drawing.SolidBrush(Color.Black);
            
            BaseItem bslki = new BaseItem("");
            BrushSubItem bsi2 = new BrushSubItem(bb);
            bslki.SubItems.Add(bsi2);
            Items.Add(bslki);

            foreach (Utilities.Drawing.TextureBrush b in fillmark_dictionary.Values)
            {
                BaseItem lki = new BaseItem("");
                BrushSubItem bsi = new BrushSubItem(b);
                lki.SubItems.Add(bsi);
                Items.Add(lki);
            }
            
            EndUpdate();
        }

        protected void LoadFillMarkImages()
        {
            // The last path segment is the same constant used as the column header, so the folder
            // and the header share one name.
            string path = Application.StartupPath + @"\image\VELVEMEX\" + CONST_FILLMARK_FILENAME;
            DirectoryInfo infos = new DirectoryInfo(path);
            // A missing folder loads nothing, which leaves only the black row in the list.
            if (!infos.Exists) return;
            FileSystemInfo[] fsis = infos.GetFileSystemInfos();
            ParseDirectoriesAndFiles(fsis);
        }
        protected void ParseDirectoriesAndFiles(FileSystemInfo[] infos)
        {
            if (infos == null) return;
            foreach (FileSystemInfo info in infos)
            {
                if (info is DirectoryInfo)
                {
                    DirectoryInfo di = (DirectoryInfo)info;
                    ParseDirectoriesAndFiles(di.GetFileSystemInfos());
                }
                else if (info is FileInfo)
                {
                    FileInfo fi = (FileInfo)info;
                    // The comparison is case-sensitive, so a file ending in .BMP is skipped.
                    if (fi.Extension == ".bmp" || fi.Extension == ".gif" || fi.Extension == ".ico")
                    {
                        Utilities.Drawing.TextureBrush bsh = new Utilities.Drawing.TextureBrush(Image.FromFile(fi.FullName), WrapMode.Tile);
                        fillmark_dictionary[fi.Name] = bsh;
                    }
                }
            }
        }
    }
}
