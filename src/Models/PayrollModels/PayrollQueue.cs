/*
 * One queued payroll file for a company. It records its reference, file names, running number,
 * status, message, timestamps, sender and contact details. Id maps to the MongoDB _id.
 */
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.ComponentModel.DataAnnotations;

namespace Dallanix.Data.Models.PayrollModels
{
    /// <summary>
    /// Without BsonIgnoreExtraElements, a stored record containing an element with no matching
    /// property makes deserialization throw.
    /// </summary>
    public class PayrollQueue
    {
        [BsonId]
        public ObjectId Id { get; set; }
        public long CompanyId { get; set; }
        public string ReferenceId { get; set; }
        public string FileName { get; set; }
        public int RunningNumber { get; set; }
        public PayrollQueueStatus Status { get; set; }
        public string Message { get; set; }
        public string ResponseFileName { get; set; }

        /// <summary>
        /// The display format affects only data-annotation-aware UI, not how the date is stored.
        /// </summary>
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}",
            ApplyFormatInEditMode = true)]
        [DataType(DataType.Date)]
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        public long PayrollPaymentId { get; set; }
        public long SendBy { get; set; }
        public DateTime TransactionDate { get; set; }
        public bool IsOverTime { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
    }
}
