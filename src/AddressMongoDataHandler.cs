/*
 * Reads province, amphur and district records from MongoDB through an injected context. Each
 * method either loads one whole collection or returns the children of a single parent found by its
 * code. Collections are opened by the name of a MongoDBCollection member. A code lookup takes two
 * queries: it finds the parent by code, then finds the children by that parent's id, sorted by
 * name.
 */
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Interface;
using Dallanix.Data.Interfaces;
using MongoDB.Bson;
using Amphur = Dallanix.Data.Amphur;

namespace Dallanix.Data
{
    public class AddressMongoDataHandler : IAddressMongoHandler
    {
        /// <summary>
        /// Set once by the constructor. Dispose disposes this context, so any other holder of the
        /// same context must not use it after this handler is disposed.
        /// </summary>
        private IMongoDBContext _context;
        public void Dispose()
        {
            _context.Dispose();
        }
        public AddressMongoDataHandler(IMongoDBContext db)
        {
            _context = db;
        }

        public IMongoDBContext Context()
        {
            return _context;
        }

        public List<Province> FindProvince()
        {
            // The collection name is the enum member's name as text, so MongoDBCollection.Province
            // opens the "Province" collection.
            var collection = _context.Database.GetCollection<Province>(MongoDBCollection.Province.ToString());
            var builder = Builders<Province>.Filter;
            // The empty filter matches every document, so the whole collection is loaded into
            // memory with no sort order.
            var filter = builder.Empty;
            return collection.Find(filter).ToList();
        }
        public List<Amphur> FindAmphur()
        {
            var collection = _context.Database.GetCollection<Amphur>(MongoDBCollection.Amphur.ToString());
            var builder = Builders<Amphur>.Filter;
            var filter = builder.Empty;
            return collection.Find(filter).ToList();
        }
        public List<District> FindDistrict()
        {
            var collection = _context.Database.GetCollection<District>(MongoDBCollection.District.ToString());
            var builder = Builders<District>.Filter;
            var filter = builder.Empty;
            return collection.Find(filter).ToList();
        }
        public List<Amphur> FindAmphurByProvinceCode(long provinceCode)
        {
            var collectionProvince = _context.Database.GetCollection<Province>(MongoDBCollection.Province.ToString());
            var builderProvince = Builders<Province>.Filter;
            var filterProvince = builderProvince.Eq(p => p.ProvinceCode, provinceCode);
            // Only the first province with this code is used; an unknown code gives no amphurs.
            var resultProvince = collectionProvince.Find(filterProvince).FirstOrDefault();
            if (resultProvince == null) return new List<Amphur>();

            var collection = _context.Database.GetCollection<Amphur>(MongoDBCollection.Amphur.ToString());
            var builder = Builders<Amphur>.Filter;
            // Amphurs are linked to their province by ProvinceId; the province code is used only
            // to find the parent.
            var filter = builder.Eq(a => a.ProvinceId, resultProvince.ProvinceId);
            // Sorting by AmphurName happens in the query, before the results are turned into a
            // list.
            return collection.Find(filter).SortBy(a => a.AmphurName).ToList();
        }
        public List<District> FindDistrictByAmphurCode(long amphurCode)
        {
            var collectionAmphur = _context.Database.GetCollection<Amphur>(MongoDBCollection.Amphur.ToString());
            var builderAmphur = Builders<Amphur>.Filter;
            var filterAmphur = builderAmphur.Eq(a => a.AmphurCode, amphurCode);
            // Only the first amphur with this code is used; an unknown code gives no districts.
            var resultAmphur = collectionAmphur.Find(filterAmphur).FirstOrDefault();
            if (resultAmphur == null) return new List<District>();

            var collection = _context.Database.GetCollection<District>(MongoDBCollection.District.ToString());
            var builder = Builders<District>.Filter;
            // This repeats the two-step lookup used for amphurs: districts are matched on the
            // found amphur's AmphurId and ordered by DistrictName.
            var filter = builder.Eq(d => d.AmphurId, resultAmphur.AmphurId);
            return collection.Find(filter).SortBy(d => d.DistrictName).ToList();
        }
    }
}
