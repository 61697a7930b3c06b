/*
 * Defines the MongoDB document shapes for imported bank statements. The statement header holds
 * company, bank, account, date range, status flags and file name, and the transactions come from
 * the statement file. MongoBankStatement carries its transactions as an embedded list.
 * MongoBankStatementSingleTransaction shares the same header but holds one transaction under the
 * same property name. MongoStatementTransaction exposes key, name, ordering and JSON views through
 * its IMatchPair members, and the list extension projects transactions into plain objects for JSON
 * output. The equality comparer treats two transactions as the same when their calendar day, time,
 * amount, type and mnemonic code agree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using Dallanix.Data;
using LinqKit;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using Dallanix.Data.Mongo;
using Newtonsoft.Json;
using Core.HtmHelpers;

namespace Dallanix.Data.Models.Mongo
{
    /// <summary>
    /// First two main models which represents single imported statements
    /// </summary>
    /// <remarks>
    /// NOTICE: Keep these classes unchanged unless it breaks the matching api. Always make derived classes.
    /// </remarks>
    public class MongoBankStatement : BaseMongoBankStatement
    {

        public MongoBankStatement() : base()
        {
            // Starts with an empty list, so transactions can be added to a newly built statement
            // without a null check.
            Transactions = new List<MongoStatementTransaction>();
        }

        public List<MongoStatementTransaction> Transactions { get; set; }

    }



    /// <summary>
    /// Gets every header field from the base class, but Transactions here is a single transaction
    /// rather than a list, under the same property name as in MongoBankStatement.
    /// </summary>
    public class MongoBankStatementSingleTransaction : BaseMongoBankStatement
    {
        public MongoBankStatementSingleTransaction() : base() {
            
        }
        public MongoStatementTransaction Transactions { get; set; }

     
    }

    /// <summary>
    /// Header fields common to both statement shapes; BsonId makes Id the document key (_id).
    /// </summary>
    public class BaseMongoBankStatement
    {
        public BaseMongoBankStatement()
        {
        }

        [BsonId, JsonConverter(typeof(ObjectIdConverter))]
        public ObjectId Id { get; set; }

        public long CompanyId { get; set; }

        /// <summary>
        /// Presist to avoid collision on for looping records.
        /// </summary>
        public long BankId { get; set; }

        /// <summary>
        /// Probably avoilable but not important
        /// </summary>
        public string AccountNumber { get; set; }


        public DateTime CreatedOn { get; set; }

        /// <summary>
        /// Defintely avoilable but not important
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Avoilable but not important
        /// </summary>
        public DateTime EndDate { get; set; }

        public int TotalRecords { get; set; }

        public bool IsDelete { get; set; }

        public bool Reconciled { get; set; }

        public bool Live { get; set; }

        public string FileName { get; set; }
        
    }



    #region "Code for Equality Comparer which is left-over. can be use to comapre and remove duplicate"

    /// <summary>
    /// Can be passed to LINQ Distinct or GroupBy, or to a HashSet, to collapse transactions that
    /// Equals considers the same.
    /// </summary>
    public class MongoStatementTransactionEqualityComparer : IEqualityComparer<MongoStatementTransaction>
    {

        /// <summary>
        /// Compares Date only down to the day, ignoring its time of day, and uses Time for the time
        /// instead; description, Id and balance play no part. Both arguments are dereferenced, so
        /// neither may be null. Example: two rows on the same day at 09:15 with equal amount, type
        /// and mnemonic code are equal even if their descriptions differ.
        /// </summary>
        public bool Equals(MongoStatementTransaction x, MongoStatementTransaction y)
        {

            return x.Date.Day == y.Date.Day &&
                x.Date.Month == y.Date.Month &&
                x.Date.Year == y.Date.Year &&
                x.Time == y.Time &&
                x.Amount == y.Amount &&
                x.TransactionType == y.TransactionType &&
                x.MnemonicCode == y.MnemonicCode;
        }

        public int GetHashCode(MongoStatementTransaction obj)
        {
            // Hashes the day of Date, as Equals compares it; a null mnemonic code hashes as 0.
            return ((((((unchecked(17) * 23) + obj.Date.Date.GetHashCode()) * 23) + obj.Time.GetHashCode()) * 23 + obj.Amount.GetHashCode()) * 23 + obj.TransactionType.GetHashCode()) * 23 + (obj.MnemonicCode == null ? 0 : obj.MnemonicCode.GetHashCode());

        }
    }

    #endregion

    public class MongoStatementTransaction : IMatchPair
    {

        /// <summary>
        /// Returns an empty string for every transaction.
        /// </summary>
        public string Render() {
            return string.Empty;
        }

        #region "may not be used now but holds important update methods"
        public string GetNameValue()
        {
            return Description;
        }

        public string GetKeyValue()
        {
            // The ObjectId's string form, 24 hexadecimal characters, serves as the key.
            return Id.ToString();
        }

        /// <summary>
        /// Combines the day and the time-of-day fields into one DateTime for sorting: a Date at
        /// midnight plus a Time of 14:30 gives that day at 14:30. If Date already has a time part,
        /// Time is added on top of it.
        /// </summary>
        public object GetOrderByKeyValue()
        {
            return Date.Add(Time);
        }


        public object ToJSON() {

            // An anonymous object limited to these fields; the property names become the JSON
            // keys.
            return new
            {
                Date,
                Time,
                Description,
                BranchDescription,
                TransactionType,
                Amount,
                Id
            };
        }


        public string ToJSONString() {
            // Serializes only the projection from ToJSON, so Errors, Note, balances and the other
            // fields are left out.
            return Core.CustomJavaScriptSerializer.Serialize(ToJSON());
        }
        #endregion

        [BsonId, JsonConverter(typeof(ObjectIdConverter))]
        public ObjectId Id { get; set; }

        public DateTime Date { get; set; }
        
        public BankingTransactionType TransactionType { get; set; }

        public string Channel { get; set; }
        
        public string Description { get; set; }
        
        public decimal Amount { get; set; }
        
        public string ChequeNum { get; set; }
        
        public decimal EndingAccountBal { get; set; }
        
        public Currency Currency { get; set; }

        public string Note { get; set; }

        /// <summary>
        /// A stored transaction that lacks this element reads back as false.
        /// </summary>
        [BsonDefaultValue(false)]
        public bool Reconciled { get; set; }

        public StatementImportStatus ImportStatus { get; set; }
        
        
        /// <summary>
        /// Not initialized here, so it is null until a caller assigns a list.
        /// </summary>
        public List<StatementCSVError> Errors { get; set; }


        /// <summary>
        /// Fields that came with the statement Csv
        /// </summary>
        public string BranchId { get; set; }
        public string BranchDescription { get; set; }
        public string MnemonicCode { get; set; }
        public DateTime ValueDate { get; set; }
        /// <summary>
        /// Holds the time of day separately from Date; GetOrderByKeyValue and the equality comparer
        /// both rely on it.
        /// </summary>
        public TimeSpan Time { get; set; }
        public int AppId { get; set; }
        public string ShortDescription { get; set; }
        public string FromAccount { get; set; }
        public string TerminalId { get; set; }
        public string OriginCode { get; set; }
        
    }

    /// <summary>
    /// Pairs the CSV column that failed with the kind of error found in it.
    /// </summary>
    public class StatementCSVError
    {
        public StatementColumnCSVType Column { get; set; }
        public StatementColumnCSVErrorType ErrorCode { get; set; }
    }


    public static class ListMongoStatementTransactionExtensions
    {

        /// <summary>
        /// Exposed Json format simple transaction string Json
        /// </summary>
        /// <param name="transactions"></param>
        /// <returns></returns>
        public static List<Object> ToTokenInputJson(this IEnumerable<MongoStatementTransaction> transactions)
        {
            // Builds one anonymous object per transaction in input order, and empty input gives an
            // empty list. Both id, the ObjectId as a string, and Id, the ObjectId itself, are
            // emitted.
            var lst = new List<Object>();
            foreach (var trans in transactions)
            {
                lst.Add(new
                {
                    trans.ValueDate,
                    trans.Date,
                    trans.TransactionType,
                    trans.Channel,
                    trans.Description,
                    trans.Amount,
                    trans.FromAccount,
                    trans.Reconciled,
                    trans.MnemonicCode,
                    trans.Time,
                    trans.ShortDescription,
                    trans.BranchId,
                    trans.BranchDescription,
                    trans.AppId,
                    trans.ChequeNum,
                    trans.TerminalId,
                    trans.OriginCode,
                    trans.EndingAccountBal,
                    id = trans.Id.ToString(),
                    trans.Id,
                });
            }
            return lst;
        }
    }
}
