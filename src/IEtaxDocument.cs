using Dallanix.Data.Mongo;
using MongoDB.Bson;

namespace Dallanix.Data
{
    /// <summary>
    /// Interface contract of a Database Entity for any document implementation on Next Gen base system.
    /// </summary>
    public interface IEtaxDocument : IDocument
    {
        /// <summary>
        /// Send flag plus detailed status; the status carries more than the bool can.
        /// </summary>
        bool IsETaxEmailSent { get; set; }

        ETaxEmailStatus ETaxEmailStatus { get; set; }
    }
}
