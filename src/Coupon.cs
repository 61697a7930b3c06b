/*
 * Entity Framework row for a discount coupon code, optionally tied to one package.
 */
namespace Dallanix.Data
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public class Coupon
    {
        /// <summary>
        /// A new coupon starts inactive until IsActive is set to true.
        /// </summary>
        public Coupon()
        {
            IsActive = false;
        }

        [Key]
        [Column(Order = 0)]
        public int Id { get; set; }
        /// <summary>
        /// Saving a coupon with a null or empty Code fails validation.
        /// </summary>
        [Required]
        public string Code { get; set; }
        public string Remarks { get; set; }
        public int Discount { get; set; }
        public DateTime ExpiryDate { get; set; }
        public int? PackageId { get; set; }
        public bool IsActive { get; set; }
        public CouponType Type { get; set; }
    }
}
