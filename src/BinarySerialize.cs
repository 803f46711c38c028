/*
 * Converts a serializable object to a byte array and back using one BinaryFormatter; a null input
 * gives null in both directions.
 */
using System;
using System.IO;

using System.Runtime.Serialization.Formatters.Binary;
namespace VELVEMEX
{
    public class BinarySerialize
    {
        /// <summary>
        /// Static, so one formatter instance is used by both methods and by every caller.
        /// </summary>
        static BinaryFormatter formatter = new BinaryFormatter();
        public static Byte[] Serialize(Object obj)
        {
            if (obj == null)
            {
                return null;
            }
            MemoryStream ms = new MemoryStream();
            formatter.Serialize(ms, obj);
            // Serialize leaves the stream positioned at its end, so the position is set back to 0
            // before Read copies all ms.Length bytes.
            ms.Position = 0;
            byte[] Bytes = new byte[ms.Length];
            ms.Read(Bytes, 0, Bytes.Length);
            ms.Close();
            return Bytes;
        }
        public static Object Deserialize(Byte[] pBytes)
        {
            Object newOjb = null;
            if (pBytes == null)
            {
                return newOjb;
            }
            MemoryStream memStream = new MemoryStream(pBytes);
            memStream.Position = 0;
            newOjb = formatter.Deserialize(memStream);
             memStream.Close();
            return newOjb;
        }
    }
}
