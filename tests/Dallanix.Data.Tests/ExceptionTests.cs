/*
 * Checks that SimpleMongoHandler turns Mongo write failures into FlowDataException. A second
 * insert of the same document must fail with the create/update code, a message carrying that
 * code's name and the driver's exception as inner. Replacing an id that was never stored must
 * throw as well.
 */
using System;
using Core.Interface;
using Dallanix.Data.Exceptions;
using Dallanix.Data.Extensions;
using Dallanix.Data.Handlers.Mongo;
using MongoDB.Bson;
using MongoDB.Driver;
using Xunit;

namespace Dallanix.Data.Tests
{
    public class ExceptionTests
    {
        [Fact]
        public void MongoHandlerWrapsFailuresWithCodeMessageAndInner()
        {
            var handler = new SimpleMongoHandler<Province, MongoDBContext>(TestServices.NewMongo(), "Province");
            var province = new Province { Id = ObjectId.GenerateNewId(), ProvinceName = "Bangkok" };
            handler.SaveDocument(province);

            // The document carries the same Id as the one just stored, so this insert clashes on
            // _id.
            var duplicate = Assert.Throws<FlowDataException>(() => handler.SaveDocument(province));
            Assert.Equal((int)DataExceptionCode.CreateUpdateError, duplicate.Code);
            Assert.StartsWith("CreateUpdateError: Insert into Mongo Failed with error : ", duplicate.Message);
            Assert.IsAssignableFrom<MongoException>(duplicate.InnerException);
            Assert.Throws<FlowDataException>(() => handler.ReplaceDocument(ObjectId.GenerateNewId(), province));
        }
    }
}
