using System;
using System.ComponentModel;
using System.Xml;

namespace VELVEMEX
{
    /// <summary>
    /// 属性表包装：PropertyGrid 只显示 CustomProperty.xml 为该图形类型列出的属性，
    /// Property 节点的 Name 是图形的属性名，DisplayName、Category 可省略；取值和赋值都作用于图形本身
    /// </summary>
    public class CustomProperty : CustomTypeDescriptor
    {
        private ShapeBase shape;
        private PropertyDescriptorCollection propertys = new PropertyDescriptorCollection(null);

        public CustomProperty(ShapeBase shape, XmlNodeList Propertys)
            : base(TypeDescriptor.GetProvider(shape).GetTypeDescriptor(shape))
        {
            this.shape = shape;
            PropertyDescriptorCollection all = TypeDescriptor.GetProperties(shape);
            foreach (XmlNode node in Propertys)
            {
                PropertyDescriptor pd = all.Find(node.Attributes["Name"].Value, false);
                XmlAttribute displayName = node.Attributes["DisplayName"];
                XmlAttribute category = node.Attributes["Category"];
                propertys.Add(TypeDescriptor.CreateProperty(shape.GetType(), pd,
                    new DisplayNameAttribute(displayName != null ? displayName.Value : pd.DisplayName),
                    new CategoryAttribute(category != null ? category.Value : pd.Category)));
            }
        }

        public override PropertyDescriptorCollection GetProperties()
        {
            return propertys;
        }

        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return propertys;
        }

        public override object GetPropertyOwner(PropertyDescriptor pd)
        {
            return shape;
        }
    }
}
