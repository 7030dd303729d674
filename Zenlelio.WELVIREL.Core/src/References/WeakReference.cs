#region using

using System.Diagnostics;

#endregion using

namespace Zenlelio.WELVIREL.References
{
	/// <summary>
	/// Weak Reference
	/// </summary>
	/// <typeparam name="T">Type of the Managed Reference</typeparam>
	[DebuggerDisplay("Weak Reference (UseCount = {UseCount}, Value = {Value})")]
	public sealed class WeakReference<T> : Reference<T>
		where T : System.IDisposable
	{
		#region Constructors

		/// <summary>
		/// Instantiate
		/// </summary>
		public WeakReference(Reference<T> reference) : base(reference, false)
		{
		}

		#endregion Constructors

		#region Operators

		/// <summary>
		/// Converts an instance of WeakReference to a SharedReference
		/// </summary>
		/// <param name="reference">Instance</param>
		/// <returns>SharedReference</returns>
		public static implicit operator SharedReference<T>(WeakReference<T> reference)
		{
			return new SharedReference<T>(reference);
		}

		#endregion Operators
	}
}
