/*
 * Serializes objects in one of two ways. BinaryFormatter writes to an in-memory byte array, and a
 * null input or any failure yields null. XmlSerializer writes XML into a file, and its exceptions
 * reach the caller.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;


namespace normeto.opti.utilities
{
    public class NORMETOSerialize
    {
        public static byte[] BinarySerializeToByteArr<T>(T obj)
        {
            if (obj == null) return null;
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    var serializer = new BinaryFormatter();
                    serializer.Serialize(ms, obj);
                    ms.Position = 0;
                    return ms.GetBuffer();
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        public static void Serialize<T>(T value, string pathName)
        {
            // StreamWriter creates the file at pathName or overwrites an existing one.
            using (TextWriter sw = new StreamWriter(pathName))
            {
                XmlSerializer xs = new XmlSerializer(typeof(T));
                xs.Serialize(sw, value);
            }
        }
    }
}
