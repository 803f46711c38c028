/*
 * Converts a serializable object graph to a byte array with BinaryFormatter and back; the caller
 * casts the result of BinaryDeserialize.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Utilities.Serialize
{
    /// <summary>
    /// 二进制序列化到字节数组及反序列化
    /// </summary>
    public static class SerializeHelper
    {
        public static byte[] BinarySerialize(object obj)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, obj);
                // ToArray copies the stream's contents, so the bytes stay valid after the stream
                // is disposed.
                return stream.ToArray();
            }
        }

        public static object BinaryDeserialize(byte[] bytes)
        {
            using (MemoryStream stream = new MemoryStream(bytes))
            {
                return new BinaryFormatter().Deserialize(stream);
            }
        }
    }
}
