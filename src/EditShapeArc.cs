using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace VELVEMEX
{
	/// <summary>
	/// 圆弧：与椭圆的编辑、复制和绘制相同，只是轮廓不同
	/// </summary>
	[Serializable]
	public class EditShapeArc : EditShapeEll
	{
		public EditShapeArc(float x,float y,float x1,float y1)
			: base(x, y, x1, y1)
		{
		}

		protected override EditShapeEll NewShape(float x,float y,float x1,float y1)
		{
			return new EditShapeArc(x, y, x1, y1);
		}

		[System.ComponentModel.Category("属性"),System.ComponentModel.Description("Arc")]
		public new string 对象类型
		{
			get
			{
				return "弧";
			}
		}

		/// <summary>
		/// 椭圆的上半段；填充时由弦封闭，不填充时画开口的弧
		/// </summary>
		protected override void AddFigure(GraphicsPath gp,float x,float y,float w,float h)
		{
			gp.AddArc(x, y, w, h, 0, 180);
		}
	}
}
