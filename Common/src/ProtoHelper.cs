using System;
using System.IO;
using ProtoBuf.Meta;

namespace Common
{
    public static class ProtoHelper
    {
        /// <summary>
        /// A null model means RuntimeTypeModel.Default; reading back needs a model with matching
        /// field numbers.
        /// </summary>
        public static byte[] SerializeToBytes<T>(T obj, RuntimeTypeModel model = null)
        {
            using (var stream = new MemoryStream())
            {
                (model ?? RuntimeTypeModel.Default).Serialize(stream, obj);
                // ToArray returns only the written bytes, unlike GetBuffer, which can include
                // spare capacity.
                return stream.ToArray();
            }
        }

        /// <summary>
        /// The protobuf bytes as Base64; Deserialize reads them back, also into another type with
        /// the same field numbers.
        /// </summary>
        public static string SerializeToString<T>(T obj, RuntimeTypeModel model = null)
        {
            return Convert.ToBase64String(SerializeToBytes(obj, model));
        }

        public static T Deserialize<T>(string str, RuntimeTypeModel model = null)
        {
            // Throws FormatException when the string is not valid Base64.
            return Deserialize<T>(Convert.FromBase64String(str), model);
        }

        public static T Deserialize<T>(byte[] bytes, RuntimeTypeModel model = null)
        {
            // The stream wraps the given array without copying it.
            using (var stream = new MemoryStream(bytes))
                return (model ?? RuntimeTypeModel.Default).Deserialize<T>(stream);
        }
    }
}
