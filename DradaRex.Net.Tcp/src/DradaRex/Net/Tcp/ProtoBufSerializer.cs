/*
 * Converts protobuf-net contract objects to and from raw bytes or Base64 text through a
 * MemoryStream. The Base64 pair wraps the same serialization as the byte-array pair.
 */
using System;
using System.Linq;
using System.IO;

using ProtoBuf;

namespace DradaRex.Net.Tcp
{
    static class ProtoBufSerializer
    {
        public static string ToBase64String<T>(T item)
            where T : IExtensible
        {
            using (MemoryStream ms = new MemoryStream())
            {
                ProtoBuf.Serializer.Serialize(ms, item);
                // ToArray returns only the bytes written, not the stream's whole internal buffer.
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public static T FromBase64String<T>(string str)
            where T : IExtensible, new()
        {
            // Throws FormatException on text that is not valid Base64 before any deserialization
            // starts.
            byte[] data = Convert.FromBase64String(str);

            using (MemoryStream ms = new MemoryStream(data))
            {
                // Reads to the end of the stream, so data must hold exactly one message; the new()
                // constraint lets the serializer create T.
                return ProtoBuf.Serializer.Deserialize<T>(ms);
            }
        }

        public static byte[] ToByteArray<T>(T item)
            where T : IExtensible
        {
            using (MemoryStream ms = new MemoryStream())
            {
                ProtoBuf.Serializer.Serialize<T>(ms, item);
                return ms.ToArray();
            }
        }

        public static T FromByteArray<T>(byte[] data)
            where T : IExtensible, new()
        {
            using (MemoryStream ms = new MemoryStream(data))
            {
                return ProtoBuf.Serializer.Deserialize<T>(ms);
            }
        }
    }
}
