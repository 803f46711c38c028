using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace VELVEMEX
{
	/// <summary>
	/// 矩形：与椭圆的编辑、复制和绘制相同，只是轮廓不同
	/// </summary>
	[Serializable]
	public class EditShapeRect : EditShapeEll
	{
		public EditShapeRect(float x,float y,float x1,float y1)
			: base(x, y, x1, y1)
		{
		}

		protected override EditShapeEll NewShape(float x,float y,float x1,float y1)
		{
			return new EditShapeRect(x, y, x1, y1);
		}

		[System.ComponentModel.Category("属性"),System.ComponentModel.Description("Rectangle")]
		public new string 对象类型
		{
			get
			{
				return "矩形";
			}
		}

		protected override void AddFigure(GraphicsPath gp,float x,float y,float w,float h)
		{
			gp.AddRectangle(new RectangleF(x, y, w, h));
		}
	}
}
