/*
 * Wraps one document in two forms: an IDocument and its IMongoDocument counterpart. Each form can
 * be read untyped or as the generic T and JsonType. The typed properties read and write the
 * untyped ones' storage, so setting either one updates both views.
 */
using Dallanix.Data.Interfaces;
using Dallanix.Data.Mongo;
using MongoDB.Bson;

namespace Dallanix.Data.Models.DocumentModels
{
    public class DocumentModel<T, JsonType> : IDocumentModel, IDocumentModel<T, JsonType>
        where T : IDocument
        where JsonType : IMongoDocument
    {

        public T Current
        {
            // The cast runs on every read, so a stored Document that is not a T throws here rather
            // than when it is set.
            get { return (T)Document; }
            set { Document = value; }
        }

        public JsonType CurrentJson
        {
            get { return (JsonType)JsonDocument; }
            set { JsonDocument = value; }
        }

        public IDocument Document
        {
            get;
            set;
        }

        public IMongoDocument JsonDocument
        {
            get;
            set;
        }

        /// <summary>
        /// A new Options asks for copies, but both the copy count and the original count stay at
        /// zero until they are set.
        /// </summary>
        public class Options
        {
            public Options()
            {
                DoCopies = true;
            }

            public bool DoCopies { get; set; }
            public int NumberOfCopies { get; set; }
            public int NumberOfOriginals { get; set; }
        }
    }
}
