using System;
using System.IO;
using ProtoBuf;

namespace ClientServerCommon
{
    /// <summary>
    /// How packets travel: each is protobuf with its type number and a length prefix, written to
    /// the connection after its byte count (4 bytes, little-endian).
    /// </summary>
    public static class PacketStreamExtensions
    {
        public static byte[] SerializeWithLengthPrefix(this object packet, int typeId)
        {
            using (var memoryStream = new MemoryStream())
            {
                Serializer.NonGeneric.SerializeWithLengthPrefix(memoryStream, packet, PrefixStyle.Base128, typeId);
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// The packet in the bytes, of the type its number names.
        /// </summary>
        public static object DeserializeWithLengthPrefix(this byte[] bytes)
        {
            using (var memoryStream = new MemoryStream(bytes))
            {
                Serializer.NonGeneric.TryDeserializeWithLengthPrefix(memoryStream, PrefixStyle.Base128, TypeIdHelper.GetType, out object packet);
                return packet;
            }
        }

        public static void WriteWithLengthPrefix(this Stream stream, byte[] bytes)
        {
            stream.Write(BitConverter.GetBytes(bytes.Length), 0, 4);
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }

        public static int ReadLengthPrefix(this Stream stream)
        {
            return BitConverter.ToInt32(stream.ReadBytes(4), 0);
        }

        public static byte[] ReadWithLengthPrefix(this Stream stream)
        {
            return stream.ReadBytes(stream.ReadLengthPrefix());
        }

        /// <summary>
        /// Exactly count bytes; a connection closed before them throws EndOfStreamException.
        /// </summary>
        private static byte[] ReadBytes(this Stream stream, int count)
        {
            var bytes = new byte[count];
            stream.ReadExactly(bytes, 0, count);
            return bytes;
        }
    }
}
