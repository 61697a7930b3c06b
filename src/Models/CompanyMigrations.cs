/*
 * Entity for a company migration request, holding its type as an int, its queue status, a user id,
 * a note, a soft-delete flag, and its creation and modification times.
 */
namespace Dallanix.Data.Models
{
    using System;

    public class CompanyMigrations
    {
        public long Id { get; set; }
        public long CompanyId { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        public Int32 MigrationTypes { get; set; }
        public QueueStatus Status { get; set; }
        public long UserId { get; set; }
        public string Note { get; set; }
        public bool IsDelete { get; set; }
    }
}
