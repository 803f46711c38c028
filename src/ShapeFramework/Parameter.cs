using System;


namespace VELVEMEX.ShapeFramework
{
	/// <summary>
	/// 参数值容器
	/// </summary>
	[Serializable()]
    public class Parameter
	{
        /// <summary>
        /// 默认图层值
        /// </summary>
        public string Name = "";
        /// <summary>
        /// 图层标题
        /// </summary>
        public string Caption = "新建图层";
        /// <summary>
        /// 是否可见
        /// </summary>
		public bool Visible = true;
        /// <summary>
        /// 是否可编辑
        /// </summary>
		public bool CanEdit = true;
        /// <summary>
        /// 是否可拖拽
        /// </summary>
		public bool CanDrag = true;
        /// <summary>
        /// 初始化时是否可显示
        /// </summary>
        public bool IsShowOnCreat = true;
	}


}
