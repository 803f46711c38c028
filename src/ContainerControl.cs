/*
 * Keeps a drawing's layers as an ordered list and sends layer and shape operations to them.
 * Lookups, visibility changes and name-based shape edits match layers by GraphicType. List order
 * sets hit-test priority and the default paint order, and the PictureLayList setter can reorder
 * it. Hit-testing only considers layers that are both editable and visible, and the first hit in
 * list order wins. Painting with a Graphics follows the global shape manager's PictureLaysList
 * when that list is non-empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
namespace VELVEMEX
{
    [Serializable]
    public class ContainerControl : List<ContainerBase>
    {
        // 开放给前台的图层列表
        public List<String> PictureLayList 
        {
            // Returns a new list of each layer's Caption in current list order, so editing the
            // result does not change the layers.
            get 
            {
                List<String> pictureLayList = new List<String>();
                foreach (ContainerBase c in this)
                {
                    pictureLayList.Add(c.Caption);
                }
                return pictureLayList;
            }
            set 
            {
                // Incoming names are matched against GraphicType, not Caption.
                List<String> tmpList = value;
                // Layers missing from the list are hidden, listed ones shown.
                foreach (ContainerBase CB in this)
                {
                    CB.IsVisible = tmpList.Contains(CB.GraphicType);
                }
                // Names absent from the value have IndexOf -1 and sort first. For example, value
                // ["A","B"] with layers C, B, A gives C(-1), A(0), B(1). List.Sort is unstable, so
                // layers with equal keys may swap.
                this.Sort(
                delegate(ContainerBase CB1, ContainerBase CB2)
                {
                    return tmpList.IndexOf(CB1.GraphicType).CompareTo(tmpList.IndexOf(CB2.GraphicType));
                });
            }
        }

        /// <summary>
        /// Every new instance starts with one layer of GraphicType "自定义层".
        /// </summary>
        public ContainerControl()
        {
            ContainerBase containerBase = new ContainerBase();
            containerBase.GraphicType = "自定义层";
            this.Add(containerBase);
        }

        /// <summary>
        /// 添加一个图层
        /// </summary>
        /// <param name="MyContainer">图层对象</param>
        /// <param name="vGraphicsType">图层类名</param>
        public void AddContainer(ContainerBase MyContainer, string vGraphicsType)
        { 
            // A layer already present by Contains is refused with a message box, and the list is
            // left unchanged.
            if(Contains(MyContainer)) 
            {
                MessageBox.Show("图层已存在！");
                return;
            }
            Add(MyContainer);
        }

        /// <summary>
        /// 隐藏或显示图层
        /// </summary>
        /// <param name="CB">图层</param>
        /// <param name="tmpFlag">标志</param>
        public void HideOrShowContainer(ContainerBase CB,bool tmpFlag)
        { 
            // Layers not in this list are left untouched, and the same goes for
            // LockOrUnlockContainer.
            if (Contains(CB))
            {
                CB.IsVisible = tmpFlag;
            }
        }

        /// <summary>
        /// 锁定或打开图层
        /// </summary>
        /// <param name="CB">图层</param>
        /// <param name="tmpFlag">标志</param>
        public void LockOrUnlockContainer(ContainerBase CB, bool tmpFlag)
        {
            if (Contains(CB))
            {
                CB.IsCanEdit = tmpFlag;
            }
        }

        /// <summary>
        /// Returns the first layer whose GraphicType matches, or null if none does.
        /// </summary>
        public ContainerBase GetCBbyName(string GraphicType)
        {
            foreach (ContainerBase c in this)
            {
                if (c.GraphicType == GraphicType)
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>
        /// 清除所有图形的选定状态
        /// </summary>
        public void ClearSelectStatus()
        {
            foreach (ContainerBase c in this)
            {
                foreach (ShapeBase s in c.ShapeControl.ShapeList)
                {
                    s.IsSelected = false;
                }
            }
        }

        public ShapeBase IsSelectShape(PointF pt)
        { 
            // Every shape in every layer is unselected first, so a miss leaves nothing selected.
            ClearSelectStatus();
            ShapeBase selectedShape = null;
            foreach (ContainerBase c in this)
            {
                // Locked or hidden layers are skipped, so their shapes can't be picked.
                if (c.IsCanEdit && c.IsVisible)
                {
                    selectedShape = c.IsSelectShape(pt);
                    if (selectedShape != null)
                    {
                        selectedShape.IsSelected = true;
                        // Stops at the first layer in list order that reports a hit, so earlier
                        // layers take priority.
                        return selectedShape;
                    }
                }
            }
            return selectedShape;
        }

        /// <summary>
        /// Same search as IsSelectShape, but it leaves selection flags untouched.
        /// </summary>
        public ShapeBase IsEnterShape(PointF pt)
      {
          ShapeBase enterShape = null;
          foreach (ContainerBase c in this)
          {
              if (c.IsCanEdit && c.IsVisible)
              {
                  enterShape = c.IsEnterShape(pt);
                  if (enterShape != null)
                  {
                      break;
                  }
              }
          }
          return enterShape;
      }

        /// <summary>
        /// 添加图形
        /// </summary>
        /// <param name="newShape">图形对象</param>
        /// <param name="CB">图层对象</param>
        public void AddShape(ShapeBase newShape, ContainerBase CB)
        {
            if (Contains(CB))
            {
                CB.AddShape(newShape);
            }
        }

        /// <summary>
        /// 添加图形
        /// </summary>
        /// <param name="newShape">图形对象</param>
        /// <param name="CBname">图层名</param>
        public void AddShape(ShapeBase newShape, string CBname)
        {
            // The shape is added to every layer with that GraphicType, not only the first one.
            foreach (ContainerBase c in this)
            {
                if (c.GraphicType == CBname)
                {
                    c.AddShape(newShape);
                }
            }
        }

        /// <summary>
        /// 插入图形
        /// </summary>
        /// <param name="index">位置</param>
        /// <param name="newShape">图形对象</param>
        /// <param name="CB">图层对象</param>
        public void InsertShape(int index, ShapeBase newShape, ContainerBase CB)
      {
          if (Contains(CB))
          {
              CB.InsertShape(index, newShape);
          }
         
      }

        /// <summary>
        /// 插入图形
        /// </summary>
        /// <param name="index">位置</param>
        /// <param name="newShape">图形对象</param>
        /// <param name="CBname">图层名</param>
        public void InsertShape(int index, ShapeBase newShape, string CBname)
        {
            // As with AddShape by name, each matching layer gets the insert at the same index.
            foreach (ContainerBase c in this)
            {
                if (c.GraphicType == CBname)
                {
                    c.InsertShape(index, newShape);
                }
            }
        }

        /// <summary>
        /// 删除图形
        /// </summary>
        /// <param name="newShape">图形</param>
        /// <param name="CB">图层</param>
        public void DeleteShape(ShapeBase newShape, ContainerBase CB)
      {
          // A null layer is ignored instead of being passed to Contains.
          if (CB != null && Contains(CB))
          {
              CB.DeleteShape(newShape);
          }
         
      }

        /// <summary>
        /// 删除图形
        /// </summary>
        /// <param name="newShape">图形</param>
        /// <param name="CBname">图层名</param>
        public void DeleteShape(ShapeBase newShape, string CBname)
        {
            // Removes the shape from each layer with that GraphicType.
            foreach (ContainerBase c in this)
            {
                if (c.GraphicType == CBname)
                {
                    c.DeleteShape(newShape);
                }
            }
        }
      /// <summary>
      /// Repaints visible layers in list order.
      /// </summary>
      public void RepaintAll()
      {
        foreach (ContainerBase CB in this)
        {
            if(CB.IsVisible)
                CB.Repaint();
        }
      }

      public void RepaintAll(Graphics NewGraphics)
      {
          // When the global name list is non-empty, it alone sets paint order. A layer whose
          // GraphicType is not in it is not painted, and a name listed twice paints twice. Later
          // layers draw over earlier ones.
          List<String> picLayList = GlobleManager.shape_manager.PictureLaysList;
          if (picLayList.Count > 0)
          {
               for (int i = 0; i < picLayList.Count; i++)
                {
                    foreach (ContainerBase CB in this)
                    {
                        if (CB.GraphicType == picLayList[i] & CB.IsVisible)
                             CB.Repaint(NewGraphics);
                    }
                }
          }
          else
          {
              // With no global order, visible layers paint in list order.
              foreach (ContainerBase CB in this)
              {
                  if (CB.IsVisible)
                      CB.Repaint(NewGraphics);
              }
          }
      }

      /// <summary>
      /// Sets visibility on every layer whose GraphicType matches CB_Caption.
      /// </summary>
      public void setContainerBaseVisible(string CB_Caption, bool isVisible)
      {
          foreach (ContainerBase CB in this)
          {
              if (CB.GraphicType == CB_Caption)
              {
                  CB.IsVisible = isVisible;
              }
          }
      }
        /// <summary>
        /// 读取containerbase类型，用来设置性质
        /// </summary>
      public ContainerBase GetContainerBase(string CB_Caption)
        {
            // Returns the first match, or null.
            foreach (ContainerBase CB in this)
            {   
                if (CB.GraphicType == CB_Caption)
                {
                    return CB;
                }
            }
            return null;
        }

        public void SaveShapes()
        {
            // Saves every layer, visible or hidden.
            foreach (ContainerBase CB in this)
            {
                CB.SaveShapes();
            }
        }
      public void OnMouseMove(ContainerBase CB,float x_increment, float y_increment)
      {

          // A null layer is ignored. The layer is passed itself as the first argument, and it does
          // not have to belong to this list.
          if (CB != null)
              CB.OnMouseMove(CB,x_increment, y_increment);
      }
    }
}
