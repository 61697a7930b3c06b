/*
 * Reads a BSON value into a .NET string, taking strings as they are and turning doubles and 32-
 * and 64-bit integers into formatted text. It writes the value back as a BSON string or as null.
 */
using MongoDB.Bson.Serialization.Serializers;
using System;
using static Core.Extensions.StringExtensions;

namespace Dallanix.Data.Serializers
{
    public class CustomStringBsonSerializer : SerializerBase<string>
    {
        public override string Deserialize(MongoDB.Bson.Serialization.BsonDeserializationContext context, MongoDB.Bson.Serialization.BsonDeserializationArgs args)
        {
            String result = null;

            // Any BSON type not listed leaves the result null; its value is skipped.
            switch (context.Reader.GetCurrentBsonType())
            {
                case MongoDB.Bson.BsonType.String:
                    result = context.Reader.ReadString();
                    break;

                case MongoDB.Bson.BsonType.Double:
                    // The format uses the current culture's group separator and keeps up to eight
                    // decimals without trailing zeros, rounding any further digits. For example,
                    // under a culture with comma grouping and a period decimal point, 1234.5
                    // becomes "1,234.5" and 1234567 becomes "1,234,567".
                    result = context.Reader.ReadDouble().ToString("#,##0.########");
                    break;

                case MongoDB.Bson.BsonType.Int32:
                    result = context.Reader.ReadInt32().ToString("#,##0.########");
                    break;

                case MongoDB.Bson.BsonType.Int64:
                    result = context.Reader.ReadInt64().ToString("#,##0.########");
                    break;

                default:
                    context.Reader.SkipValue();
                    break;
            }

            return result;
        }

        public override void Serialize(MongoDB.Bson.Serialization.BsonSerializationContext context, MongoDB.Bson.Serialization.BsonSerializationArgs args, string value)
        {
            // Always writes a string (or null), so numeric values become text once a document is
            // saved again.
            if (value == null)
                context.Writer.WriteNull();
            else
                context.Writer.WriteString(value);
        }
    }
}
