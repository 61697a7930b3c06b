using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Driver;
using MongoDB.Driver.GridFS;
using Dallanix.Data.Mongo;

namespace Dallanix.Data.Models.Mongo
{
    /// <summary>
    /// A reusable product entry scoped by company and user.
    /// </summary>
    public class Product
    {
        [BsonId]
        public ObjectId Id { get; set; }

        public long CompanyId { get; set; }

        public long UserId { get; set; }

        public string ProductName { get; set; }
        public decimal PricePerUnit { get; set; }

        /// <summary>
        /// ไม่ได้ใช้แล้ว มี UnitType
        /// </summary>
        public int Unit { get; set; }

        /// <summary>
        /// UnitType replaces the unused integer Unit; any new code should read UnitType.
        /// </summary>
        public InvoiceUnit UnitType { get; set; }

        public bool IsVat { get; set; }
    }
}
