/*
 * Keeps an ordered list of named string parameters, filled by parsing an XML fragment or by
 * WriteParamText, and writes it back out with GetParamXMLStr. Names stay unique: writing an
 * existing name replaces its value in place, so a parsed string with a repeated name keeps the
 * last value at the first position.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace ParamParse
{
    /// <summary>
    /// 参数串：一组 &lt;Param Name="名称"&gt;值&lt;/Param&gt;，按写入顺序保存。
    /// 读入时取串中所有 Param 元素（可带外层元素，如 ParamInfos）；值中的 XML 按文本转义。
    /// </summary>
    public class ParamAnalytic
    {
        private List<KeyValuePair<string, string>> param_list = new List<KeyValuePair<string, string>>();

        public ParamAnalytic()
        {
        }

        public ParamAnalytic(string xml)
        {
            if (string.IsNullOrEmpty(xml))
                return;
            XmlReaderSettings settings = new XmlReaderSettings();
            // Fragment conformance accepts several top-level Param elements, which is the form
            // GetParamXMLStr produces; a null or empty string leaves the list empty.
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            using (XmlReader reader = XmlReader.Create(new System.IO.StringReader(xml), settings))
            {
                while (!reader.EOF)
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "Param")
                    {
                        // 读完值后已停在下一个节点上
                        string name = reader.GetAttribute("Name");
                        // ReadElementContentAsString returns the unescaped text and throws
                        // XmlException if a Param has child elements; a missing Name attribute
                        // gives a null key.
                        WriteParamText(name, reader.ReadElementContentAsString());
                    }
                    else
                    {
                        reader.Read();
                    }
                }
            }
        }

        /// <summary>
        /// 写入参数，已有同名参数时替换其值
        /// </summary>
        public void WriteParamText(string name, string value)
        {
            // The search is linear and case-sensitive, and a null name matches an earlier null
            // name.
            for (int i = 0; i < param_list.Count; i++)
            {
                if (param_list[i].Key == name)
                {
                    param_list[i] = new KeyValuePair<string, string>(name, value);
                    return;
                }
            }
            param_list.Add(new KeyValuePair<string, string>(name, value));
        }

        /// <summary>
        /// 参数的 XML 串（不带外层元素）
        /// </summary>
        public string GetParamXMLStr()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            settings.OmitXmlDeclaration = true;
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(builder, settings))
            {
                foreach (KeyValuePair<string, string> param in param_list)
                {
                    writer.WriteStartElement("Param");
                    writer.WriteAttributeString("Name", param.Key);
                    // A null value is written as empty text, so after a round trip it reads back
                    // as an empty string.
                    writer.WriteString(param.Value ?? "");
                    writer.WriteEndElement();
                }
            }
            // The builder is read only after the using block disposes the writer, which flushes
            // its buffered output into it.
            return builder.ToString();
        }
    }
}
