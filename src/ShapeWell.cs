/*
 * Draws a well marker. With no fill bitmap it is an ellipse of radii Ra and Rb centred on
 * ControlPoint after physical-to-logical conversion; with a bitmap, the image is drawn centred
 * there. Either way, RectangleSource is set to the drawn area before the base class repaints. The
 * remarks, animator and JB properties are only stored here, and the input overrides pass straight
 * to the base class.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace VELVEMEX
{
	/// <summary>
	/// ShapeWell 描述<井>
	/// </summary>
	[Serializable]
	class ShapeWell:ShapeBase
	{
		/// <summary> 椭圆的长轴 </summary>
		private float _Ra=5;
		/// <summary> 椭圆的短轴 </summary>
		private float _Rb=5;
		/// <summary> 井备注 </summary>
		private string _JB="";
		private ShapeRemarks _WellRemarks=null;
		private ShapeAnimator _ShapeAnimator=null;
		public float Ra
		{
			set{_Ra=value;}
			get{return _Ra;}
		}
		public float Rb
		{
			set{_Rb=value;}
			get{return _Rb;}
		}
		public string JB
		{
			set{_JB=value;}
			get{return _JB;}
		}

		public ShapeRemarks WellRemarks
		{
			set{_WellRemarks=value;}
			get{return _WellRemarks;}
		}

		public ShapeAnimator ShapeAnimator
		{
			set{_ShapeAnimator=value;}
			get{return _ShapeAnimator;}
		}

		public ShapeWell(ContainerBase CB,Graphics g,PointF p)
		{
			Container=CB;
			ControlPoint=p;
			Graphic=g;
		}

		public override void Repaint(Graphics NewGraphics)
		{
			Graphic=NewGraphics;
			// A copy is needed because Physics_to_Logic rewrites its argument by reference, and
			// ControlPoint must stay in physical coordinates.
			PointF p=new PointF(this.ControlPoint.X,this.ControlPoint.Y);
			Brush brush=new SolidBrush(BrushColor);
			GlobleManager.shape_manager.Physics_to_Logic (ref p) ;                
			if(this.FillBitmap == null)
			{
				// Bounds of the ellipse, e.g. Ra = Rb = 5 at (100,100) gives the rectangle
				// (95,95,10,10).
				this.RectangleSource=new RectangleF(p.X-_Ra,p.Y-_Rb,2*_Ra,2*_Rb);
				Graphic.FillEllipse(brush,RectangleSource);
			}
            else
			{
				// The bitmap is centred on the converted point at its own pixel size.
				this.RectangleSource=new RectangleF(p.X-this.FillBitmap.Width/2, p.Y-this.FillBitmap.Height/2,
					this.FillBitmap.Width, this.FillBitmap.Height);
				Graphic.DrawImage(this.FillBitmap, p.X-this.FillBitmap.Width/2,p.Y-this.FillBitmap.Height/2);
				Graphic.DrawImage(this.FillBitmap, this.RectangleSource);
			}

			base.Repaint (Graphic);
		}
		public override void TreatControlPoint()
		{
			base.TreatControlPoint();
		}
		public override bool IsEnterShape(PointF P)
		{			
			return base.IsEnterShape (P);
		}
		public override void OnMouseUp(object sender, MouseEventArgs e)
		{
			base.OnMouseUp (sender, e);
		}
		

	}
}
