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

            var duplicate = Assert.Throws<FlowDataException>(() => handler.SaveDocument(province));
            Assert.Equal((int)DataExceptionCode.CreateUpdateError, duplicate.Code);
            Assert.StartsWith("CreateUpdateError: Insert into Mongo Failed with error : ", duplicate.Message);
            Assert.IsAssignableFrom<MongoException>(duplicate.InnerException);

            // A replace that matches nothing is raised inside the try and wrapped once more.
            var missing = Assert.Throws<FlowDataException>(() => handler.ReplaceDocument(ObjectId.GenerateNewId(), province));
            Assert.Equal("CreateUpdateError: ReplaceMongo Failed with error:CreateUpdateError: Replace Mongo Failed with error", missing.Message);
            Assert.Equal((int)DataExceptionCode.CreateUpdateError, Assert.IsType<FlowDataException>(missing.InnerException).Code);
        }

        [Fact]
        public void ExceptionKindsCarryTheirCodeAndItsName()
        {
            var misuse = Assert.Throws<FlowDataException>(() => DocumentTypes.BillingNotePartial.GetDocumentEntityType());
            Assert.Equal(((int)DataExceptionCode.MisUsageOfData, "MisUsageOfData: No Type to return for documenttype BillingNotePartial"), (misuse.Code, misuse.Message));

            var tag = Assert.Throws<FlowDataException>(() => ("#" + new string('a', 256)).GetHashTags());
            Assert.Equal((0, "A hash tag cannot be longer than 255 characters"), (tag.Code, tag.Message));

            // Each bank code names itself, also the two that once shared 5004.
            Assert.StartsWith("TodayActivityUpdateFailure: Today's", new FlowDataException(BankExceptionCode.TodayActivityUpdateFailure).Message);
            var notLoggedIn = new FlowDataException(BankExceptionCode.NotLoggedIn);
            Assert.Equal(((int)BankExceptionCode.NotLoggedIn, "NotLoggedIn: " + Resources.LblError.ResourceManager.GetString("NotLoggedIn")), (notLoggedIn.Code, notLoggedIn.Message));
            Assert.EndsWith("\nACC-1", new FlowDataException(BankExceptionCode.AccountAlreadyExists, "ACC-1").Message);

            var stock = new FlowInventoryException(InventoryExceptionCode.StockNotEnough, "P1");
            Assert.Equal((InventoryExceptionCode.StockNotEnough, "StockNotEnough: P1"), (stock.Code, stock.Message));
            var permission = new FlowPermissionException(PermissionExceptionCode.ToDelete);
            Assert.Equal(PermissionExceptionCode.ToDelete, permission.Code);
            Assert.StartsWith("ToDelete: ", permission.Message);
            var advance = new FlowDataException(MessageTypes.Error, InventoryExceptionCode.StockNotEnough, "low");
            Assert.Equal((4005, MessageTypes.Error, "low"), (advance.Code, advance.Type, advance.Message));
        }
    }
}
