/*
 * Holds a package's settings as plain properties: user limit, price, day count, feature and trial
 * flags, module list, and a base quantity with period type plus an optional extra quantity and
 * period. No mapping attributes are declared and the constructor sets nothing, so Modules stays
 * null until assigned.
 */
using System.Collections.Generic;

namespace Dallanix.Data
{
    public class PackageConfiguration
    {
        public PackageConfiguration() { }

        public int Id { get; set; }
        public string Name { get; set; }
        public int MaxUsers { get; set; }
        public float Price { get; set; }
        public int Days { get; set; }
        public bool IsPremiumPackage { get; set; }
        public bool IsFreeTrialExpired { get; set; }
        public int FreeTrialRemainingDays { get; set; }
        public List<DallaNixModules> Modules { get; set; }
        public bool IsAllowPremiumFeature { get; set; }
        public bool IsAllowAdvancePremiumFeature { get; set; }
        public PackageStatus PackageStatus { get; set; }
        public bool IsPackagePromotion { get; set; }

        public int Quantity { get; set; }

        public PeriodType PeriodType { get; set; }

        /// <summary>
        /// Null ExtraQuantity and ExtraPeriodType mean no extra period is set.
        /// </summary>
        public int? ExtraQuantity { get; set; }

        public PeriodType? ExtraPeriodType { get; set; }
    }

}
