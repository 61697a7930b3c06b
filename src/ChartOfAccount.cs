/*
 * Maps one chart-of-accounts entry to the table gl.ChartOfAccount. A unique composite index spans
 * CompanyId, Code and IsDelete, and ParentId plus the Left/Right columns place the entry in a
 * tree. Value and the related payment-channel objects are NotMapped, so they are carried in memory
 * but not persisted through this mapping.
 */
using Dallanix.Data.Models;
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    [Table("ChartOfAccount", Schema = "gl")]
    public class ChartOfAccount
    {
        [Key]
        public long Id { get; set; }        

		/// <summary>
		/// CompanyId, Code and IsDelete are the index's first, second and third columns, and
		/// uniqueness covers all three: in one company a code may exist once with IsDelete false
		/// and once with IsDelete true, but a second row with IsDelete false is rejected.
		/// </summary>
		[Index("IX_Unique_Code_Company", 1, IsUnique = true)]
		public long CompanyId { get; set; }

		[Index("IX_Unique_Code_Company", 2, IsUnique = true)]
		[StringLength(50)]
		public string Code { get; set; }
		public string NameLocal { get; set; }
		public string NameForeign { get; set; }
		public string DescriptionLocal { get; set; }
		public string DescriptionForeign { get; set; }
		public ChartOfAccountCategory Category { get; set; }		
		/// <summary>
		/// A nullable ParentId lets an entry sit at the top level with no parent.
		/// </summary>
		public long? ParentId { get; set; }
		public bool IsFolder { get; set; }
		public bool IsBank { get; set; }
        public bool IsReceivable { get; set; }

		[DefaultValue(false)]
		[Index("IX_Unique_Code_Company", 3, IsUnique = true)]
		public bool IsDelete { get; set; }

		[DefaultValue(false)]
		public bool IsLock { get; set; }

		[Required]
		[DefaultValue("CURRENT_TIMESTAMP")]
		public DateTime Createdon { get; set; }

		[Required]
		[DefaultValue("CURRENT_TIMESTAMP")]
		public DateTime Modifiedon { get; set; }
		public long Modifiedby { get; set; }

		[NotMapped]
		public decimal Value { get; set; }

		/// <summary>
		/// This property only for nested set model update
		/// Do not add [required] attibute because dbcontext always validation null ref right and left
		/// These column define [sql_variant] data type and cause dbcontext validation error
		/// </summary>
		public int Left { get; set; }
        /// <summary>
        /// In a nested set, a node's descendants are exactly those whose Left lies between this
        /// node's Left and Right, so both values must be updated together when the tree changes.
        /// </summary>
        public int Right { get; set; }
        [NotMapped]
        public virtual BankAccount BankAccount { get; set; }

		public bool IsDefault { get; set; }

		[NotMapped]
		[BsonIgnore]
		public virtual PettyCash PettyCash { get; set; }
		[NotMapped]
		[BsonIgnore]
		public virtual Cheque Cheque { get; set; }
		[NotMapped]
		[BsonIgnore]
		public virtual CreditCard CreditCard { get; set; }
		[NotMapped]
		[BsonIgnore]
		public virtual OtherChannels OtherChannels { get; set; }

		[ForeignKey("ChartOfAccountId")]
		public virtual SystemChartOfAccount SystemChartOfAccount { get; set; }
	}
}
