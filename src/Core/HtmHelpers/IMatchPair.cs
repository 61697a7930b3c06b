namespace Core.HtmHelpers
{
    /// <summary>
    /// One side of a bank-statement to document match, as shown and ordered in the UI.
    /// </summary>
    public interface IMatchPair
    {
        string Render();

        object GetOrderByKeyValue();

        string GetNameValue();

        string GetKeyValue();

        object ToJSON();

        string ToJSONString();
    }
}
