/*
 * Defines small models used alongside the Mongo documents: a sort option, a deposit entry, a
 * free-text expense line, and an informal document. The informal document holds expense lines,
 * totals, VAT and withholding settings, and print header details. ExpenseItem.SaveUpdateItems
 * filters expense lines. InformalDocument.GetUpdateModel loads a stored document and prepares it
 * to be saved as a new version that points back to the one it came from.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;
using LinqKit;
using System.Linq.Expressions;
using Dallanix.Data.Mongo;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using Dallanix.Data.Interfaces.Document;

namespace Dallanix.Data.Models.Mongo
{
    public class SortBookOfAccount
    {
        public string Name { get; set; }
        public int SortDirection { get; set; }
    }

    public class DepositItem
    {
        public decimal Value { get; set; }
        public DateTime Date { get; set; }
        public PaymentMethod PaymentMethod { get; set; }
        public string Description { get; set; }
    }


    public class ExpenseItem
    {

        [BsonDefaultValue(null)]
        public Nullable<Int64> Id { get; set; }


        [BsonDefaultValue("")]
        public string Description { get; set; }


        /// <summary>
        /// Price and quantity are strings, read and written through CustomStringBsonSerializer
        /// rather than the default string serializer.
        /// </summary>
        [BsonSerializer(typeof(Dallanix.Data.Serializers.CustomStringBsonSerializer))]
        public string PricePerUnit { get; set; }

        [BsonSerializer(typeof(Dallanix.Data.Serializers.CustomStringBsonSerializer))]
        public string Quantity { get; set; }


        public static List<ExpenseItem> SaveUpdateItems(List<ExpenseItem> _items, InvoicingEntities _context, Company _currentCompany)
        {
            Company myContextCompany = _context.Company.Where(cmp => cmp.Id == _currentCompany.Id).FirstOrDefault();

            _items.ForEach(exp =>
            {
            });

            // Keeps only lines with a non-empty Description, in their original order; a line with
            // a price and quantity but no description is dropped.
            return _items.Where(eitem => eitem.Description != string.Empty && eitem.Description != null).ToList();

        }
    }


    public class InformalDocument
    {
        [MongoDB.Bson.Serialization.Attributes.BsonId]
        public ObjectId Id { get; set; }

        /// <summary>
        /// Holds the Id of the stored document this one was copied from; GetUpdateModel sets it.
        /// </summary>
        public string LastVersionId { get; set; }

        public string DocumentSerial { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }

        [DataType(System.ComponentModel.DataAnnotations.DataType.Date)]
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}", ApplyFormatInEditMode = true)]
        public DateTime PublishedOn { get; set; }
        public string Branch { get; set; }

        public List<ExpenseItem> Items { get; set; }

        public decimal Discount { get; set; }

        public decimal Total { get; set; }

        public string Remarks { get; set; }


        public int VATRate { get; set; }
        /// <summary>
        /// Documents without this element read as VAT-applicable; IsWithholding below defaults to
        /// false in the same way.
        /// </summary>
        [BsonDefaultValue(true)]
        public bool IsVat { get; set; }

        [BsonDefaultValue(false)]
        public bool IsWithholding { get; set; }

        public float WithHeld { get; set; }



        public string TotalInText { get; set; }

        public string Reference { get; set; }


        /// <summary>
        /// To populate prints header
        /// </summary>
        public string CompanyName { get; set; }
        public string CompanyAddress { get; set; }
        public string CompanyAddressLine2 { get; set; }
        public string CompanyAddressLine3 { get; set; }

        public string VendorName { get; set; }
        public string Phone { get; set; }
        public string CompanyTaxId { get; set; }


        public static InformalDocument GetUpdateModel(string _lastVersionId, Data.Handlers.InvoiceMongoDataHandler _context)
        {
            // _lastVersionId must be a 24-character hexadecimal ObjectId string, or the ObjectId
            // constructor throws.
            var returnModel = _context.FindInformalDocument(new ObjectId(_lastVersionId));

            returnModel.LastVersionId = _lastVersionId;
            // Id is overwritten with new ObjectId(), so the returned model no longer carries the
            // loaded document's key; that key survives only as LastVersionId.
            returnModel.Id = new ObjectId();

            return returnModel;
        }
    }

}
