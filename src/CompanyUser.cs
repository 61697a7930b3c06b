/*
 * Entity Framework row that links a user to a company under one package. It holds signup, payment,
 * coupon, role and lockout data for that membership, with navigations to the package, role,
 * coupon, company and user.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    public class CompanyUser
    {
        /// <summary>
        /// CompanyId, UserId and PackageId together form the primary key, so one user can have
        /// several rows in the same company, one per package.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        public virtual long CompanyId { get; set; }
        [Key]
        [Column(Order = 1)]
        public virtual long UserId { get; set; }

        [Key]
        [Column(Order = 2)]
        public int PackageId { get; set; }
        public virtual DateTime SignupDate { get; set; }
        public virtual bool IsActive { get; set; }
        public virtual CompanyUserStatus Status { get; set; }
        public virtual bool PaidStatus { get; set; }
        public virtual string TransactionId { get; set; }
        /// <summary>
        /// CouponId and RoleId are nullable, so the coupon and role links are optional and their
        /// navigations may be null.
        /// </summary>
        public virtual int? CouponId { get; set; }
        public virtual PackageStatus PackageStatus { get; set; }
        public virtual bool IsDefault { get; set; }
        public virtual long? RoleId { get; set; }
        public virtual bool LockoutEnabled { get; set; }
        public virtual string SecurityStamp { get; set; }
        public virtual DateTime? Createdon { get; set; }
        public virtual DateTime? Modifiedon { get; set; }
        public virtual long? Modifiedby { get; set; }
        public virtual bool IsMobileDefault { get; set; }
        public virtual bool IsOwner { get; set; }
        public virtual string AccountingFirmName { get; set; }
        public virtual string Permission { get; set; }
        public virtual Guid Guid { get; set; }
        public virtual int? OldDallaNixRoleId { get; set; }
        /// <summary>
        /// These navigations are virtual, so Entity Framework proxies can lazy-load them when they
        /// are first read.
        /// </summary>
        public virtual PackageList PackageList { get; set; }
        public virtual Role Role { get; set; }
        public virtual Coupon Coupon { get; set; }
        public virtual Company Company { get; set; }
        public virtual User User { get; set; }
    }
}
