/*
 * Writes an object graph, with its type information, to an XML file through
 * NetDataContractSerializer; FileMode.Create replaces any existing file, and Dispose does nothing.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

namespace Utilities.Serialize
{
    /// <summary>
    /// 把可序列化对象（连同类型信息）写成 XML 文件
    /// </summary>
    public class XmlSerializer : IDisposable
    {
        public void Serialize(object obj, string path)
        {
            using (FileStream stream = new FileStream(path, FileMode.Create))
            {
                new NetDataContractSerializer().Serialize(stream, obj);
            }
        }

        public void Dispose()
        {
        }
    }
}
