/*
 * Turns an XML menu description into DevExpress bar buttons on a popup menu and re-raises each
 * click as BarItemClick, carrying that menu's inner Param XML as EventParam.
 */
using System;
using System.Xml;
using DevExpress.XtraBars;

namespace PopupMenu
{
    public class BarItemClickEventArgs : EventArgs
    {
        private string event_param;

        public BarItemClickEventArgs(string event_param)
        {
            this.event_param = event_param;
        }

        /// <summary>
        /// 被点击菜单项带的参数串（ParamParse.ParamAnalytic 的格式）
        /// </summary>
        public string EventParam
        {
            get { return event_param; }
        }
    }

    /// <summary>
    /// 宿主的右键菜单项。初始化串形如
    /// &lt;Menus&gt;&lt;Menu Caption="井史查询"&gt;&lt;Param Name="功能"&gt;井史&lt;/Param&gt;&lt;/Menu&gt;...&lt;/Menus&gt;，
    /// 每个 Menu 成为一项，其内部的 Param 串就是点击时的 EventParam。
    /// </summary>
    public class InnerPopupMenu
    {
        public delegate void BarItemClickHandle(object sender, BarItemClickEventArgs e);

        public event BarItemClickHandle BarItemClick;

        public void addMenus(DevExpress.XtraBars.PopupMenu popup_menu, string initStr)
        {
            if (string.IsNullOrEmpty(initStr))
                return;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(initStr);
            bool begin_group = true;
            // Only direct Menu children of the root are used; malformed XML makes LoadXml throw,
            // and a Menu without Caption fails at Attributes["Caption"].Value.
            foreach (XmlNode node in doc.DocumentElement.SelectNodes("Menu"))
            {
                BarButtonItem item = new BarButtonItem();
                item.Caption = node.Attributes["Caption"].Value;
                // The variable is declared inside the loop, so each click handler captures its own
                // item's string and not the last one.
                string event_param = node.InnerXml;
                item.ItemClick += delegate(object sender, ItemClickEventArgs e)
                {
                    // The event is checked at click time, so handlers attached after addMenus
                    // still receive clicks.
                    if (BarItemClick != null)
                    {
                        BarItemClick(sender, new BarItemClickEventArgs(event_param));
                    }
                };
                popup_menu.Manager.Items.Add(item);
                // Only the first link begins a group, so each call to addMenus starts one new
                // group.
                popup_menu.LinksPersistInfo.Add(new LinkPersistInfo(item, begin_group));
                begin_group = false;
            }
        }
    }
}
