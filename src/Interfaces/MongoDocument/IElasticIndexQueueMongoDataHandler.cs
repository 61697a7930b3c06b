/*
 * Looks up a company's ElasticsearchIndexStatus by company id and creates new ones.
 */
using Dallanix.Data.Models.Mongo;

namespace Dallanix.Data.Interfaces.MongoDocument
{
    public interface IElasticIndexQueueMongoDataHandler
    {
        ElasticsearchIndexStatus FindByCompanyId(long companyId);

        void Create(ElasticsearchIndexStatus _item);
    }
}
