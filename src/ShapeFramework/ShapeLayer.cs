/*
 * Holds one drawable layer of shapes as a list that is serialised with its settings and registered
 * in a ShapeManager, which orders the layers. The full constructor runs the build sequence: it
 * loads the layer's parameter file, runs BeforeCreateShapes and CreateShapes (virtual hooks that
 * subclasses fill from their data layer), then adds the layer to the manager and refreshes the
 * tree list and canvas. Display settings such as Name, Visible and CanDrag live in the Parameter
 * object. PropertyChanged pushes edited settings into each shape and writes the file back. Drawing
 * runs in list order while hit-testing runs from the end, so the last-drawn shape is found first.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Collections.Generic;

using Utilities.Geometry;
using Utilities.Serialize;
using Utilities.Transform;

using Point = Utilities.Geometry.Point;
using Rectangle = Utilities.Geometry.Rectangle;

namespace VELVEMEX.ShapeFramework
{
    [Serializable]
    public class ShapeLayer : List<Shape>
    {
        /// <summary>
        /// Not serialised, so it is null after deserialising until it is set again; selection,
        /// canvas and main-form access all go through it.
        /// </summary>
        [NonSerialized]
        protected ShapeManager shape_manager;
        /// <summary>
        /// Source of records for CreateShapes; not serialised, and when it is null the base
        /// CreateShapes reports false.
        /// </summary>
        [NonSerialized]
        protected DataLayer data_layer;
        /// <summary>
        /// id and save_to_database are serialised with the layer; save_to_database gates
        /// SaveToDatabase.
        /// </summary>
        protected int id;
        protected bool save_to_database;
        /// <summary>
        /// Only stored and returned through UndoShapeLayer in this class; not serialised.
        /// </summary>
        [NonSerialized]
        protected ShapeLayer undo_shape_layer;

        [Browsable(false)]
        public ShapeManager ShapeManager
        {
            get { return shape_manager; }
            set { shape_manager = value; }
        }
        [Browsable(false)]
        public DataLayer DataLayer
        {
            get { return data_layer; }
            set { data_layer = value; }
        }
        [DisplayName("ID")]
        [Category("ShapeLayer")]
        public int ID
        {
            get { return id; }
            set { id = value; }
        }
        /// <summary>
        /// Name, Caption, Visible, CanEdit and CanDrag read and write the Parameter object, so
        /// replacing Parameter (ReadParameter, Copy) changes all of them at once.
        /// </summary>
        [DisplayName("图层名称")]
        [Category("ShapeLayer")]
        public string Name
        {
            get { return Parameter.Name; }
            set { Parameter.Name = value; }
        }
        [DisplayName("图层标题")]
        [Category("ShapeLayer")]
        public string Caption
        {
            get { return Parameter.Caption; }
            set { Parameter.Caption = value; }
        }
        [DisplayName("是否显示")]
        [Category("ShapeLayer")]
        public bool Visible
        {
            get { return Parameter.Visible; }
            set { Parameter.Visible = value; }
        }
        [DisplayName("是否支持编辑")]
        [Category("ShapeLayer")]
        public bool CanEdit
        {
            get { return Parameter.CanEdit; }
            set { Parameter.CanEdit = value; }
        }
        [DisplayName("是否可以拖动")]
        [Category("ShapeLayer")]
        [DefaultValue(true)]
        public bool CanDrag
        {
            get { return Parameter.CanDrag; }
            set { Parameter.CanDrag = value; }
        }
        [DisplayName("是否可以入库")]
        [Category("ShapeLayer")]
        [DefaultValue(false)]
        public bool SaveToDataBase
        {
            get { return save_to_database; }
            set { save_to_database = value; }
        }
        public ShapeLayer UndoShapeLayer
        {
            get { return undo_shape_layer; }
            set { undo_shape_layer = value; }
        }

        /// <summary>
        /// Subclass overrides of ReadParameter load their own parameter type instead, so for them
        /// this object keeps its initial values apart from what the constructors and setters write.
        /// </summary>
        public Parameter Parameter = new Parameter();
        /// <summary>
        /// Stays empty for layers made by the short constructor; the full constructor sets it to
        /// the selector's parameter prefix + name + ".par".
        /// </summary>
        protected string ParameterFilePath = "";

        /// <summary>
        /// Lightweight constructor used by Clone: it reads no file, creates no shapes and does not
        /// register with the manager.
        /// </summary>
        public ShapeLayer(ShapeManager shape_manager, string name)
        {
            this.shape_manager = shape_manager;
            Name = name;
            Caption = name;
        }
        public ShapeLayer(ShapeManager shape_manager, string name, DataLayer data_layer)
        {
            // Order matters here. The path must be set before ReadParameter, and ReadParameter
            // runs before Name and Caption are assigned, so the given name overrides any name the
            // file held. Virtual hooks called here run before any derived constructor body, though
            // derived field initialisers have already run.
            ParameterFilePath =  shape_manager.Manager.SelectorInfo.Parameter + name + ".par";
            ReadParameter();
            this.shape_manager = shape_manager;
            Name = name;
            Caption = name;
            this.data_layer = data_layer;
            // The result of CreateShapes is not checked, so the layer is registered even when
            // nothing was created.
            BeforeCreateShapes();
            CreateShapes();
            AddSelf();
        }

        /// <summary>
        /// Builds an unregistered layer through the short constructor and copies into it; see Copy
        /// for what ends up shared.
        /// </summary>
        public virtual ShapeLayer Clone()
        {
            ShapeLayer shape_layer = new ShapeLayer(shape_manager, this.Name);
            shape_layer.Copy(this);
            return shape_layer;
        }
        /// <summary>
        /// Shares rather than duplicates. Parameter becomes the same object as other's, so the
        /// assignments that follow write into that shared object. Shapes are added by reference and
        /// their ShapeLayer is not changed. Clear runs first, so the result holds exactly other's
        /// shapes.
        /// </summary>
        public virtual void Copy(ShapeLayer other)
        {
            this.ShapeManager = other.ShapeManager;
            this.DataLayer = other.DataLayer;
            this.Parameter = other.Parameter;
            this.ID = other.ID;
            this.Name = other.Name;
            this.Caption = other.Caption;
            this.Visible = other.Visible;
            this.CanEdit = other.CanEdit;
            this.CanDrag = other.CanDrag;
            this.Clear();
            for (int i = 0; i < other.Count; ++i)
                this.Add(other[i]);
        }
        /// <summary>
        /// Linear search that returns the first shape with an equal name, or null when none
        /// matches.
        /// </summary>
        public Shape GetShapeByName(string name)
        {
            foreach (Shape shape in this)
            {
                if (shape.Name == name)
                    return shape;
            }
            return null;
        }

        /// <summary>
        /// 读取参数文件
        /// </summary>
        protected virtual void ReadParameter()
        {
            Parameter = NewSerializeHelper<Parameter>.Deserialize2File(ParameterFilePath);
        }
        /// <summary>
        /// 写入参数文件
        /// </summary>
        public virtual void WriteParameter()
        {
            // PropertyChanged calls this after every change, writing to ParameterFilePath.
            NewSerializeHelper<Parameter>.Serialize2File(Parameter, ParameterFilePath);
        }
        /// <summary>
        /// 创建形状之前
        /// </summary>
        public virtual void BeforeCreateShapes()
        {
            // Empties the list so a rebuild starts from nothing; overrides call this first.
            Clear();
        }
        /// <summary>
        /// 创建默认的参数
        /// </summary>
        public virtual void CreateDefaultParameter()
        { }
        /// <summary>
        /// 创建形状
        /// </summary>
        public virtual bool CreateShapes()
        {
            // Only guards against a missing data layer; overrides call it first and treat false as
            // nothing to build.
            if (data_layer == null)
                return false;

            return true;
        }
        /// <summary>
        /// 属性改变
        /// </summary>
        public virtual void PropertyChanged(string property_name)
        {
            // property_name is the DisplayName text of the edited property; every shape is updated
            // before the parameter file is saved.
            foreach (Shape shape in this)
                ShapePropertyChanged(shape, property_name);
            WriteParameter();
        }
        protected virtual void SetDefaultProperty(Shape shape)
        { }
        /// <summary>
        /// 形状属性改变
        /// </summary>
        protected virtual void ShapePropertyChanged(Shape shape, string property_name)
        {
            // The case labels match the DisplayName attributes of CanEdit and CanDrag; other names
            // are left to overrides.
            switch (property_name)
            {
                case "是否支持编辑":
                    shape.CanEdit = CanEdit;
                    break;
                case "是否可以拖动":
                    shape.CanDrag = CanDrag;
                    break;
            }
        }
        /// <summary>
        /// 绘制
        /// </summary>
        public virtual void Draw(Graphics graphics, TransformMatrix matrix)
        {
            // Shapes draw in list order, so later ones paint over earlier ones.
            for (int i = 0; i < Count; ++i)
            {
                this[i].Draw(graphics, matrix);
            }
        }
        /// <summary>
        /// 是否包含形状
        /// </summary>
        public virtual Shape Contains(Point pt)
        {
            // Scans from the end so the topmost (last drawn) shape containing the point wins;
            // returns null when none does.
            for (int i = Count - 1; i >= 0; --i)
            {
                Shape shape = this[i];
                if (shape.Contains(pt))
                {
                    return shape;
                }
            }
            return null;
        }
        /// <summary>
        /// 测试形状
        /// </summary>
        public void TestShape(MouseEventArgument e, List<Shape> shape_list)
        {
            // Accumulates hits into the caller's list, which may already hold shapes from other
            // layers. Each previously tested shape is first unflagged and invalidated so it is
            // redrawn. A shape still hit is flagged again unless it is already in shape_list, in
            // which case it stays unflagged.
            for (int i = Count - 1; i >= 0; --i)
            {
                Shape shape = this[i];
                if (shape.Tested)
                {
                    shape.Tested = false;
                    shape.Invalidate();
                }
                if (shape.Select(e) && !shape_list.Contains(shape))
                {
                    shape_list.Add(shape);
                    shape.Tested = true;
                }
            }
        }
        /// <summary>
        /// 选择形状
        /// </summary>
        public Shape Select(MouseEventArgument e)
        {
            // Returns the topmost shape that accepts the mouse event, or null.
            for (int i = Count - 1; i >= 0; --i)
            {
                Shape shape = this[i];
                if (shape.Select(e))
                {
                    return shape;
                }
            }
            return null;
        }
        /// <summary>
        /// 选择形状
        /// </summary>
        public List<Shape> Select(Rectangle rc)
        {
            // Collects every shape the rectangle selects, topmost first; the list is empty when
            // none match.
            List<Shape> shape_list = new List<Shape>();
            for (int i = Count - 1; i >= 0; --i)
            {
                Shape shape = this[i];
                if (shape.Select(rc))
                {
                    shape_list.Add(shape);
                }
            }
            return shape_list;
        }
        /// <summary>
        /// 加载
        /// </summary>
        public virtual void Load()
        {
            foreach (Shape shape in this)
            {
                shape.Load();
            }
        }
        /// <summary>
        /// 保存
        /// </summary>
        public virtual void Save()
        {
            foreach (Shape shape in this)
            {
                shape.Save();
            }
        }
        /// <summary>
        /// 保存到数据库
        /// </summary>
        public void SaveToDatabase()
        {
            // Skipped entirely unless the SaveToDataBase flag is set; Save and SaveToFile have no
            // such gate.
            if (SaveToDataBase)
            {
                foreach (Shape shape in this)
                {
                    shape.SaveToDatabase();
                }
            }
        }
        /// <summary>
        /// 保存到文件
        /// </summary>
        public void SaveToFile()
        {
            foreach (Shape shape in this)
            {
                shape.SaveToFile();
            }
        }
        /// <summary>
        /// 添加
        /// </summary>
        public virtual void AddList(List<Shape> shape_list)
        {
            // Takes each shape into this layer and also flattens its direct children into it;
            // grandchildren are not visited and nothing checks for duplicates.
            foreach (Shape shape in shape_list)
            {
                shape.ShapeLayer = this;
                this.Add(shape);
                if (shape.Childrens != null)
                {
                    foreach (Shape child in shape.Childrens)
                    {
                        child.ShapeLayer = this;
                        this.Add(child);
                    }
                }
            }
        }
        /// <summary>
        /// Refreshes the layer tree and repaints, so shape_manager and its main form must be set.
        /// </summary>
        protected virtual void AfterAdd()
        {
            shape_manager.Manager.MainForm.UpdateShapeLayerTreeList();
            shape_manager.Canvas.Invalidate();
        }
        /// <summary>
        /// 添加自己
        /// </summary>
        public void AddSelf()
        {
            // Registration comes before AfterAdd so the refreshed tree list includes this layer.
            shape_manager.Add(this);
            AfterAdd();
        }
        protected virtual void BeforeDelete()
        {
            // Removes this layer's shapes from the manager's selection; the index advances only
            // when nothing was removed, so adjacent matches are not skipped.
            for (int i = 0; i < shape_manager.SelectedShapeList.Count; )
            {
                if (shape_manager.SelectedShapeList[i].ShapeLayer == this)
                    shape_manager.SelectedShapeList.RemoveAt(i);
                else
                    ++i;
            }
            if (shape_manager.ActiveShapeLayer == this)
                shape_manager.ActiveShapeLayer = null;
        }
        protected virtual void AfterDelete()
        {
            shape_manager.SelectShapesBorder.UpdateBorderRectangle();
            shape_manager.Manager.MainForm.UpdateShapeLayerTreeList();
            shape_manager.Canvas.Invalidate();
        }
        /// <summary>
        /// 删除自己
        /// </summary>
        public void DeleteSelf()
        {
            // Selection is cleared before the shapes are deleted, and the selection border is
            // recomputed only after the layer has left the manager.
            BeforeDelete();
            while (this.Count > 0)
            {
                // Deletes from the last shape backwards; the loop expects each Shape.DeleteSelf to
                // take that shape out of this list, since Count must fall for the loop to end.
                this[this.Count - 1].DeleteSelf();
            }
            shape_manager.Remove(this);
            AfterDelete();
        }
        /// <summary>
        /// 重置
        /// </summary>
        public void Reset()
        {
            // Uses the same removal pattern as DeleteSelf and relies on Shape.Reset to take each
            // shape out, but does no selection clean-up, tree refresh or repaint.
            while (this.Count > 0)
            {
                this[this.Count - 1].Reset();
            }
            this.Clear();
            shape_manager.Remove(this);
        }
        /// <summary>
        /// 移动
        /// </summary>
        protected void Move(int i)
        {
            // Clamps the target to 0..Count-1: with five layers, 9 becomes 4 and -1 becomes 0. The
            // index is taken before removal, so with layers [A,B,C,D], moving A to 2 gives
            // [B,C,A,D] (A lands after C), while moving D to 1 gives [A,D,B,C] (D lands before B).
            if (i < 0)
                i = 0;
            else if (i > shape_manager.Count - 1)
                i = shape_manager.Count - 1;
            shape_manager.Remove(this);
            shape_manager.Insert(i, this);
            MovePost();
        }
        /// <summary>
        /// 移动
        /// </summary>
        public void Move(ShapeLayer shape_layer_destination)
        {
            // A destination that is not in the manager gives IndexOf -1, which Move clamps to
            // index 0.
            Move(shape_manager.IndexOf(shape_layer_destination));
        }
        protected virtual void MovePost()
        {
            shape_manager.Manager.MainForm.UpdateShapeLayerTreeList();
            shape_manager.Canvas.Invalidate();
        }
        /// <summary>
        /// 置顶
        /// </summary>
        public void SendToTop()
        {
            // -1 is clamped to 0, so the layer goes to the manager's first index.
            Move(-1);
        }
        /// <summary>
        /// 置底
        /// </summary>
        public void SendToBottom()
        {
            // Moves the layer to the manager's last index.
            Move(shape_manager.Count - 1);
        }

        /// <summary>
        /// 右键菜单Popup
        /// </summary>
        public virtual bool OnMainMenuPopup(object sender, EventArgs e)
        {
            // Default hook that handles nothing and returns false.
            return false;
        }
        public override string ToString()
        {
            // Returns a type label, not Name.
            return "ShapeLayer";
        }
    }
}
