// The host's part of VELVEMEX and no more: one window with a tab page per main control, each
// control created and fed as the host program did. Arguments: [GraphicsType] [data file (.xml)].
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace VelvemexExample
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            string graphicsType = args.Length > 0 ? args[0] : "井位图";
            string dataFile = args.Length > 1 ? args[1] : Path.Combine(Application.StartupPath, "sample.xml");
            Application.EnableVisualStyles();
            Application.Run(new HostForm(graphicsType, dataFile));
        }
    }

    class HostForm : Form
    {
        readonly string graphicsType;
        readonly string dataFile;
        readonly TabControl tabs = new TabControl();

        public HostForm(string graphicsType, string dataFile)
        {
            this.graphicsType = graphicsType;
            this.dataFile = dataFile;
            Text = "VELVEMEX - " + graphicsType;
            Size = new System.Drawing.Size(1200, 800);
            tabs.Dock = DockStyle.Fill;
            Controls.Add(tabs);
            AddPage("VelvemexMainForm");
            AddPage("vectShapes");
            AddPage("ShapeFramework.MainForm");
        }

        TabPage AddPage(string title)
        {
            TabPage page = new TabPage(title);
            tabs.TabPages.Add(page);
            return page;
        }

        DataSet ReadData()
        {
            DataSet ds = new DataSet();
            if (File.Exists(dataFile))
                ds.ReadXml(dataFile);
            return ds;
        }

        void WriteData(DataSet ds)
        {
            ds.WriteXml(dataFile, XmlWriteMode.WriteSchema);
        }
    }
}
