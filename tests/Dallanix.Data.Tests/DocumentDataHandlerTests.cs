using System;
using System.Linq;
using Dallanix.Data;
using Xunit;

namespace Dallanix.Data.Tests
{
    /// <summary>Rows the list tests stand on: a company with its preferences, one user and one contact.</summary>
    internal static class ListSeed
    {
        public static Company Company(InvoicingEntities db)
        {
            var company = db.Company.Add(new Company { NameLocal = "Seed Co", CreatedOn = DateTime.Now });
            db.CompanyPreferences.Add(new CompanyPreferences { Company = company });
            db.User.Add(new User { Email = "u@example.com" });
            db.Contact.Add(new Contact { NameLocal = "Acme", CreatedOn = DateTime.Now, ModifiedOn = DateTime.Now });
            db.SaveChanges();
            return company;
        }

        public static Invoice Invoice(long id, Company company, DateTime publishedOn, DateTime? dueDate = null, DateTime? datePayment = null)
        {
            return new Invoice
            {
                Id = id, CompanyId = company.Id, ContactId = 1, CreatedBy = 1, DocumentId = "IV" + id, DocumentSerial = "IV" + id,
                PublishedOn = publishedOn, DocumentDate = publishedOn, CreatedOn = publishedOn, ModifiedOn = publishedOn, DueDate = dueDate, DatePayment = datePayment,
            };
        }
    }

    public class DocumentDataHandlerTests
    {
    }
}
