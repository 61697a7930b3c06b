namespace Core.Interface
{
    /// <summary>
    /// Severity of a system error.
    /// </summary>
    public enum ErrorLevel
    {
        Critical
    }
}
