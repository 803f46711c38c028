/*
 * Manages the shared overlay layer: a title caption whose look is kept in a ParameterPublic file,
 * and a hidden marker at the centre of the well map that the manager uses as its centre shape.
 * Both shapes are placed from the extent of the data layer named "井位图", which is looked up through
 * the data manager instead of this layer's own data layer. WriteParameter first copies the
 * caption's current text, font, colour, rectangle and display flags back into the parameter
 * object, so edits made on the caption survive a reload.
 */
using System;
using System.Drawing;
using System.ComponentModel;

using Utilities;
using Utilities.Drawing;
using Utilities.Geometry;
using Utilities.Serialize;

using Point = Utilities.Geometry.Point;
using Rectangle = Utilities.Geometry.Rectangle;
using Font = System.Drawing.Font;
using Color = System.Drawing.Color;

namespace VELVEMEX.ShapeFramework
{
    /// <summary>
    /// Title caption settings saved per layer; BtRect stays null until a saved file supplies it or
    /// CreateCaption computes a default.
    /// </summary>
    [Serializable]
    public class ParameterPublic : Parameter
    {
        public Rectangle BtRect;
        public string BtDefaultCaption = "图";
        public Font BtFont = new Font("宋体", 18);
        public Color BtFontColor = Color.FromArgb(255, 0, 0, 0);
        public bool BtShowDW = true;
        public bool BtShowQK = true;
        public bool BtShowCW = true;
        public bool BtShowNY = true;
        public bool BtShowJDMC = true;
        public bool BtShowMRZ = true;
    }
    [Serializable]
    public class ShapeLayerPublic : ShapeLayer
    {
        [Category("公共图层")]
        [DisplayName("创建时显示")]
        public bool IsShowOnCreate
        {
            get { return parameter_public.IsShowOnCreat; }
            set { parameter_public.IsShowOnCreat = value; }
        }

        /// <summary>
        /// Backs IsShowOnCreate and the Bt* settings; ReadParameter replaces it from the file
        /// during the base constructor.
        /// </summary>
        private ParameterPublic parameter_public = new ParameterPublic();

        public Warning Gif;
        public Caption CaptionShape;

        public ShapeLayerPublic(ShapeManager shape_manager, string name, DataLayerPublic data_layer)
            : base(shape_manager, name, data_layer)
        { }

        protected override void ReadParameter()
        {
            parameter_public = NewSerializeHelper<ParameterPublic>.Deserialize2File(ParameterFilePath);
        }
        public override void WriteParameter()
        {
            BeforeWriteParameter();
            NewSerializeHelper<ParameterPublic>.Serialize2File(parameter_public, ParameterFilePath);
        }
        /// <summary>
        /// Clones the font and rectangle so the saved parameter does not share those objects with
        /// the live caption; when no caption exists, the previous values are kept.
        /// </summary>
        private void BeforeWriteParameter()
        {
            if (CaptionShape != null)
            {
                parameter_public.BtDefaultCaption = CaptionShape.DefaultText;
                parameter_public.BtFont = CaptionShape.Font.Clone() as Font;
                parameter_public.BtFontColor = CaptionShape.FontColor;
                parameter_public.BtRect = CaptionShape.BorderRectangle.Clone();
                parameter_public.BtShowDW = CaptionShape.ShowDW;
                parameter_public.BtShowQK = CaptionShape.ShowQK;
                parameter_public.BtShowCW = CaptionShape.ShowCW;
                parameter_public.BtShowNY = CaptionShape.ShowNY;
                parameter_public.BtShowJDMC = CaptionShape.ShowJDMC;
                parameter_public.BtShowMRZ = CaptionShape.ShowMRZ;
            }
        }
        
        /// <summary>
        /// Visible is set from IsShowOnCreate here, before CreateShapes, so CreateCaption can copy
        /// it onto the caption.
        /// </summary>
        public override void BeforeCreateShapes()
        {
            base.BeforeCreateShapes();
            CanDrag = true;
            Visible = IsShowOnCreate;
        }
        public override bool CreateShapes()
        {
            // Does not call base.CreateShapes, so a null data layer is allowed; without the well
            // data layer nothing is created and false is returned.
            DataLayerWell data_layer_well = shape_manager.Manager.DataManager.GetDataLayerByName("井位图") as DataLayerWell;
            if (data_layer_well == null)
                return false;
            WellGroupSize well_group_size = data_layer_well.WellGroupSize;
            CreateCaption(well_group_size);
            // Example: XMin 100, XMax 300, YMin 50 and YMax 250 give a centre of (200, 150).
            Point central_point = new Point((well_group_size.XMin + well_group_size.XMax) / 2f, (well_group_size.YMin + well_group_size.YMax) / 2f);
            Gif = new Warning(this, central_point, "中心点", "异常井.gif");
            Gif.Visible = false;
            // The marker starts hidden and is handed to the manager as its centre shape.
            shape_manager.CenterShape = Gif;
            return true;
        }
        private void CreateCaption(WellGroupSize well_group_size)
        {
            // Runs only when no rectangle was saved. The rectangle is centred on the x midpoint at
            // YMax; its width is font size times the character count of the layer's Caption, and
            // its height is the font's line height, both divided by the viewport scale. Example:
            // size 18, a 4-character caption and ScaleX 2 give a width of 36, so a half-width of
            // 18.
            if (parameter_public.BtRect == null)
            {
                Point central_point = new Point((well_group_size.XMin + well_group_size.XMax) / 2f, well_group_size.YMax);
                double width = parameter_public.BtFont.Size * Caption.Length / ShapeManager.Viewport.TransformMatrix.ScaleX;
                double height = parameter_public.BtFont.Height / ShapeManager.Viewport.TransformMatrix.ScaleY;
                parameter_public.BtRect = Rectangle.FromCentralPoint(central_point, width / 2, height / 2);
            }
            // The display flags and default text come from the parameter, so a reloaded layer
            // shows the caption as last saved.
            CaptionShape = new Caption(this, "图", parameter_public.BtFont, parameter_public.BtFontColor, 0, parameter_public.BtRect);
            CaptionShape.FromTable = false;
            CaptionShape.ShowDW = parameter_public.BtShowDW;
            CaptionShape.ShowQK = parameter_public.BtShowQK;
            CaptionShape.ShowCW = parameter_public.BtShowCW;
            CaptionShape.ShowNY = parameter_public.BtShowNY;
            CaptionShape.ShowJDMC = parameter_public.BtShowJDMC;
            CaptionShape.ShowMRZ = parameter_public.BtShowMRZ;
            CaptionShape.DefaultText = parameter_public.BtDefaultCaption;
            // Follows the layer visibility that BeforeCreateShapes set from IsShowOnCreate.
            CaptionShape.Visible = Visible;
        }
        public override string ToString()
        {
            return "公共图层";
        }
    }
}
