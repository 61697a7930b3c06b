using System;
using System.ComponentModel.DataAnnotations;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Driver;
using MongoDB.Driver.GridFS;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Core;
using Dallanix.Data.Mongo;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace Dallanix.Data.Models.Mongo
{
    /// <summary>
    /// Caches company registry lookups per user and keyword.
    /// </summary>
    public class MongoRdCompany
    {
        [BsonId]
        [JsonConverter(typeof(ObjectIdConverter))]
        public ObjectId Id { get; set; }
        public string CompanyTaxId { get; set; }
        public string CompanyName { get; set; }
        public string Branch { get; set; }
        public string CompanyAddress { get; set; }
        public string PostCode { get; set; }

        /// <summary>
        /// Kept as a string as received, not parsed into a date.
        /// </summary>
        public string StartDate { get; set; }

        /// <summary>
        /// ใช้ตรวจสอบ Rebuild ข้อมูล
        /// </summary>
        public DateTime SearchDate { get; set; }
        /// <summary>
        /// The search keyword and user that produced this cached entry.
        /// </summary>
        public string Keyword { get; set; }
        public long UserId { get; set; }
    }
}
