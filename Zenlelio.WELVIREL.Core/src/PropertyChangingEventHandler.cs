namespace Zenlelio.WELVIREL
{
	/// <summary>
	/// Represents a method that will handle the <code>PropertyChanging</code> event of a component.
	/// </summary>
	public delegate void PropertyChangingEventHandler(object sender, PropertyChangingEventArgs e);
}
