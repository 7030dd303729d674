namespace Zenlelio.WELVIREL
{
    /// <summary>
    /// Marks the traits handed to an execution, such as <see cref="Threading.ExecutionTraits"/>.
    /// </summary>
    public interface IExecutionTraits
    {
    }
}
