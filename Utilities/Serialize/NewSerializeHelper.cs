/*
 * Saves an object of type T to a file with BinaryFormatter and loads it back; T and every object
 * it references must be serializable.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Utilities.Serialize
{
    /// <summary>
    /// 参数对象与文件之间的二进制序列化
    /// </summary>
    public static class NewSerializeHelper<T>
    {
        public static void Serialize2File(T obj, string path)
        {
            // FileMode.Create overwrites an existing file.
            using (FileStream stream = new FileStream(path, FileMode.Create))
            {
                new BinaryFormatter().Serialize(stream, obj);
            }
        }

        /// <summary>
        /// 读取参数文件；文件不存在时返回默认构造的 T
        /// </summary>
        public static T Deserialize2File(string path)
        {
            // A missing file yields a new T from its parameterless constructor; an existing but
            // unreadable file still throws.
            if (!File.Exists(path))
            {
                return Activator.CreateInstance<T>();
            }
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                return (T)new BinaryFormatter().Deserialize(stream);
            }
        }
    }
}
