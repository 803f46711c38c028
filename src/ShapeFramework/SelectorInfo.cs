/*
 * Plain holder of thirteen public string fields, with no constructor logic and no methods; values
 * are set and read directly.
 */
namespace VELVEMEX.ShapeFramework
{
    public class SelectorInfo
    {
        public string DW;
        public string QK;
        public string CW;
        public string NY;
        public string JH;
        public string JW;
        public string CAPTION;
        public string TEXT;
        public string YHM;
        public string JDMC;
        public string WorkArea;
        public string Parameter;
        public string Image;
    }
}
