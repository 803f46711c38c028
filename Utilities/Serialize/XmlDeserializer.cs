/*
 * Reads an object back from an XML file with NetDataContractSerializer, which rebuilds the types
 * recorded in the file; Dispose does nothing, so using-blocks cost nothing.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

namespace Utilities.Serialize
{
    /// <summary>
    /// 读取 XmlSerializer 写出的 XML 文件
    /// </summary>
    public class XmlDeserializer : IDisposable
    {
        public object Deserialize(string path)
        {
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                return new NetDataContractSerializer().Deserialize(stream);
            }
        }

        public void Dispose()
        {
        }
    }
}
