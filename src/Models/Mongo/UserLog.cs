/*
 * Keeps per-user state in one stored record: whether the upgrade modal was seen, uploaded payment
 * attachments, tutorial progress, referral conversions and chat restore ids. The smaller classes
 * are nested inside its lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Driver;
using MongoDB.Driver.GridFS;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Core;
using Dallanix.Data.Mongo;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System.Diagnostics.CodeAnalysis;

namespace Dallanix.Data.Models.Mongo
{
    /// <summary>
    /// Unknown stored elements are skipped here. The list properties stay null when their elements
    /// are absent, so callers need null checks before iterating.
    /// </summary>
    [BsonIgnoreExtraElements]
    public class UserLog
    {
        public UserLog() { }

        [BsonId]
        [JsonConverter(typeof(ObjectIdConverter))]
        public ObjectId UniqueId { get; set; }
        public bool IsSeenUpgradeModal { get; set; }

        public long UserId { get; set; }
        public List<PaymentAttachment> PaymentAttachment { get; set; }
        public List<TutorialItem> Tutorials { get; set; }
        public List<MongoReferralConversion> MongoReferralConversion { get; set; }

        public string FreshChatRestoreId { get; set; }
        public string AdvanceFreshChatRestoreId { get; set; }
    }

    /// <summary>
    /// TutorialItem, PaymentAttachment and MongoReferralConversion lack BsonIgnoreExtraElements. A
    /// stored element with no matching property makes their deserialization throw.
    /// </summary>
    public class TutorialItem
    {
        public string Name { get; set; }
        public bool Seen { get; set; }
        public DateTime SeenOn { get; set; }
    }

    public class PaymentAttachment
    {
        public ObjectId DocId { get; set; }
        public long ChunkSize { get; set; }
        public string FileName { get; set; }
        public string Path { get; set; }
        public long Length { get; set; }
        public DateTime UploadDate { get; set; }
    }

    public class MongoReferralConversion
    {
        public string ReferTo { get; set; }
        public bool isPremium { get; set; }
        public string RegisteredByReferral { get; set; }
        public string AddSubscriptionBy { get; set; }
    }
}
