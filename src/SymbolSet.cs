/*
 * Keeps the list of symbols shown in the symbol picker, plus two indexes into it: the selected
 * symbol and the one under the mouse, each -1 when none. The list is laid out as a grid of eight
 * columns. Draw, OnMouseDown and OnMouseMove all place cells with GetRectangeByIndex from the same
 * outer rectangle, so the cell that is drawn is also the one that is hit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace VELVEMEX
{
    internal class SymbolSet : List<Symbol>
    {
        /// <summary>
        /// 当前选择的符号索引
        /// </summary>
        public int selected_index = -1;

        /// <summary>
        /// 移动的符号索引
        /// </summary>
        public int moveing_index = -1;

        public SymbolSet()
        {
            Default();
        }

        /// <summary>
        /// 设置默认的符号
        /// </summary>
        public void Default()
        {
            // Each id is Count + 1 at insertion, so the two defaults get ids 1 and 2.
            Symbol item = new Symbol(Count + 1, "实心圆");
            Add(item);

            item = new Symbol(Count + 1, "空心圆");
            Add(item);
        }

        /// <summary>
        /// 选择符号
        /// </summary>
        /// <param name="index"></param>
        public void SelectSymbol(int index)
        {
            // There is no range check. GetSelectedSymbol indexes the list directly, so an index
            // outside the list makes it throw.
            this.selected_index = index;
        }

        /// <summary>
        /// 取得当前选择的符号
        /// </summary>
        /// <returns></returns>
        public Symbol GetSelectedSymbol()
        {
            if (selected_index != -1)
            {
                return this[selected_index];
            }
            return null;
        }

        /// <summary>
        /// 设置当前选择的符号
        /// </summary>
        /// <param name="symbol"></param>
        public void SetSelectedSymbol(Symbol symbol)
        {
            if (symbol == null)
            {
                return;
            }
            for (int i = 0; i < this.Count; i++)
            {
                // All entries are scanned, and the last one with a matching id is selected. No
                // match leaves the selection unchanged.
                if (this[i].id == symbol.id)
                {
                    this.SelectSymbol(i);
                }
            }
        }

        /// <summary>
        /// 是否选择了符号
        /// </summary>
        /// <returns></returns>
        public bool IsSelectedSymbol()
        {
            return this.selected_index != -1 ? true : false;
        }

        /// <summary>
        /// 指定移动的符号索引
        /// </summary>
        /// <param name="index"></param>
        public bool MovingSymbol(int index)
        {
            // Returns true only when the hovered index changes, and false when the same index is
            // reported again.
            if (this.moveing_index != index)
            {
                this.moveing_index = index;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 取得当前移动的符号
        /// </summary>
        /// <returns></returns>
        public Symbol GetMovingSymbol()
        {
            if (moveing_index != -1)
            {
                return this[moveing_index];
            }
            return null;
        }

        public bool IsMovingSymbol()
        {
            return this.moveing_index != -1 ? true : false;
        }

        /// <summary>
        /// 根据索引取得符号所在的区域
        /// </summary>
        /// <param name="index"></param>
        /// <param name="rect"></param>
        /// <returns></returns>
        public RectangleF GetRectangeByIndex(int index, RectangleF rect)
        {
            // Each cell is an eighth of the area in each direction, and cells are spaced 2 units
            // further apart. For a 160 by 160 area at the origin, each cell is 20 by 20 and the
            // step is 22, so index 9 (row 1, column 1) gets the cell at (22, 22).
            float interval_x = rect.Width / 8 + 2;
            float interval_y = rect.Height / 8 + 2;
           
            PointF leftTop = new PointF(2 ,2);

            int row = index / 8;
            int col = index % 8;

            leftTop.X = rect.Left + interval_x * col;
            leftTop.Y = rect.Top + interval_y * row;
            
            return new RectangleF(leftTop.X, leftTop.Y, rect.Width / 8, rect.Height / 8);
        }

        /// <summary>
        /// 绘制
        /// </summary>
        /// <param name="graphic"></param>
        /// <param name="rect"></param>
        public void Draw(Graphics graphic, RectangleF rect)
        {
            // A null Graphics or an empty area draws nothing.
            if (graphic == null || rect.IsEmpty)
            {
                return;
            }

            for (int i = 0; i < this.Count; i++)
            {
                RectangleF subrect = this.GetRectangeByIndex(i, rect);
                Symbol symbol = this[i];

                // The selected cell gets a red border and all others black. The border is drawn
                // before the symbol.
                if (this.selected_index == i)
                {
                    symbol.DrawBorder(graphic, subrect, Color.Red);
                }
                else
                {
                    symbol.DrawBorder(graphic, subrect, Color.Black);
                }

                symbol.Draw(graphic, subrect);
            }
        }

        public bool OnMouseDown(MouseEventArgs e, RectangleF rect)
        {
            for (int i = 0; i < this.Count; i++)
            {
                Symbol symbol = this[i];
                RectangleF subrect = this.GetRectangeByIndex(i, rect);
                // The first cell containing the point wins. A click outside every cell keeps the
                // previous selection.
                if (subrect.Contains(new PointF(e.X, e.Y)))
                {
                    SelectSymbol(i);
                    return true;
                }
            }
            return false;
        }

        public bool OnMouseMove(MouseEventArgs e, RectangleF rect)
        {
            for (int i = 0; i < this.Count; i++)
            {
                Symbol symbol = this[i];
                RectangleF subrect = this.GetRectangeByIndex(i, rect);
                // Leaving every cell returns false and keeps the old moving index.
                if (subrect.Contains(new PointF(e.X, e.Y)))
                {
                    return this.MovingSymbol(i);
                }
            }
            return false;
        }        
    }
}
