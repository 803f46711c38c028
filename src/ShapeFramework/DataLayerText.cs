using System;
using System.Collections.Generic;
using System.Data;
using Utilities.Geometry;
using Utilities.StringFormat;
using System.Drawing;

namespace VELVEMEX.ShapeFramework
{
    //XH	PZ	ZB	ZTMC	ZTYS	ZTDX	JD
    //1	W	584236.9499, 5516541.7065	宋体	[255;0;0;0]	28	90
    //2	T1	584236.9499, 5510785.6120	宋体	[255;0;0;0]	28	90
    //3	T2	584236.9499, 5505029.5175	宋体	[255;0;0;0]	28	90
    //4	T3	584236.9499, 5499273.4230	宋体	[255;0;0;0]	28	90
    //5	T4	584236.9499, 5493517.3285	宋体	[255;0;0;0]	28	90
    //6	T5	584236.9499, 5487761.2340	宋体	[255;0;0;0]	28	90
    //7	T6	584236.9499, 5482005.1395	宋体	[255;0;0;0]	28	90
    //8	5.0	592329.8485, 5516541.7065	宋体	[255;0;0;0]	32	90
    //9	10.0	592329.8485, 5510785.6120	宋体	[255;0;0;0]	32	90
    //10	15.0	592329.8485, 5505029.5175	宋体	[255;0;0;0]	32	90
    //11	20.0	592329.8485, 5499273.4230	宋体	[255;0;0;0]	32	90
    //12	25.0	592329.8485, 5493517.3285	宋体	[255;0;0;0]	32	90
    //13	30.0	592329.8485, 5487761.2340	宋体	[255;0;0;0]	32	90
    //14	35.0	592329.8485, 5482005.1395	宋体	[255;0;0;0]	32	90
    //15	田1	585904.0759, 5492969.7225	Microsoft YaHei UI	[255;255;255;255]	16	0
    //16	K8	594785.1666, 5491477.9649	Microsoft YaHei UI	[255;255;255;255]	11	0
    //17	K1	583639.5846, 5496107.0786	Microsoft YaHei UI	[255;255;255;255]	11	0
    //18	K7	593850.4583, 5488045.8244	Microsoft YaHei UI	[255;255;255;255]	11	0
    //19	K6	583674.0189, 5493114.0597	Microsoft YaHei UI	[255;255;255;255]	11	0
    //20	K5	589998.6996, 5483414.4501	Microsoft YaHei UI	[255;255;255;255]	11	0
    //21	K12	593045.1083, 5483784.7411	Microsoft YaHei UI	[255;255;255;255]	11	0
    //22	K11	584652.8380, 5488524.8298	Microsoft YaHei UI	[255;255;255;255]	11	0
    //23	K10	591282.8809, 5493731.8103	Microsoft YaHei UI	[255;255;255;255]	11	0
    //24	K3	583377.4638, 5492548.5039	Microsoft YaHei UI	[255;255;255;255]	11	0
    //25	K2	593311.3681, 5501449.7630	Microsoft YaHei UI	[255;255;255;255]	11	0
    //26	K4	591970.3019, 5487897.2909	Microsoft YaHei UI	[255;255;255;255]	11	0
    //27	K9	590459.4312, 5488470.4477	Microsoft YaHei UI	[255;255;255;255]	11	0
    //28	断层一	589467.1695, 5496784.6812	Times New Roman	[255;255;255;255]	12	0
    //29	断层一	589467.1695, 5499796.4316	Times New Roman	[255;255;255;255]	12	0
    //30	断层一	586990.4750, 5504156.8070	Times New Roman	[255;255;255;255]	10	0
    //31	断层二	591584.1521, 5496168.5188	Times New Roman	[255;255;255;255]	10	0
    //32	W8	597000.0000, 5520000.0000	Tw Cen MT	[255;0;0;0]	16	40
    //33	W1	584000.0000, 5520000.0000	Tw Cen MT	[255;0;0;0]	16	40
    //34	T1	600000.0000, 5515000.0000	Tw Cen MT	[255;0;0;0]	20	0
    //35	T2	600000.0000, 5510000.0000	Tw Cen MT	[255;0;0;0]	20	0
    //36	T3	600000.0000, 5505000.0000	Tw Cen MT	[255;0;0;0]	20	0
    //37	T4	600000.0000, 5500000.0000	Tw Cen MT	[255;0;0;0]	20	0
    //38	T5	600000.0000, 5495000.0000	Tw Cen MT	[255;0;0;0]	20	0
    //39	T6	600000.0000, 5490000.0000	Tw Cen MT	[255;0;0;0]	20	0
    //40	34.5	600000.0000, 5513200.0000	Times New Roman	[255;255;255;255]	14	0
    //41	T1	600000.0000, 5508200.0000	Times New Roman	[255;255;255;255]	14	0
    //42	T2	600000.0000, 5503200.0000	Times New Roman	[255;255;255;255]	14	0
    //43	T3	600000.0000, 5498200.0000	Times New Roman	[255;255;255;255]	14	0
    //44	T4	600000.0000, 5493200.0000	Times New Roman	[255;255;255;255]	14	0
    //45	T5	600000.0000, 5488200.0000	Times New Roman	[255;255;255;255]	14	0
    //46	T6	600000.0000, 5483200.0000	Times New Roman	[255;255;255;255]	14	0
    //47	W	605000.0000, 5520000.0000	Tw Cen MT	[255;0;0;0]	22	0

    public class TextRecord
    {
        /// <summary>
        /// Serial number from XH. It is the dictionary key, so it must be unique per layer.
        /// </summary>
        public int id;
        public string text;
        /// <summary>
        /// Stays null when ZB is empty or holds fewer than two numbers.
        /// </summary>
        public Utilities.Geometry.Point point;
        public Font font;
        public Color font_color;
        public double angle;
        public override string ToString()
        {
            return id + "," + text;
        }
    }

    /// <summary>
    /// Layer of free text labels: each row gives text, position, font name and size, colour and
    /// rotation angle.
    /// </summary>
    public class DataLayerText : DataLayer
    {
        private Dictionary<int, TextRecord> text_info = new Dictionary<int, TextRecord>();
        public Dictionary<int, TextRecord> TextInfo
        {
            get { return text_info; }
            set { text_info = value; }
        }

        public DataLayerText(DataManager data_manager, DataTable data_table, string layer_name)
            : base(data_manager, data_table, layer_name)
        {

        }

        protected override void InitializeFiledNameArray()
        {
            field_name_array = new string[] { "XH", "PZ", "ZB", "ZTMC", "ZTYS", "ZTDX", "JD" };
        }

        protected override bool ParseDataTable()
        {
            for (int i = 0; i < data_table.Rows.Count; i++)
            {
                TextRecord info = new TextRecord();
                // The double cast requires XH to be stored as a double, so an int or string column
                // throws InvalidCastException. The fraction is truncated, so 3.9 becomes id 3.
                info.id = (int)(double)data_table.Rows[i]["XH"];
                info.text = data_table.Rows[i]["PZ"].ToString();

                string pt_str = data_table.Rows[i]["ZB"].ToString();
                if (pt_str != "")
                {
                    string symbols = " ,\n\t";
                    char[] splitter = symbols.ToCharArray();
                    // Splitting on space, comma, newline and tab turns "584236.9499, 5516541.7065"
                    // into two entries, because empty pieces are removed.
                    string[] arr = pt_str.Split(splitter, StringSplitOptions.RemoveEmptyEntries);
                    // Numbers are read in pairs and each pair overwrites the point, so only the
                    // last complete pair is kept. An odd trailing number is ignored.
                    for (int j = 0; j + 1 < arr.Length; j += 2)
                    {
                        // double.Parse uses the current culture, so a locale with a comma decimal
                        // separator would misread values such as "584236.9499".
                        double x = double.Parse(arr[j]);
                        double y = double.Parse(arr[j + 1]);
                        info.point = new Utilities.Geometry.Point(x, y);
                    }
                }

                // The size is truncated to a whole number, so 11.8 gives an 11 point font. A size
                // that truncates to 0 or below makes the Font constructor throw.
                info.font = new Font(data_table.Rows[i]["ZTMC"].ToString(), (int)float.Parse(data_table.Rows[i]["ZTDX"].ToString()));

                info.font_color = Utilities.StringFormat.StringFormat.ToColor(data_table.Rows[i]["ZTYS"].ToString());

                // The unboxing cast requires JD to be stored as a double. An integer or string
                // column throws InvalidCastException.
                info.angle = (double)data_table.Rows[i]["JD"];

                // Rows with a repeated XH are dropped, and the first one is kept.
                if (text_info.ContainsKey(info.id) == false)
                {
                    text_info.Add(info.id, info);
                }
            }
            return true;
        }

        protected override bool AfterParseDataTable()
        {
            shape_layer = new ShapeLayerText(data_manager.Manager.ShapeManager, name, this);
            return true;
        }
    }
}
