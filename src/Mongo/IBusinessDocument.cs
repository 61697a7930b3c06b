/*
 * Mongo document contract that also requires a settable list of product items.
 */
using Dallanix.Data.Interfaces.MongoDocument;
using Dallanix.Data.Models.Mongo;
using System.Collections.Generic;

namespace Dallanix.Data.Mongo
{
    public  interface IBusinessDocument : IMongoDocument, ISimpleMongoDocument {
        List<ProductItem> ProductItems { get; set; }
    }
}
