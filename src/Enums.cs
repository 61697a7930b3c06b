namespace Dallanix.Data
{
    public enum AISDateTimeFormat
    {
        YearMonthDay
    }
}
