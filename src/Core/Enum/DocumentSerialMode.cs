namespace Core.Enum
{
    /// <summary>
    /// How a document serial is chosen: Auto proposes the next running number (and, before the
    /// running-number settings are initiated, may move the document date to the starting month);
    /// Manual is a serial the user gives.
    /// </summary>
    public enum DocumentSerialMode
    {
        Auto,
        Manual
    }
}
