/*
 * Holds one drawing layer's source DataTable, its required column names and the ShapeLayer built
 * from it, and runs a fixed load sequence in the constructor. Subclasses supply the required
 * columns through InitializeFiledNameArray. The column check then runs, followed by the
 * before-parse, parse and after-parse hooks in that order, and the hooks run only when every
 * required column is present. DeleteSelf and Reset both take the layer out of its DataManager and
 * then delete or reset the shape layer.
 */
using System;
using System.Collections.Generic;


namespace VELVEMEX.ShapeFramework
{
    /// <summary>
    /// 图件的属性模板类
    /// </summary>
    [Serializable]
    public class DataLayer
    {
        /// <summary>
        /// Owner of this layer; DeleteSelf and Reset both call its Remove with this instance.
        /// </summary>
        protected DataManager data_manager;

        /// <summary>
        /// Assigned by a subclass's AfterParseDataTable, so it stays null when the column check
        /// fails; both delete paths test for null before using it.
        /// </summary>
        protected ShapeLayer shape_layer;

        /// <summary>
        /// ClassDefine.DataManager
        /// </summary>
        public DataManager DataManager
        {
            get { return data_manager; }
            set { data_manager = value; }
        }

        /// <summary>
        /// ClassDefine.ShapeLayer
        /// </summary>
        public ShapeLayer ShapeLayer
        {
            get { return shape_layer; }
            set { shape_layer = value; }
        }

        protected System.Data.DataTable data_table;

        public System.Data.DataTable DataTable
        {
            get
            {
                return data_table;
            }
            set
            {
                data_table = value;
            }
        }

        /// <summary>
        /// string
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Required column names read by CheckTableFields; null entries are ignored there.
        /// </summary>
        protected string[] field_name_array;

        /// <summary>
        /// string[]
        /// </summary>
        public string[] FieldNameArray
        {
            get { return field_name_array; }
            set { field_name_array = value; }
        }

        protected string name = "";

        /// <summary>
        /// 图件的属性模板类
        /// </summary>
        /// <param name="data_manager">数据管理类</param>
        /// <param name="data_table">绘图数据表</param>
        /// <param name="name">图层名称</param>
        public DataLayer(DataManager data_manager, System.Data.DataTable data_table, string name)
        {
            // The hooks run from this base constructor, before any subclass constructor body, so
            // subclass state they use must come from field initializers. The three parse results
            // are ignored, so a false from one stage does not stop the next.
            this.data_manager = data_manager;
            this.data_table = data_table;
            this.name = name;
            InitializeFiledNameArray();
            
            if (CheckTableFields())
            {
                BeforeParseDataTable();
                ParseDataTable();
                AfterParseDataTable();
            }
        }

        /// <summary>
        /// Subclasses must assign field_name_array here, because CheckTableFields reads its Length
        /// right after this call and the base version assigns nothing.
        /// </summary>
        protected virtual void InitializeFiledNameArray()
        {
        }

        /// <summary>
        /// CheckTableFields
        /// </summary>
        /// <returns></returns>
        public virtual bool CheckTableFields()
        {
            // Missing names are joined with a trailing comma; for a list {"井号","产液量"} and a table
            // lacking 产液量, the message reads "表：" + name + "  缺少字段：产液量,".
            string info = "";
            for (int i = 0; i < field_name_array.Length; i++)
            {
                if (field_name_array[i] != null && !data_table.Columns.Contains(field_name_array[i]))
                {
                    info += field_name_array[i] + ",";
                }
            }
            // A non-empty list shows a message box and returns false, which makes the constructor
            // skip all three parse hooks.
            if (info != "")
            {
                info = "表：" + name + "  缺少字段：" + info;
                System.Windows.Forms.MessageBox.Show(info);
                return false;
            }
            return true;
        }

        protected virtual bool BeforeParseDataTable()
        {
            return true;
        }

        protected virtual bool ParseDataTable()
        {
            return true;
        }

        protected virtual bool AfterParseDataTable()
        {
            return true;
        }

        protected virtual void BeforeDelete()
        { 
        }

        protected virtual void AfterDelete()
        {
            if (shape_layer != null)
            {
                shape_layer.DeleteSelf();
            }
        }

        /// <summary>
        /// DeleteSelf
        /// </summary>
        public void DeleteSelf()
        {
            // Order matters: BeforeDelete runs while the layer is still registered, then it is
            // removed, and AfterDelete deletes the shape layer last.
            BeforeDelete();
            data_manager.Remove(this);
            AfterDelete();
        }

        public void Reset()
        {
            // Unlike DeleteSelf, no hooks run, and the shape layer is reset rather than deleted.
            data_manager.Remove(this);

            if (shape_layer != null)
            {
                shape_layer.Reset();
            }
        }
    }
}
