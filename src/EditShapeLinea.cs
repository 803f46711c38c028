using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace VELVEMEX
    
{
	/// <summary>
	/// EditShapeLinea 直线：从 (X,Y) 到 (X1,Y1)。
	/// </summary>
	[Serializable]
	public class EditShapeLinea :ShapeBase
	{
		public EditShapeLinea(float x,float y,float x1,float y1)
		{
			X = x;
			Y = y;
			X1 = x1;
			Y1 = y1;
			IsSelected = true ;
			// A line is hit-tested along its length and its ends are not reordered on resize.
			sonoUnaLinea = true;
			endMoveRedim();
		}
        
		public override ShapeBase Copy()
		{
			EditShapeLinea r = new EditShapeLinea(X, Y, X1, Y1);
			r.PenColor=PenColor;
			r.PenWidth=PenWidth;
			r.Alpha=Alpha;
			r.LineType=LineType;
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
		}

		[System.ComponentModel.Category("属性"),System.ComponentModel.Description("Line")]
		public string 对象类型
		{
			get
			{
				return "直线";
			}
		}

		public override void Select()
		{
			undoEle=Copy();
		}
		public override void AddGp(GraphicsPath gp)
		{
			gp.AddLine(X,Y,X1,Y1);
		}

		public override void Repaint(Graphics g)
		{
			Pen P = new Pen(PenColor, scaledPenWidth());
			P.DashStyle = LineType;
			if (IsSelected)
			{
				P.Color = Trasparency(Color.Red, 120);
				P.Width = P.Width + 1;
			}
			PointF[] pts = new PointF[] { new PointF(X, Y), new PointF(X1, Y1) };
			GlobleManager.shape_manager.viewport.TransformMatrix.matrix.TransformPoints(pts);
			g.DrawLine(P, pts[0], pts[1]);
			P.Dispose();
		}
	}
}
