namespace Zenlelio.WELVIREL
{
	/// <summary>
	/// Interface of a resource locator
	/// </summary>
    public interface IResourceLocator
    {
        /// <summary>
        /// Gets the specified string from table
        /// </summary>
        /// <param name="name">Name of string to get</param>
        /// <returns></returns>
        string GetString(string name);
    }
}
