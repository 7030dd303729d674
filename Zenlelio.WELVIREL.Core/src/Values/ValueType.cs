namespace Zenlelio.WELVIREL.Values
{
    /// <summary>
    /// The kinds of <see cref="Value"/>.
    /// </summary>
    public enum ValueType
    {
        String,
        Integer,
        Double,
        DateTime,
        TimeSpan
    }
}
