using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace VELVEMEX
    
{
	/// <summary>
	/// EditShapeBoxTesto 的摘要说明。
	/// </summary>
	[Serializable]
	public class EditShapeBoxTesto :ShapeBase
	{
		public EditShapeBoxTesto(float x,float y,float x1,float y1)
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
			EditShapeBoxTesto r = new EditShapeBoxTesto(X, Y, X1, Y1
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
			r.rtf=rtf;
			r.copyGradprop(this);
			return r;

		}
		public  override void CopyFrom(ShapeBase ele)
		{
			copyStdProp(ele,this);
			// Throws InvalidCastException when ele is not an EditShapeBoxTesto.
			旋转角度=(((EditShapeBoxTesto)ele).旋转角度);
			rtf=((EditShapeBoxTesto)ele).rtf;
		}
        
		private string _rtf = "";
		/// <summary>
		/// 富文本内容（RTF）
		/// </summary>
		public string rtf
		{
			get { return _rtf; }
			set { _rtf = value; }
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
		[System.ComponentModel.Category("属性"),System.ComponentModel.Description("Text box")]
		public string 对象类型
		{
			get
			{
				return "文本框";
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
			// The border is drawn only with ShowBorder or while selected.
			if (Filled)
			{
				g.FillPath(b, path);
			}
			if (ShowBorder || IsSelected)
			{
				g.DrawPath(P, path);
			}
			// The text is read from the RTF with the font and colour of its first character and
			// written inside the box as it stands on screen.
			System.Windows.Forms.RichTextBox rich = new System.Windows.Forms.RichTextBox();
			if (_rtf != "")
			{
				rich.Rtf = _rtf;
			}
			rich.SelectionStart = 0;
			rich.SelectionLength = rich.TextLength > 0 ? 1 : 0;
			Font font = rich.SelectionFont != null ? rich.SelectionFont : rich.Font;
			Brush textBrush = new SolidBrush(rich.SelectionColor);
			g.DrawString(rich.Text, font, textBrush, path.GetBounds());
			textBrush.Dispose();
			rich.Dispose();
			path.Dispose();
			P.Dispose();
			if (b != null)
			{
				b.Dispose();
			}

		}
	}
}
