using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace VELVEMEX
    
{
	/// <summary>
	/// EditShapeImgBox 的摘要说明。
	/// </summary>
	[Serializable]
	public class EditShapeImgBox :ShapeBase
	{
		public EditShapeImgBox(float x,float y,float x1,float y1)
		{
			X = x;
			Y = y;
			X1 = x1;
			Y1 = y1;
			IsSelected = true ;
			endMoveRedim();
			旋转角度 = 0;
			rot = true;
		}
        
		public override ShapeBase Copy()
		{
			// The constructor marks the copy selected whatever this shape's state.
			EditShapeImgBox r = new EditShapeImgBox(X, Y, X1, Y1
				);
			r.PenColor=PenColor;
			r.PenWidth=PenWidth;
			r.FillColor=FillColor;
			r.Filled=Filled;
			r.sonoUnaLinea=sonoUnaLinea;
			r.Alpha=Alpha;
			r.LineType=LineType;
			r.ShowBorder=ShowBorder;
			r.旋转角度=旋转角度;
			
			r.onGroupXRes=onGroupXRes;
			r.onGroupX1Res=onGroupX1Res;
			r.onGroupYRes=onGroupYRes;
			r.onGroupY1Res=onGroupY1Res;
			r.图片=图片;
			r.copyGradprop(this);
			return r;

		}
		public  override void CopyFrom(ShapeBase ele)
		{
			copyStdProp(ele,this);
			// Throws InvalidCastException when ele is not an EditShapeImgBox.
			旋转角度=(((EditShapeImgBox)ele).旋转角度);
			图片=((EditShapeImgBox)ele).图片;
		}
        
		private Bitmap _图片 = null;
		[System.ComponentModel.Description("Image")]
		public Bitmap 图片
		{
			get { return _图片; }
			set { _图片 = value; }
		}

		[System.ComponentModel.Description("Rotation angle")]
		public int 旋转角度
		{
			get {
				return _rotation;
			}
			set {
				_rotation = value;
			}
		}
		[System.ComponentModel.Category("属性"),System.ComponentModel.Description("Image box")]
		public string 对象类型
		{
			get
			{
				return "图片框";
			}
		}


		public override void Select()
		{
			undoEle=Copy();
		}
		public override void AddGp(GraphicsPath gp)
		{
			gp.AddRectangle(new RectangleF(X,Y,X1-X,Y1-Y));
		}

		public override void Repaint(Graphics g)
		{
			Brush b = getBrush();
			
			Pen P = new Pen(PenColor, scaledPenWidth());
			P.DashStyle = LineType;
			// While selected, PenColor is overridden by translucent red, one unit wider.
			if (IsSelected)
			{
				P.Color = 	Color.Red;
				P.Color = Trasparency(P.Color, 120);
				P.Width = P.Width + 1;
			}
			GraphicsPath path = new GraphicsPath();
			path.AddRectangle(new RectangleF(X, Y1, X1 - X, Y - Y1));
			// Cloned so RotateAt leaves the shared viewport matrix unchanged; the default prepend
			// order rotates about the bounds' centre before the viewport transform.
			Matrix matrix= GlobleManager.shape_manager.viewport.TransformMatrix.matrix.Clone();
			matrix.RotateAt(旋转角度,new PointF((X+X1)/2,(Y+Y1)/2));
			path.Transform(matrix);
			// The image fills the box as it stands on screen; without an image the box is outlined.
			if (_图片 != null)
			{
				g.DrawImage(_图片, path.GetBounds());
			}
			if (_图片 == null || ShowBorder || IsSelected)
			{
				g.DrawPath(P, path);
			}
			path.Dispose();
			P.Dispose();
			if (b != null)
			{
				b.Dispose();
			}

		}
	}
}
