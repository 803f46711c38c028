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
            DevExpress.XtraTab.XtraTabPage page = new DevExpress.XtraTab.XtraTabPage();
            page.Text = "VelvemexMainForm";
            tabs.TabPages.Add(page);
            Load += delegate { AddVelvemexMainForm(page); };
            DevExpress.XtraTab.XtraTabPage vectPage = new DevExpress.XtraTab.XtraTabPage();
            vectPage.Text = "vectShapes";
            tabs.TabPages.Add(vectPage);
            Load += delegate { AddVectShapes(vectPage); };
            AddShapeFrameworkMainForm();
        }

        // VelvemexMainForm sits in a panel on an XtraTabPage (it looks for the tab page two levels up);
        // it is created once the window has its size.
        void AddVelvemexMainForm(DevExpress.XtraTab.XtraTabPage page)
        {
            Panel panel = new Panel();
            panel.Dock = DockStyle.Fill;
            page.Controls.Add(panel);
            DataSet ds = ReadData();
            VELVEMEX.VelvemexMainForm map = CreateVelvemexMainForm(panel, graphicsType, ds);
            map.DatasourceManagerSaveAll += delegate { WriteData(ds); };
            map.Velvemex_PopupMenuClick2 += delegate { MessageBox.Show(map.CurrentSelectNews, "Velvemex_PopupMenuClick2"); };
        }

        // The host's popup items, each with its parameters.
        const string PopupMenuInit = "<Menus><Menu Caption=\"井史查询\"><Param Name=\"功能\">井史</Param></Menu>" +
            "<Menu Caption=\"生产曲线\"><Param Name=\"功能\">生产曲线</Param></Menu></Menus>";

        // The selection: for 多井对比图 and 连井栅状图, JH is the well chain.
        static string SelectNews(string graphicsType)
        {
            string jh = graphicsType == "多井对比图" || graphicsType == "连井栅状图" ? "W1-W2-W3" : "W1";
            return "DW=采油一厂;QC=示例区块;NY=202401;JH=" + jh + ";YHM=admin;JDMC=" + graphicsType;
        }

        // Every table of the data set is a layer of the same name.
        static System.Collections.Generic.Dictionary<string, string> TableNames(DataSet ds)
        {
            System.Collections.Generic.Dictionary<string, string> names = new System.Collections.Generic.Dictionary<string, string>();
            foreach (DataTable table in ds.Tables)
                names[table.TableName] = table.TableName;
            return names;
        }

        public static VELVEMEX.VelvemexMainForm CreateVelvemexMainForm(Control parent, string graphicsType, DataSet ds)
        {
            VELVEMEX.VelvemexMainForm map = new VELVEMEX.VelvemexMainForm(parent);
            map.Dock = DockStyle.Fill;
            map.TableNameToSjyidList = TableNames(ds);
            map.SetParent(parent);
            map.GraphicsType = graphicsType;
            map.CurrentSelectNews = SelectNews(graphicsType);
            map.setPopupMenu(PopupMenuInit);
            map.WellInfo = ds;
            return map;
        }

        // vectShapes sits in a panel on its XtraTabPage too, and is fed as VelvemexMainForm is.
        void AddVectShapes(DevExpress.XtraTab.XtraTabPage page)
        {
            Panel panel = new Panel();
            panel.Dock = DockStyle.Fill;
            page.Controls.Add(panel);
            DataSet ds = ReadData();
            VELVEMEX.vectShapes map = CreateVectShapes(panel, graphicsType, ds);
            map.DatasourceManagerSaveAll += delegate { WriteData(ds); };
            map.Velvemex_PopupMenuClick2 += delegate { MessageBox.Show(map.CurrentSelectNews, "Velvemex_PopupMenuClick2"); };
        }

        public static VELVEMEX.vectShapes CreateVectShapes(Control parent, string graphicsType, DataSet ds)
        {
            VELVEMEX.vectShapes map = new VELVEMEX.vectShapes(parent);
            map.Dock = DockStyle.Fill;
            map.TableNameToSjyidList = TableNames(ds);
            map.GraphicsType = graphicsType;
            map.CurrentSelectNews = SelectNews(graphicsType);
            map.setPopupMenu(PopupMenuInit);
            map.WellInfo = ds;
            return map;
        }

        // ShapeFramework.MainForm on its own XtraTabPage, fed from shapeframework.xml beside the program.
        void AddShapeFrameworkMainForm()
        {
            DevExpress.XtraTab.XtraTabPage page = new DevExpress.XtraTab.XtraTabPage();
            page.Text = "ShapeFramework.MainForm";
            tabs.TabPages.Add(page);
            string file = Path.Combine(Application.StartupPath, "shapeframework.xml");
            DataSet ds = new DataSet();
            ds.ReadXml(file);
            VELVEMEX.ShapeFramework.MainForm map = CreateShapeFrameworkMainForm(page, graphicsType, ds);
            map.DatasourceManagerSaveAll += delegate { ds.WriteXml(file, XmlWriteMode.WriteSchema); };
            map.Velvemex_PopupMenuClick2 += delegate { MessageBox.Show(map.CurrentSelectorInfoXML, "Velvemex_PopupMenuClick2"); };
        }

        public static VELVEMEX.ShapeFramework.MainForm CreateShapeFrameworkMainForm(Control parent, string graphicsType, DataSet ds)
        {
            VELVEMEX.ShapeFramework.MainForm map = new VELVEMEX.ShapeFramework.MainForm(parent);
            map.Dock = DockStyle.Fill;
            map.GraphicsType = graphicsType;
            map.SjyidToTableNameList = TableNames(ds);
            map.CurrentSelectorInfoXML = "DW=采油一厂;QK=样例区块;CW=萨一组;NY=2024年;JH=J1;YHM=admin;JDMC=油层有效厚度等值线";
            // There is no drive D: here, so the parameter files and pictures live beside the program.
            map.selector_info.Parameter = Path.Combine(Application.StartupPath, "Parameter") + Path.DirectorySeparatorChar;
            map.selector_info.Image = Path.Combine(Application.StartupPath, "image") + Path.DirectorySeparatorChar;
            map.CreateWorkPlace();
            map.setPopupMenu("<Menus><Menu Caption=\"井史查询\"><Param Name=\"功能\">井史</Param></Menu></Menus>");
            map.DataSet = ds;
            return map;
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
