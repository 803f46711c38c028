/*
 * An ellipse shape that keeps its corners and a rotation angle; other figure kinds can reuse its
 * copying and painting by overriding NewShape and AddFigure. Copy builds a new instance through
 * NewShape and carries over the style, group-resize and gradient settings. Repaint outlines the
 * figure, applies the viewport matrix and the rotation, then fills and/or strokes it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace VELVEMEX
    
{
	/// <summary>
	/// EditShapeEll 的摘要说明。
	/// </summary>
	[Serializable]
	public class EditShapeEll :ShapeBase
	{
		public EditShapeEll(float x,float y,float x1,float y1)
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
			// A subclass that overrides NewShape gets copies of its own type here.
			EditShapeEll r = NewShape(X, Y, X1, Y1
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
			r.copyGradprop(this);
			return r;

		}
		public  override void CopyFrom(ShapeBase ele)
		{
			copyStdProp(ele,this);
			// The cast requires ele to be an EditShapeEll; any other type throws
			// InvalidCastException.
			旋转角度=(((EditShapeEll)ele).旋转角度);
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
		[System.ComponentModel.Category("属性"),System.ComponentModel.Description("Ellipse")]
		public string 对象类型
		{
			get
			{
				return "椭圆";
			}
		}


		/// <summary>
		/// 同类的新图形；矩形、圆角矩形、圆弧由此派生，各自改写
		/// </summary>
		protected virtual EditShapeEll NewShape(float x,float y,float x1,float y1)
		{
			return new EditShapeEll(x, y, x1, y1);
		}

		/// <summary>
		/// 图形的轮廓
		/// </summary>
		protected virtual void AddFigure(GraphicsPath gp,float x,float y,float w,float h)
		{
			gp.AddEllipse(x, y, w, h);
		}

		public override void Select()
		{
			undoEle=Copy();
		}
		public override void AddGp(GraphicsPath gp)
		{
			AddFigure(gp,X,Y,X1-X,Y1-Y);
		}

		public override void Repaint(Graphics g)
		{
			Brush b = getBrush();
			
			Pen P = new Pen(PenColor, scaledPenWidth());
			P.DashStyle = LineType;
			if (IsSelected)
			{
				P.Color = 	Color.Red;
				P.Color = Trasparency(P.Color, 120);
				P.Width = P.Width + 1;
			}
			GraphicsPath path = new GraphicsPath();
			// Y1 is used as the top and Y - Y1 as the height, so Y=50 and Y1=10 give top 10 and
			// height 40.
			AddFigure(path, X, Y1, X1 - X, Y - Y1);
			Matrix matrix= GlobleManager.shape_manager.viewport.TransformMatrix.matrix.Clone();
			// Cloning leaves the shared viewport matrix unchanged while the rotation about the box
			// centre is added.
			matrix.RotateAt(旋转角度,new PointF((X+X1)/2,(Y+Y1)/2));
			path.Transform(matrix);
			if (Filled)
			{
				g.FillPath(b, path);
				if (ShowBorder)
				{
					g.DrawPath(P, path);
				}

			}
			else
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
