/*
 * Package tiers from FreeTrial to ProBusiness, numbered 0 to 3.
 */
namespace Dallanix.Data
{
    public enum PackageLevel
    {
        FreeTrial = 0,
        Standard = 1,
        Pro = 2,
        ProBusiness = 3
    }
}
