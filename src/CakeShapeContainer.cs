/*
 * Draws pie charts for the table rows whose key is found in WellsDataArray. The constructor first
 * loads the table, well records and parameter set through VerifyDataSource and stops if they are
 * missing. It then turns rows into CakeDataRecord entries, creates ShapePie shapes from them and
 * adds one ShapeKValue. Colors and the sweep angle are applied while rows are converted, and
 * CreateCake reads only what that conversion stored, so DoConversion must run first. Repaint later
 * sizes each pie from its Area, and OnMouseMove drags all shapes of the layer together.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using Utilities.Geometry;
using System.Drawing;
namespace VELVEMEX
{
    [Serializable]   
    class CakeShapeContainer : ContainerBase
    {

        /// <summary>
        /// Holds one row's values. YL becomes the pie Area, and HSL is a percentage that splits the
        /// sweep. ControlPoint is the well position, Color0 is the water-side brush and Color1 is
        /// the oil-side brush.
        /// </summary>
        [Serializable]  
        private struct CakeDataRecord
        {
            public string WellID;
            public float YL;
            public string JB;
            public float HSL;
            public PointF ControlPoint;
            public float WaterStartAngle;
            public float WaterRotateAngle;
            public float OilStartAngle;
            public float OilRotateAngle;
            public string Text;
            public Color Color0;
            public Color Color1;
        }

        private Dictionary<string, CakeDataRecord> _CakeDataList = new Dictionary<string, CakeDataRecord>();
        /// <summary>
        /// Filled in row order by ChangeTableToDataList. With show type 2 it holds two records per
        /// matched row: the first from the 产液量/含水率 columns and the second from the 累计 columns.
        /// </summary>
        private List<CakeDataRecord> _CakeDataListNew = new List<CakeDataRecord>();
       
        Color ColorOil = Color.Red;
        Color ColorWater = Color.Green;
        Color ColorZS = Color.Navy;

        /// <summary>
        /// This is the sweep of a full pie. Its sign sets the direction, because every rotate angle
        /// computed below is a negated fraction of it.
        /// </summary>
        float TotalAngle = 360;

        public CakeShapeContainer(string vGraphicType)
          {
              this.GraphicType = vGraphicType;
              if (!VerifyDataSource(vGraphicType)) return;
              DoConversion();
              CreateCake();
              CreateKValue();                    
          }

          public void DoConversion()
          {
              CakeSetParaRecord CakeSetParams = this.AllParamsSet.CakeSetParams;
              KvalueRecord KvalueParams = CakeSetParams.KvalueParams;
              ColorOil = CakeSetParams.Color_oil;
              ColorWater = CakeSetParams.Color_water;
              ColorZS = CakeSetParams.Color_ZS;
              int k = DataTable.Rows.Count;
              // ShowType 0 gives full pies and 1 gives half pies. Type 2 builds half pies from the
              // first column pair, then flips the sign to -180 and builds a second set from the 累计
              // columns swept the other way, at the same control points. Any other value builds no
              // records, so CreateCake adds no pies.
              switch (CakeSetParams.ShowType)
              {
                  case 0:
                      this.TotalAngle = 360;
                      this.ChangeTableToDataList("产液量", "含水率");
                      break;
                  case 1:
                      this.TotalAngle = 180;
                      this.ChangeTableToDataList("产液量", "含水率");
                      break;
                  case 2:
                      this.TotalAngle = 180;
                      this.ChangeTableToDataList("产液量", "含水率");
                      this.TotalAngle = -180;
                      this.ChangeTableToDataList("累计产液量", "累计含水率");
                      break;
                  default:
                      break;
              }
          }

          /// <summary>
          /// 把Table转变成自定义的CakeDataList类
          /// </summary>
          private void ChangeTableToDataList(string field1, string field2)
          {
              // Rows whose key is not in WellsDataArray are skipped silently. WellsDataArray must
              // be non-null, which VerifyDataSource arranges.
              for (int i = 0; i < DataTable.Rows.Count; i++)
              {
                  String key = DataTable.Rows[i]["井号"].ToString();
                  if (WellsDataArray.ContainsKey(key))
                  {
                      WellsDataRecord Record = this.WellsDataArray[key];
                      CakeDataRecord _CakeData1 = new CakeDataRecord();
                      _CakeData1.WellID = DataTable.Rows[i]["井号"].ToString();
                      _CakeData1.YL = GlobleManager.MyStringToFloat(DataTable.Rows[i][field1].ToString());
                      _CakeData1.HSL = GlobleManager.MyStringToFloat(DataTable.Rows[i][field2].ToString());
                      _CakeData1.Text = DataTable.Rows[i]["备注"].ToString();
                      _CakeData1.JB = Record.JB;
                      // Example for an oil well with HSL 30 and TotalAngle 360: oil sweeps from 0
                      // by -(70/100)*360 = -252 degrees. Water starts at -252 and sweeps -108, so
                      // the two slices together cover -360.
                      if (_CakeData1.JB == "油井" || _CakeData1.JB == "采油井")
                      {
                          _CakeData1.OilStartAngle = 0f;
                          _CakeData1.OilRotateAngle = -(100 - _CakeData1.HSL) / 100 * TotalAngle;
                          _CakeData1.WaterStartAngle = _CakeData1.OilRotateAngle;
                          _CakeData1.WaterRotateAngle = -_CakeData1.HSL / 100 * TotalAngle;
                          _CakeData1.Color0 = ColorWater;
                          _CakeData1.Color1 = ColorOil;
                      }
                      else
                      {
                          // Any other well type gets one slice covering the whole sweep in
                          // ColorZS, and its oil angles stay 0.
                          _CakeData1.WaterStartAngle = 0f;
                          _CakeData1.WaterRotateAngle = -TotalAngle;
                          _CakeData1.Color0 = ColorZS;
                      }
                      _CakeData1.ControlPoint = new PointF(Record.SJX, Record.SJY);
                      _CakeDataListNew.Add(_CakeData1);
                  }
              }
          }

          private void CreateCake()
          {
              int k = _CakeDataListNew.Count;
              for (int i = 0; i < k; i++)
              {
                  CakeDataRecord CakeData1 = _CakeDataListNew[i];
                  // A record whose JB is "0" gets one slice from the water angles. All others get
                  // an oil slice and a water slice, as two separate ShapePie shapes on the same
                  // control point.
                  if (CakeData1.JB == "0")//注水
                  {                      
                      this.CreateShapePie(CakeData1, "注水");
                  }
                  else
                  {
                      this.CreateShapePie(CakeData1, "油");
                      this.CreateShapePie(CakeData1, "水");
                  }
              }
          }

          /// <summary>
          /// 饼图
          /// </summary>
          /// <param name="FCakeData"></param>
          /// <param name="Flag"></param>
          private void CreateShapePie(CakeDataRecord FCakeData, string Flag)
          {
              ShapePie Shape = new ShapePie(this);
              Shape.ParentShapename = FCakeData.WellID;
              Shape.Filled = true;
              Shape.ControlPoint = new PointF(FCakeData.ControlPoint.X, FCakeData.ControlPoint.Y);
              Shape.HintRemarks = FCakeData.Text;
              // Area holds the raw table value; the radius is computed from it only in Repaint.
              Shape.Area = FCakeData.YL;
              Shape.Graphic = GlobleManager.shape_manager.canvas.graphics;
              Shape.CanDrag = false;
              // An unknown flag leaves the angles and color at the ShapePie defaults, and the
              // shape is still added.
              switch (Flag)
              {
                  case "油":
                      Shape.BrushColor = FCakeData.Color1;
                      Shape.StartAngle = FCakeData.OilStartAngle;
                      Shape.RotateAngle = FCakeData.OilRotateAngle;
                      break;
                  case "水":
                  case "注水":
                      Shape.BrushColor = FCakeData.Color0;
                      Shape.StartAngle = FCakeData.WaterStartAngle;
                      Shape.RotateAngle = FCakeData.WaterRotateAngle;
                      break;
                  default:
                      break;
              }
              this.ShapeControl.AddShapeList(Shape);
          }

          /// <summary>
          /// 添加饼图k值
          /// </summary>
          private void CreateKValue()
          {
              // One k-value shape is added per layer, after all pies, so it sits at the end of
              // ShapeList.
              ShapeKValue K = new ShapeKValue(this);
              this.ShapeControl.AddShapeList(K);
          }

          /// <summary>
          /// 鼠标按下时平移属于该容器的所有图形
          /// </summary>
          /// <param name="CB"></param>
          /// <param name="x_increment"></param>
          /// <param name="y_increment"></param>
          public override void OnMouseMove(ContainerBase CB, float x_increment, float y_increment)
          {
              // Shapes move only while the global mouse-down flag is set. Each shape whose
              // Container is CB is shifted by the same increment, so the layer moves as one piece.
              if (GlobleManager.shape_manager.cur_mouse_down)
              {
                  for (int i = ShapeControl.ShapeList.Count - 1; i >= 0; i--)
                  {
                      ShapeBase CurrentShape = ShapeControl.ShapeList[i];
                      if (CurrentShape.Container == CB)
                      {
                          CurrentShape.TranslateControlPoint(x_increment, y_increment);
                      }
                  }
              }
          }

        /// <summary>
        /// 常规重绘
        /// </summary>
        public override void Repaint()
        {
            float LY = 1;
            float R = 1;

           

            KvalueRecord KvalueParams = this.AllParamsSet.CakeSetParams.KvalueParams;
            float K = KvalueParams.scale;

            for (int i = 0; i < this.ShapeControl.ShapeList.Count; i++)
            {
                ShapePie Shape = this.ShapeControl.ShapeList[i] as ShapePie;
                if (Shape != null)
                {
                    // Injection pies are recognised by brush color. Any slice whose BrushColor
                    // equals ColorZS, including an oil or water slice set to the same color, uses
                    // a*K.
                    if (Shape.BrushColor == ColorZS)
                    {
                        LY = KvalueParams.a * KvalueParams.K;
                    }
                    else
                    {
                        LY = KvalueParams.K;
                    }
                    // The radius comes from area = K*π*R². With Area 314.16 and LY 1, R =
                    // sqrt(314.16/π) = 10 units, which the next line scales to pixels. An LY of
                    // zero gives an infinite radius, and a negative Area gives NaN.
                    R = (float)System.Math.Sqrt(Shape.Area / (LY * Math.PI));//产量=K*pi*R*R*天数 R:半径
                    R *= KvalueParams.GetXUnitPixelLength();
                    Shape.R = R;
                }
               
            }

            // Drawing happens only after every pie's radius has been set.
            base.Repaint();
        }

        /// <summary>
        /// 携带Grapihcs参数重绘图层上的所有Shape
        /// </summary>
        /// <param name="NewGraphics"></param>
        public override void Repaint(Graphics NewGraphics)
        {
            // The new Graphics is stored on the layer before the radius pass. Drawing then goes
            // through the parameterless base Repaint.
            this.Graphics = NewGraphics;
            Repaint();
        }
    }
}
