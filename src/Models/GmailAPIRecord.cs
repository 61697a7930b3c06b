/*
 * MongoDB document that ties a Google token and id to a company, keyed by a BSON ObjectId.
 */
using MongoDB.Bson;

namespace Dallanix.Data.Models
{
    public class GmailAPIRecord
    {
        public string Token { get; set; }
        public string GoogleId { get; set; }
        public long CompanyId { get; set; }
        public ObjectId Id { get; set; }
    }
}
