/*
 * Tests the package list handler: GetList, lookups by id and by exact name, the free trial lookup,
 * the FindByName name mapping and the premium check. It runs them on a seeded database and on an
 * empty one, where the lookups throw Exception with fixed messages.
 */
using System;
using System.Linq;
using Dallanix.Data;
using Dallanix.Data.Handlers;
using Xunit;

namespace Dallanix.Data.Tests
{
    public class PackageListTests
    {
        [Fact]
        public void PackagesAreListedAndFoundByIdAndName()
        {
            using (var db = TestServices.NewDatabase())
            {
                // Six packages are seeded, and GetList is expected to return only Basic and
                // Premium Plus of them.
                foreach (var name in new[] { "FreeTrial", "Basic", "Premium Plus", "Early Birds", "AIS-DALLANIX_60B", "AIS-DALLANIX_75B" })
                    db.PackageList.Add(new PackageList { PackageName = name });
                db.SaveChanges();
            }

            // This handler is built without a context, yet it reads the rows written through the
            // database disposed above.
            using (var handler = new PackageListDataHandler())
            {
                Assert.Equal(new[] { "Basic", "Premium Plus" }, handler.GetList().Select(p => p.PackageName).OrderBy(n => n).ToArray());
                int basicId = handler.FindByPackageName("Basic").Id;
                Assert.Equal("Basic", handler.FindById(basicId).PackageName);
                // The name lookup is case-sensitive, so lowercase basic finds nothing.
                Assert.Null(handler.FindByPackageName("basic"));
                Assert.Equal("FreeTrial", handler.GetFreeTrialPackage().PackageName);
                // FindByName maps these input names onto the stored package names shown. It throws
                // ArgumentException for a name such as Basic that it does not map.
                Assert.Equal("AIS-DALLANIX_60B", handler.FindByName("AIS_Pack_60_60B").PackageName);
                Assert.Equal("AIS-DALLANIX_75B", handler.FindByName("AIS_70_75B").PackageName);
                Assert.Equal(new[] { "AIS-DALLANIX_60B", "AIS-DALLANIX_75B" }, handler.FindAisPackageList().Select(p => p.PackageName).OrderBy(n => n).ToArray());
                Assert.Throws<ArgumentException>(() => handler.FindByName("Basic"));
            }
        }

        [Fact]
        public void MissingPackagesThrowAndOnlyFreeAndEarlyBirdsAreNotPremium()
        {
            using (var handler = new PackageListDataHandler(TestServices.NewDatabase()))
            {
                Assert.Equal("FreeTrial does not exist package", Assert.Throws<Exception>(() => handler.GetFreeTrialPackage()).Message);
                Assert.Equal("AIS Package not found", Assert.Throws<Exception>(() => handler.FindAisPackageList()).Message);
                Assert.Empty(handler.GetList());
                // No packages are stored, so the premium check answers from the name alone. The
                // exact spellings Free Trial and Early Birds are not premium, while lowercase free
                // trial is.
                Assert.False(handler.IsPremiumPackage("Free Trial"));
                Assert.False(handler.IsPremiumPackage("Early Birds"));
                Assert.True(handler.IsPremiumPackage("Basic"));
                Assert.True(handler.IsPremiumPackage("free trial"));
            }
        }
    }
}
