namespace Core.Interface
{
    /// <summary>
    /// Category of a system error.
    /// </summary>
    public enum LogType
    {
        DatabaseError,
        MongoError
    }
}
