/*
 * Holds the ordered list of shapes and every operation on it: adding, removing, looking up by
 * name, reordering, bulk text toggling, repainting and selection enumeration. List order is also
 * drawing order, because RepaintAllShape paints from index 0 upward, so later shapes cover earlier
 * ones. Containers add their shapes through AddShapeList, and GetLastIndex finds where text should
 * go so that it stays above the curves.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;

namespace VELVEMEX
{
    /// <summary>
    /// 图形控制系统，只是示意，实际使用可以由自己控制，比如采用状态模式
    /// </summary>
    [Serializable]
    public class ShapeControl
    {
        public ShapeControl()
        {
        }

        private const string entryCount = "Count";
        private const string entryType = "Type";


        /// <summary>
        /// 属性用来控制和封装储存当前所有的图形数据
        /// </summary>
        public List<ShapeBase> ShapeList
        {
            get { return _ShapeList; }
            set { _ShapeList = value; }
        }
        private List<ShapeBase> _ShapeList = new List<ShapeBase>();

        /// <summary>
        /// 该方法用来往队列里面添加图形
        /// </summary>
        /// <param name="MyShape"></param>
        public void AddShapeList(ShapeBase MyShape)
        {
            _ShapeList.Add(MyShape);
        }

        /// <summary>
        /// 该方法用来对文本进行插入，始终保证文本图层在曲线图层的上层之上
        /// </summary>
        /// <param name="MyShape"></param>
        /// <returns>返回值返回Shape的起始index</returns>
        public int GetLastIndex(ShapeBase MyShape)
        {
            // The list is scanned from the end. For example, with [curve, curve, text] the last
            // curve is at 1, so the method returns 2. A list with no ShapeCurve_new returns
            // Count-1, which is -1 for an empty list.
            for (int i = _ShapeList.Count - 1; i >= 0; i--)
            {
                if (_ShapeList[i] is ShapeCurve_new)
                    return i + 1;
            }

            return _ShapeList.Count - 1;
        }

        /// <summary>
        /// 方法用来从队列里面删除图形
        /// </summary>
        /// <param name="MyShape"></param>
        public void DeleteShapeList(ShapeBase MyShape)
        {
            // A shape that is not in the list is ignored without error.
            if (_ShapeList.Contains(MyShape))
                _ShapeList.Remove(MyShape);
        }

        /// <summary>
        /// 从队列里删除shapenamestr对应的一种或多种图形
        /// </summary>
        /// <param name="ShapeName"></param>
        public void DeleteShapeList(string ShapeName)
        {
            // Removing inside a foreach would invalidate the enumerator, so each match is removed
            // and the loop breaks at once. The recursive call then rescans from the start until no
            // shape with that name remains.
            foreach (ShapeBase MyShape in _ShapeList)
            {
                if (MyShape.ShapeName == ShapeName)
                {
                    _ShapeList.Remove(MyShape);
                    this.DeleteShapeList(ShapeName);
                    break;
                }
            }
        }

        /// <summary>
        /// 该方法用来通过名称得到相应的图形对象
        /// </summary>
        /// <param name="ShapeNameStr"></param>
        /// <returns></returns>
        public ShapeBase GetShapeObjByShapeName(string ShapeNameStr)
        {
            // Returns the first shape in list order with the exact name, or null when none
            // matches.
            foreach (ShapeBase MyShapeBase in _ShapeList)
            {
                if (MyShapeBase.ShapeName == ShapeNameStr)
                {
                    return MyShapeBase;
                }
            }

            return null;
        }

        /// <summary>
        /// 该方法用来批量设置是否显示文本信息
        /// </summary>
        /// <param name="ShapeType"></param>
        /// <param name="IsShowTextFlag"></param>
        public void SetIsShowText(ShapeTypes ShapeType, bool IsShowTextFlag)
        {
            // Only shapes whose ShapeType equals the argument are changed; all others keep their
            // current IsShowText.
            foreach (ShapeBase MyShape in _ShapeList)
            {
                if (MyShape.ShapeType == ShapeType)
                {
                    MyShape.IsShowText = IsShowTextFlag;
                }
            }
        }

        /// <summary>
        /// 系统自己控制对象缓存，用来处理排序问题
        /// 把对象替换到某个位置
        /// </summary>
        public void Replace(int index, ShapeBase obj)
        {
            // An out-of-range index is ignored. Otherwise the old shape is removed and the new one
            // is inserted at the same position, so the list length and the positions of the other
            // shapes are unchanged.
            if (index >= 0 && index < ShapeList.Count)
            {
                ShapeList.RemoveAt(index);
                ShapeList.Insert(index, obj);
            }
        }

        #region 重绘图形
        /// <summary>
        /// 在默认画布上重绘所有图形
        /// </summary>
        public void RepaintAll()
        {
            RepaintAllShape(GlobleManager.shape_manager.canvas.graphics);
        }
        /// <summary>
        /// 在指定画布上重绘所有图形
        /// </summary>
        public void RepaintAll(Graphics NewGraphics)
        {
            // A null graphics argument falls back to the shared canvas, so the call behaves like
            // the parameterless overload.
            if (null == NewGraphics)
                NewGraphics = GlobleManager.shape_manager.canvas.graphics;
            RepaintAllShape(NewGraphics);
        }

        private void RepaintAllShape(Graphics NewGraphics)
        {
            for (int iIndex = 0; iIndex < _ShapeList.Count; iIndex++)
            {
                ShapeBase ShapeObj = _ShapeList[iIndex];
                // Hidden shapes stay in the list and keep their position; they are only skipped
                // while drawing.
                if (ShapeObj.IsVisible)
                {
                    ShapeObj.Repaint(NewGraphics);
                }
            }
        }
        #endregion

        #region 枚举选中的图形
        /// <summary>
        /// 枚举选中的图形
        /// </summary>
        public IEnumerable<ShapeBase> Selection
        {
            // The result is evaluated lazily, in list order. Adding to or removing from ShapeList
            // while enumerating it makes the List enumerator throw.
            get
            {
                foreach (ShapeBase shape in ShapeList)
                {
                    if (shape.IsSelected)
                    {
                        yield return shape;
                    }
                }
            }
        }
        #endregion
    }
}
