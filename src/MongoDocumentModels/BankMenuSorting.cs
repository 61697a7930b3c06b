/*
 * Holds an id with its grouping and order, matching those same-named properties on BankMenuItem.
 */
using Dallanix.Data.Models;
using MongoDB.Bson;

namespace Dallanix.Data.MongoDocumentModels
{
    public class BankMenuSorting
    {
        public long Id { get; set; }

        public BankMenuGrouping BankMenuGrouping { get; set; }
        public int Order { get; set; }
    }
}
