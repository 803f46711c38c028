using System;

namespace VELVEMEX
{
    /// <summary>
    /// 操作参数集合
    /// </summary>
    public class OptionEventArgs : EventArgs
    {
        /// <summary>
        /// 图形选项
        /// </summary>
        public string option;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="s">选项</param>
        public OptionEventArgs(string s)
        {
            // The option string is passed through unchanged.
            option = s;
        }
    }
}
