/*
 * Stores one MongoDB document per employee within a company, holding a list of history entries.
 * Each entry records a typed change with an effective date, reason, subject and remark, optional
 * department, title or salary values, audit times and user ids, and a soft-delete flag.
 */
using System;
using System.Collections.Generic;
using MongoDB.Bson;
using MongoDB.Driver;
using System.Data.Entity;
using Dallanix.Data.Models;
using MongoDB.Bson.Serialization.Options;
using MongoDB.Bson.Serialization.Serializers;
using MongoDB.Bson.Serialization.Attributes;

namespace Dallanix.Data.Models.Mongo
{
    public class EmployeeHistory : Data.Interfaces.MongoDocument.ISimpleMongoDocument
    {
        [BsonId]
        public ObjectId Id { get; set; }

        public long CompanyId { get; set; }

        public long EmployeeId { get; set; }

        /// <summary>
        /// Items is not created by the class, so a new instance holds null until a list is
        /// assigned.
        /// </summary>
        public List<EmployeeHistoryItem> Items { get; set; }
    }

    public class EmployeeHistoryItem
    {
        [BsonId]
        public ObjectId Id { get; set; }
        public EmployeeHistoryType Type { get; set; }
        /// <summary>
        /// BsonDefaultValue(false) makes a stored entry with no IsDelete field read as false.
        /// </summary>
        [BsonDefaultValue(false)]
        public bool IsDelete { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        public long CreatedBy { get; set; }
        public long ModifiedBy { get; set; }
        public DateTime DateEffected { get; set; }
        public string Reason { get; set; }
        /// <summary>
        /// These are nullable, so an entry that does not carry a department or salary stores null
        /// rather than zero.
        /// </summary>
        public long? DepartmentId { get; set; }
        public string Title { get; set; }
        public decimal? Salary { get; set; }
        public string Subject { get; set; }
        public string Remark { get; set; }
    }
}
