/*
 * Seeds a fresh Mongo database with two provinces, three amphurs and three districts, then reads
 * them back through AddressMongoDataHandler. Province code 10 leads to ProvinceId 1, whose two
 * amphurs come back with their names in alphabetical order, not insertion order. Amphur code 1001
 * leads to AmphurId 5 and its two districts. Unknown codes give empty results.
 */
using System.Linq;
using Core.Interface;
using Xunit;

namespace Dallanix.Data.Tests
{
    public class AddressMongoTests
    {
        [Fact]
        public void ProvincesAmphursAndDistrictsByCode()
        {
            var data = TestServices.NewMongo().Database;
            data.GetCollection<Province>(MongoDBCollection.Province.ToString()).InsertMany(new[] {
                new Province { ProvinceId = 1, ProvinceCode = 10, ProvinceName = "Bangkok" },
                new Province { ProvinceId = 2, ProvinceCode = 50, ProvinceName = "Chiang Mai" } });
            data.GetCollection<Amphur>(MongoDBCollection.Amphur.ToString()).InsertMany(new[] {
                new Amphur { ProvinceId = 1, AmphurId = 5, AmphurCode = 1001, AmphurName = "Phra Nakhon" },
                new Amphur { ProvinceId = 1, AmphurId = 6, AmphurCode = 1002, AmphurName = "Dusit" },
                new Amphur { ProvinceId = 2, AmphurId = 7, AmphurCode = 5001, AmphurName = "Mueang" } });
            data.GetCollection<District>(MongoDBCollection.District.ToString()).InsertMany(new[] {
                new District { AmphurId = 5, DistrictCode = 100101, DistrictName = "Wang Burapha" },
                new District { AmphurId = 5, DistrictCode = 100102, DistrictName = "Bowon Niwet" },
                new District { AmphurId = 6, DistrictCode = 100201, DistrictName = "Dusit" } });

            // The handler gets a new context on the same database name, so it reads the documents
            // inserted above.
            var handler = new AddressMongoDataHandler(new MongoDBContext(TestServices.MongoUrl, data.DatabaseNamespace.DatabaseName));
            Assert.Equal(new[] { "Dusit", "Phra Nakhon" }, handler.FindAmphurByProvinceCode(10).Select(a => a.AmphurName));
            Assert.Equal(new[] { "Bowon Niwet", "Wang Burapha" }, handler.FindDistrictByAmphurCode(1001).Select(d => d.DistrictName));
            // The plain Find calls return everything inserted: 2 provinces, 3 amphurs and 3
            // districts.
            Assert.Equal((2, 3, 3), (handler.FindProvince().Count, handler.FindAmphur().Count, handler.FindDistrict().Count));
            Assert.Empty(handler.FindAmphurByProvinceCode(99));
            Assert.Empty(handler.FindDistrictByAmphurCode(9999));
        }
    }
}
