/*
 * Holds the DataLayer objects built from a DataSet and lets layers find each other and their
 * tables. Assigning DataSet resets the current layers, then creates one layer for each table whose
 * name maps to a known layer name, and finally adds a "公共层" layer that has no table. Layer names
 * come from Manager.SjyidToTableNameList whenever that list has entries. Other layers reach well
 * data through GetWellInfo and GetWellDataRecordByWellID, which find the well layer by the name
 * "井位图".
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Collections.Generic;
using System.Data;
using Utilities.StringFormat;

namespace VELVEMEX.ShapeFramework
{
    [Serializable]
    public class DataManager : List<DataLayer>
    {
        private Manager manager;
       private DataSet data_set;
       public Manager Manager
        {
            get { return manager; }
        }
       public DataSet DataSet
        {
            get { return data_set; }
            // Even assigning the same DataSet again rebuilds every layer. Reset must run first,
            // while the old layers are still in the list.
            set 
            { 
                data_set = value;
                Reset();                
                CreateDataLayers();
            }
        }

       public DataTable GetDataTableByName(string table_name)
       {
           string talbe_tagname = "";
           // When SjyidToTableNameList has entries, table_name serves only as a key into it and
           // the mapped value is the table name searched for; otherwise table_name is searched for
           // as it is.
           if (manager.SjyidToTableNameList.Count != 0)
           {
               if (manager.SjyidToTableNameList.ContainsKey(table_name))
               {
                   talbe_tagname = manager.SjyidToTableNameList[table_name];
               }
           }
           else
           {
               talbe_tagname = table_name;
           }

           if (data_set.Tables.Contains(talbe_tagname))
               return data_set.Tables[talbe_tagname];

           return null;
       }

       public DataLayer GetDataLayerByName(String layer_name)
       {           
           // A linear search in list order, so when several layers share a name the first one
           // added wins. All contour tables are named "等值线图", so with tables 水淹图 and then 等值线图
           // this returns the layer built from 水淹图.
           foreach (DataLayer data_layer in this)
           {
               if (data_layer.Name == layer_name)
                   return data_layer;
           }

           return null;
       }

       /// <summary>
       /// get well info based on well id
       /// </summary>
       /// <param name="well_id"></param>
       /// <returns></returns>
       public WellDataRecord GetWellDataRecordByWellID(string well_id)
       {
           // Returns null when no layer is named 井位图 or that layer is not a DataLayerWell.
           DataLayerWell data_layer_well = GetDataLayerByName("井位图") as DataLayerWell;
           if (data_layer_well != null)
           {
               return data_layer_well.GetWellDataRecordByWellID(well_id);
           }

           return null;
       }

       public Dictionary<String, WellDataRecord> GetWellInfo()
       {
           DataLayerWell data_layer_well = GetDataLayerByName("井位图") as DataLayerWell;
           if (data_layer_well != null)
           {
               return data_layer_well.WellInfo;
           }

           return null;
       }

       public DataManager(Manager manager)
        {
            this.manager = manager;
        }

        private void Reset()
        {
            // Clears the shape manager's selection before any layer is reset.
            manager.ShapeManager.ClearSelectShape();

            // The loop ends only if each DataLayer.Reset removes that layer from this list;
            // otherwise this[0] never changes.
            while (this.Count > 0)
            {
                this[0].Reset();
            }

            this.Clear();
        }        

        private void CreateDataLayers()
        {
            // Registers the resolver before any layer is created.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            
            foreach (DataTable data_table in data_set.Tables)
            {
                String sjyid = data_table.TableName;
                // Table names are data-source ids; without a mapping the id is used directly, and an
                // id missing from a present mapping creates no layer.
                String layer_name = this.manager.SjyidToTableNameList.Count == 0 ? sjyid : "";
                if (this.manager.SjyidToTableNameList.ContainsKey(sjyid))
                    layer_name = this.manager.SjyidToTableNameList[sjyid];
                CreateDataLayerByLayerName(layer_name, data_table);
            }

            // Added after every table layer and with no table, so it is always the last layer.
            CreateDataLayerByLayerName("公共层", null);
        }

        static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs e)
        {            
            // Matches on a substring of the requested assembly name and loads from the
            // ComponentsDir folder under the startup path. Any other assembly gets null, so its
            // normal resolution failure follows.
            if (e.Name.Contains("VELVEMEX"))
                return Assembly.LoadFrom(System.Windows.Forms.Application.StartupPath + "\\ComponentsDir\\VELVEMEX.dll");
            else if (e.Name.Contains("Utilities"))
                return Assembly.LoadFrom(System.Windows.Forms.Application.StartupPath + "\\ComponentsDir\\Utilities.dll");
            else
                return null;
        }

        private void CreateDataLayerByLayerName(string layer_name, DataTable data_table)
        {
            DataLayer data_layer = null;

            // Names not listed here create no layer. Background and contour names each collapse
            // into one fixed layer name; for example, 背景图 becomes 图片批注.
            switch (layer_name)
            {
                case "公共层":
                    data_layer = new DataLayerPublic(this, data_table, layer_name);
                    break;
                case "图例":
                case "背景图":
                    data_layer = new DataLayerBackGround(this, data_table, "图片批注"); 
                    break;
                case "井位图":
                    data_layer = new DataLayerWell(this, data_table, layer_name);
                    break;
                case "开采现状图":
                case "开采现状对比图":
                case "注水现状图":
                case "注水现状对比图":
                    data_layer = new DataLayerStatusNew(this, data_table, layer_name);
                    break;
                case "井位图标":
                case "预警图":
                    data_layer = new DataLayerWarning(this, data_table, layer_name);
                    break;
                case "井网图":
                    data_layer = new DataLayerWellNet(this, data_table, layer_name);
                    break;
                case "文字批注":
                    data_layer = new DataLayerText(this, data_table, layer_name);
                    break;
                case "管线图":
                case "图形批注":
                case "底部构造":
                case "含油面积":
                case "有效厚度线":
                    data_layer = new DataLayerAuxiliaryLine(this, data_table, layer_name);                        
                    break;
                case "断层线":
                    data_layer = new DataLayerFault(this, data_table, layer_name);
                    break;
                case "边界线":
                    data_layer = new DataLayerBoundary(this, data_table, layer_name);
                    break;
                case "等值线图":
                case "有效厚度等值线图":
                case "砂岩厚度等值线图":
                case "油藏压力等值线图":
                case "油藏渗透率等值线图":
                case "含油孔隙度等值线图":
                case "含油饱和度等值线图":
                case "水淹图":
                case "底部构造等值线图":
                    data_layer = new DataLayerContourMap(this, data_table, "等值线图");
                    break;
            }

            if (data_layer != null)
            {
                this.Add(data_layer);
            }

        }
    }
}
