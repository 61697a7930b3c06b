using System;

namespace Dallanix.Data.Models.Mongo
{
    /// <summary>
    /// Odd step values leave room between states; 0 means no indexing is needed.
    /// </summary>
    public enum IndexStatus
    {
        OutOfStatus = 0, //No Need to Index
        Pending = 1,
        Progress = 3,
        Success = 5,
        Error = 7,
        Reindexing = 9 //New Mapping Indexing
    }
}
