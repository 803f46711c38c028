/*
 * A selection box that copies the bounding rectangle and rotation of another shape, answers hit
 * tests with "C" or "NO", and paints itself as a dashed blue rectangle.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace VELVEMEX
    
{
	/// <summary>
	/// EditShapeAbsel 的摘要说明。
	/// </summary>
	[Serializable]
	public class EditShapeAbsel :ShapeBase
	{
		public EditShapeAbsel(ShapeBase EL)
		{
			X = EL.getX();
			Y = EL.getY();
			X1 = EL.getX1();
			Y1 = EL.getY1();
			IsSelected = false;
			endMoveRedim();
			rot=EL.canRotate();
			_rotation=EL.getRotation();
		}
		public void showHandles(bool i)
		{
			IamGroup=i;
		}

		public string isOver(int x,int y)
		{
			PointF p=new PointF(x,y);
			if (contains(p)) //外面判断是否bbox包含
				return "C";
			else
				return "NO";
		}
		public override void Select()
		{
			// Stores a copy of the current state in undoEle at the moment of selection.
			undoEle=Copy();
		}
		public override void Repaint(Graphics g)
		{
			SolidBrush b=new SolidBrush(Color.Black);
			b.Color=Trasparency(Color.Black,80);
			Pen P;
			P = new Pen(Color.Blue, 1.5f);
			P.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
			Pen backPen=new Pen(Color.White);
			// The size comes from X1 - X and Y1 - Y, so X=10 and X1=40 give a box 30 wide; the
			// rotation is not applied here.
			g.DrawRectangle(P, X, Y, X1 - X, Y1 - Y);
            P.Dispose();
			b.Dispose();
		}
        
	}
}
