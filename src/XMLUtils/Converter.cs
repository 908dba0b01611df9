/*
 * Static XmlSerializer helpers. The string overload wraps its text in a rewound memory stream and
 * reads it as text, so the encoding that Serialize declares (utf-16) does not stop it, while
 * serialization writes an object's runtime type into a string.
 */
using System.IO;
using System.Xml.Serialization;


namespace XMLUtils
{
    public static class Converter
    {
        public static Stream GenerateStreamFromString(string s)
        {
            // The writer is left undisposed, because disposing it would also close the stream it
            // returns; the position is reset so reading starts at the first byte.
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream);
            writer.Write(s);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }

        public static T Deserialize<T>(string content)
        {
            Stream rs = null;
            // The finally block closes the stream even when deserializing throws, and the
            // exception still reaches the caller.
            try
            {
                rs = GenerateStreamFromString(content);
                return Deserialize<T>(new StreamReader(rs));
            }
            finally
            {
                if (rs != null)
                {
                    rs.Close();
                    rs.Dispose();
                }
            }
        }
        
        public static T Deserialize<T>(Stream target)
        {
            XmlSerializer serial = new XmlSerializer(typeof(T));
            return (T)serial.Deserialize(target);
        }

        public static T Deserialize<T>(TextReader target)
        {
            XmlSerializer serial = new XmlSerializer(typeof(T));
            return (T)serial.Deserialize(target);
        }

        public static T Deserialize<T>(System.Xml.XmlReader target)
        {
            XmlSerializer serial = new XmlSerializer(typeof(T));
            return (T)serial.Deserialize(target);
        }

        public static string Serialize(object target)
        {
            using (var writer = new StringWriter())
            {
                Serialize(target, writer);
                return writer.ToString();
            }
        }

        public static void Serialize(object target, TextWriter writer)
        {
            // Uses the runtime type, so derived objects are written with their own members.
            var serializer = new XmlSerializer(target.GetType());
            serializer.Serialize(writer, target);
        }
    }
}
