using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace VELVEMEX
    
{
	/// <summary>
	/// EditShapeGroup 组合：把选中的图素作为一个整体移动、缩放和绘制。
	/// </summary>
	[Serializable]
	public class EditShapeGroup :ShapeBase
	{
		private ArrayList objs;

		public EditShapeGroup(ArrayList a)
		{
			objs = a;
			IamGroup = true;
			IsSelected = true;
			// The group box is the bounding box of its members, with Y1 below Y as the other
			// shapes keep it.
			bool first = true;
			foreach (ShapeBase s in objs)
			{
				s.IsSelected = false;
				float l = Math.Min(s.getX(), s.getX1());
				float r = Math.Max(s.getX(), s.getX1());
				float t = Math.Max(s.getY(), s.getY1());
				float bt = Math.Min(s.getY(), s.getY1());
				if (first || l < X) X = l;
				if (first || r > X1) X1 = r;
				if (first || t > Y) Y = t;
				if (first || bt < Y1) Y1 = bt;
				first = false;
			}
			endMoveRedim();
		}

		/// <summary>
		/// 组空间横坐标：缩放后组合右下角的横坐标
		/// </summary>
		public float 组空间横坐标
		{
			get { return X1; }
		}

		/// <summary>
		/// 组空间纵坐标：缩放后组合右下角的纵坐标
		/// </summary>
		public float 组空间纵坐标
		{
			get { return Y1; }
		}

		[System.ComponentModel.Category("属性"),System.ComponentModel.Description("Group")]
		public string 对象类型
		{
			get
			{
				return "组合";
			}
		}

		/// <summary>
		/// 把右下角拉到 (x, y)，左上角不动，各成员按同样的比例缩放
		/// </summary>
		public void setZoom(float x, float y)
		{
			if (X1 == X || Y1 == Y)
				return;
			float zx = (x - X) / (X1 - X);
			float zy = (y - Y) / (Y1 - Y);
			if (zx <= 0 || zy <= 0)
				return;
			foreach (ShapeBase s in objs)
			{
				// Each corner of a member keeps its relative place in the group box.
				float dx = (s.getX() - X) * (zx - 1);
				float dy = (s.getY() - Y) * (zy - 1);
				float dx1 = (s.getX1() - X) * (zx - 1);
				float dy1 = (s.getY1() - Y) * (zy - 1);
				s.redim(dx, dy, "NW");
				s.redim(dx1, dy1, "SE");
			}
			X1 = x;
			Y1 = y;
			gprZoomX = zx;
			gprZoomY = zy;
		}

		public override ArrayList deGroup()
		{
			foreach (ShapeBase s in objs)
			{
				s.IsSelected = true;
			}
			return objs;
		}

		public override void TranslateControlPoint(float x_increment, float y_increment)
		{
			foreach (ShapeBase s in objs)
			{
				s.TranslateControlPoint(x_increment, y_increment);
			}
			base.TranslateControlPoint(x_increment, y_increment);
		}

		public override ShapeBase Copy()
		{
			ArrayList a = new ArrayList();
			foreach (ShapeBase s in objs)
			{
				a.Add(s.Copy());
			}
			return new EditShapeGroup(a);
		}

		public override void Select()
		{
			undoEle=Copy();
		}

		public override void AddGp(GraphicsPath gp)
		{
			foreach (ShapeBase s in objs)
			{
				s.AddGp(gp);
			}
		}

		public override void Repaint(Graphics g)
		{
			foreach (ShapeBase s in objs)
			{
				s.Repaint(g);
			}
			if (IsSelected)
			{
				// The group box is outlined in translucent red while selected.
				Pen P = new Pen(Trasparency(Color.Red, 120), 1);
				P.DashStyle = DashStyle.Dash;
				PointF[] pts = new PointF[] { new PointF(X, Y), new PointF(X1, Y), new PointF(X1, Y1), new PointF(X, Y1) };
				GlobleManager.shape_manager.viewport.TransformMatrix.matrix.TransformPoints(pts);
				g.DrawPolygon(P, pts);
				P.Dispose();
			}
		}
	}
}
