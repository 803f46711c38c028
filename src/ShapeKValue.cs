/*
 * Draws a K-value chart: two vertical axes labelled with electrode and resistivity values, a
 * horizontal axis, and a curve sampled from the parameter record. Its position is held as
 * ControlPoint, which is stored in the record as fractions of the canvas size. Repaint draws the
 * axes first because they record the x_min/x_max/y_min/y_max bounds. It then builds
 * RectangleSource from those bounds, and DrawText places the K label inside it. The mouse wheel
 * changes the record's scale, mouse-up saves the record, and a double-click opens a settings
 * dialog.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text ;
using System.ComponentModel;

namespace VELVEMEX
{
	/// <summary>
	/// ShapeKvalue 的摘要说明。
	/// </summary>
	[Serializable]
	class ShapeKValue:ShapeBase
	{
		/// <summary>
		/// Taken from the shared canvas in the constructor and excluded from serialization, since
		/// Graphics is not a serializable type; the drawing methods below draw through this field.
		/// </summary>
		[NonSerialized]
		private Graphics g=null;
		/// <summary>
		/// Parameter record read from the global cake settings; it supplies unit pixel lengths,
		/// axis values, K, the scale and the control point fractions.
		/// </summary>
		private KvalueRecord _KvalueParams;

		/// <summary> x轴方向单位格子数 </summary>
		protected int x_unit_point_count=4;
		/// <summary> y轴方向单位格子数 </summary>
		protected int y_unit_point_count=6;
		/// <summary> 图形右边界 </summary>
		protected float x_max=0f;
		/// <summary> 图形左边界 </summary>
		protected float x_min=0f;
		/// <summary> 图形下边界 </summary>
		protected float y_max=0f;
		/// <summary> 图形上边界 </summary>
		protected float y_min=0f;

		public KvalueRecord KvalueParams
		{
			get { return _KvalueParams; }
			set { _KvalueParams = value; }
		}

		#region public ShapeKValue(ContainerBase CB){}
		public ShapeKValue(ContainerBase CB)
		{
			this.Container			= CB;
			this.ShapeName			= "KValue";
			g = GlobleManager.shape_manager.canvas.graphics;      
			CanDrag					= true;
			IsLogicCoord			= true;
			IsProcessMouseWheel		= true;
			Font                    = new Font("Arial", 8, FontStyle.Regular);
			_KvalueParams			= GlobleManager.shape_manager.AllParamsSet.CakeSetParams.KvalueParams;
			// Converts the stored fractions back to pixels, e.g. ControlPaintX 0.25 on an
			// 800-pixel-wide canvas gives X = 200.
			ControlPoint            = new PointF((float)this.Canvas.Width * _KvalueParams.ControlPaintX , (float)this.Canvas.Height * _KvalueParams.ControlPaintY);
		}
		#endregion

		#region public override void Repaint(Graphics NewGraphics){}
		public override void Repaint(Graphics NewGraphics)
		{
			Graphic = NewGraphics;
			
			DrawXAxis();
			DrawYAxis();
			DrawKCurve();
			// Relies on the four bounds just set by DrawXAxis and DrawYAxis, so those calls must
			// come first.
			RectangleSource		    = new RectangleF (x_min, y_min, x_max - x_min,y_max - y_min);
			DrawText();
			base.Repaint (Graphic);

		}
		#endregion

		#region public void DrawText(){}
		public void DrawText()
		{
			// Places the K label 70% across and 20% down the chart's bounding rectangle.
			PointF p = new PointF(RectangleSource.Left+RectangleSource.Width*0.7f,RectangleSource.Top+RectangleSource.Height*0.2f);
			g.DrawString("K=" +this._KvalueParams.K.ToString(),Font,new SolidBrush(Color.Black),p);
		}
		#endregion
	
		#region public void DrawXAxis(){}
		/// <summary>
		/// 绘制x轴
		/// </summary>
		public void DrawXAxis()
		{
			float x_unit_lenght=  this._KvalueParams.GetXUnitPixelLength();
			float y_unit_lenght = this._KvalueParams.GetYUnitPixelLength();

			Pen pen=new Pen(this.PenColor,PenWidth);

			// The axis starts one unit left of the control point, where the left vertical axis
			// stands, and runs x_unit_point_count units to the right. With a 50-pixel unit it runs
			// from X-50 to X+200.
			PointF start_point = PointF.Add(this.ControlPoint,new SizeF(-1 * x_unit_lenght,0));
			PointF end_point =  PointF.Add(this.ControlPoint,new SizeF(x_unit_point_count * x_unit_lenght, 0));
			pen.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;

			g.DrawLine(pen, start_point, end_point);
			this.x_max  = end_point.X;
			RectangleF r=RectangleF.Empty;
			for(int i = 0;i < x_unit_point_count; i++)
			{
				PointF p =  PointF.Add(this.ControlPoint,new SizeF(i * x_unit_lenght,0));
				// Index 0 sits on the inner vertical axis, so it gets a label but no tick.
				if(i!= 0)
				{
					g.DrawLine(pen,p,PointF.Add(p,new SizeF(0,-5)));
				}				
				
				String str =  i.ToString();
				r=OwnerTextHandler.MeasureText(g,str,Font,new PointF(0,0)) ;
				r.Inflate(2,2);				
				OwnerTextHandler.DrawText( g, str, this.Font, Color.Black, new PointF(p.X, p.Y+r.Width/2), 0 );
			}
			// The lower bound is the axis line plus the height of the last measured label, which
			// is inflated by 2 pixels on each side.
			this.y_max = end_point.Y + r.Height;
		}
		#endregion

		#region public void DrawYAxis(){}
		/// <summary>
		/// 绘制y轴
		/// </summary>
		public void DrawYAxis()
		{
			float x_unit_lenght = this._KvalueParams.GetXUnitPixelLength();
			float y_unit_lenght = this._KvalueParams.GetYUnitPixelLength();

			Pen pen=new Pen(this.PenColor,PenWidth);
			pen.EndCap=System.Drawing.Drawing2D.LineCap.ArrowAnchor;

			PointF start_point = PointF.Add(this.ControlPoint,new SizeF(-1 * x_unit_lenght,0));
			// The outer vertical axis rises y_unit_point_count units from one unit left of the
			// control point.
			PointF end_point =  PointF.Add(this.ControlPoint,new SizeF(-1 * x_unit_lenght, -1 * y_unit_point_count * y_unit_lenght));

			g.DrawLine(pen, start_point, end_point);
			this.y_min = end_point.Y;

			//画电性曲线
			RectangleF r=RectangleF.Empty;
			for(int i = 1;i < y_unit_point_count; i++)
			{
				PointF p =  PointF.Add(this.ControlPoint,new SizeF(-1 * x_unit_lenght,-1 * i * y_unit_lenght));
				g.DrawLine(pen,p, PointF.Add(p,new SizeF(5,0)));
				// Outer labels are the real Y value at each tick multiplied by the record's a
				// factor; ticks run from 1 to 5, leaving the origin unlabelled.
				float num= this._KvalueParams.GetYRealValue(i) * this._KvalueParams.a;
				String str = num.ToString();
				r=OwnerTextHandler.MeasureText(g,str,Font,new PointF(0,0)) ;
				r.Inflate(2,2);				
				OwnerTextHandler.DrawText( g, str, this.Font, Color.Black, new PointF(p.X-r.Width/2,p.Y), 0 );
			}
			// The left bound uses the width of the last label drawn (i = 5), not the widest one.
			this.x_min=start_point.X-r.Width;

			//画电极系列曲线
			PointF start_point0 =  this.ControlPoint;
			// The inner axis rises from the control point itself, with unmultiplied Y values as
			// labels.
			PointF end_point0 = PointF.Add(this.ControlPoint,new SizeF(0,-1 * y_unit_point_count * y_unit_lenght));

			g.DrawLine(pen, start_point0, end_point0);

			for(int i = 1; i < y_unit_point_count; i++)
			{
				PointF p1 = PointF.Add(this.ControlPoint,new SizeF(0, -1 * i * y_unit_lenght));
				g.DrawLine(pen,p1, PointF.Add(p1, new SizeF(5,0)));

				
				float iN = this._KvalueParams.GetYRealValue(i);
				String stn = iN.ToString();
				r=OwnerTextHandler.MeasureText(g,stn,Font,new PointF(0,0));
				r.Inflate(2,2);
				OwnerTextHandler.DrawText( g, stn, this.Font, Color.Black, new PointF(p1.X-r.Width/2,p1.Y), 0 );
			}
		}
		#endregion

		#region public void DrawKCurve(){}
		/// <summary>
		/// 绘制Ｋ值
		/// </summary>
		public void DrawKCurve()
		{
			float x_unit_lenght = this._KvalueParams.GetXUnitPixelLength();
			float y_unit_lenght = this._KvalueParams.GetYUnitPixelLength();

			Pen pen=new Pen(this.PenColor,PenWidth);
			System.Collections.Generic.List<PointF> l=new System.Collections.Generic.List<PointF>();

			// Samples every 0.1 unit up to y_unit_point_count, about 60 points. Each point's
			// horizontal offset is Production_to_R of the real Y value, measured in X units.
			for(float i = 0.0f; i < y_unit_point_count; i+=0.1f)
			{
				float rho = this._KvalueParams.Production_to_R(this._KvalueParams.GetYRealValue(i));
				PointF p = PointF.Add(this.ControlPoint,new SizeF(rho * x_unit_lenght,-1 * i * y_unit_lenght));
				l.Add(p);
			}
			g.DrawLines(pen, l.ToArray());

		}
		#endregion

		#region public void OnMouseWheel(Object sender, MouseEventArgs e){}
		public override void OnMouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Delta!=0)
			{
				if(e.Delta<0)
				{
					// Scrolling down shrinks the scale by 0.1, but never below 0.5. Scrolling up
					// grows it with no upper limit.
					this._KvalueParams.scale -= 0.1f;
					if(this._KvalueParams.scale < 0.5f)
					{
						this._KvalueParams.scale = 0.5f;
					}
				}
				else
				{
					this._KvalueParams.scale += 0.1f;
				}
				// Invalidating the canvas triggers a repaint, so the new scale shows at once.
				GlobleManager.shape_manager.canvas.Invalidate();						
			}
		}
		#endregion

		#region public override void OnMouseUp(object sender, MouseEventArgs e){}
		public override void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Any release, including the end of a drag, writes the record back to the global
			// settings and persists it.
			GlobleManager.shape_manager.AllParamsSet.KvalueParams = this._KvalueParams;
			GlobleManager.shape_manager.AllParamsSet.SaveParams();			
		}
		#endregion

		#region public override void OnMouseDoubleClick(object sender, MouseEventArgs e){}
		public override void OnMouseDoubleClick(Object sender, MouseEventArgs e)
		{
			// Modal dialog; the shape is passed in so the dialog can work on this shape.
			SetKvalueFrm frm=new SetKvalueFrm(this);
			frm.ShowDialog();
		}
		#endregion

		#region private void Frm_OnChangeScroll(Object sender, int trackbarValue){}
		private void Frm_OnChangeScroll(Object sender, int trackbarValue)
		{
		}
		#endregion

		#region private void Frm_OnSaveLength(Object sender, EventArgs e){}
		private void Frm_OnSaveLength(Object sender, EventArgs e)
		{
		}
		#endregion

		#region 存储设定
		#region public override void TreatControlPoint(){}
		public override void TreatControlPoint()
		{
			// Inverse of the constructor's conversion, rounded to 4 decimals, e.g. X 200 on an
			// 800-pixel canvas is stored as 0.25.
			this._KvalueParams.ControlPaintX = (float)Math.Round(this.ControlPoint.X / this.Canvas.Width,4);
			this._KvalueParams.ControlPaintY = (float)Math.Round(this.ControlPoint.Y / this.Canvas.Height,4);
		}
		#endregion
		#endregion
	}
}
