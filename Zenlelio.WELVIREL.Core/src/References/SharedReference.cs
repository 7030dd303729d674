#region using

using System;
using System.Diagnostics;

#endregion using

namespace Zenlelio.WELVIREL.References
{
	/// <summary>
	/// Shared Reference
	/// </summary>
	/// <typeparam name="T">Type of the Reference</typeparam>
	[DebuggerDisplay("Shared Reference (UseCount = {UseCount}, Value = {Value})")]
	public sealed class SharedReference<T> : Reference<T>, IDisposable
		where T : IDisposable
	{
		#region Static

		/// <summary>
		/// Empty
		/// </summary>
		public static readonly SharedReference<T> Empty = new SharedReference<T>();

		#endregion Static

		#region Constructors

		/// <summary>
		/// Instantiate
		/// </summary>
		public SharedReference()
		{
		}

		/// <summary>
		/// Instantiate
		/// </summary>
		/// <param name="value">Inner Value</param>
		public SharedReference(T value) : base(value)
		{
		}

		/// <summary>
		/// Instantiate
		/// </summary>
		/// <param name="reference">Reference to Shared</param>
		public SharedReference(Reference<T> reference) : base(reference, true)
		{	
		}

		#endregion Constructors

		#region Operators

		/// <summary>
		/// Converts an instance of SharedReference to a WeakReference
		/// </summary>
		/// <param name="reference">Instance</param>
		/// <returns>WeakReference</returns>
		public static implicit operator WeakReference<T>(SharedReference<T> reference)
		{
			return new WeakReference<T>(reference);
		}

		#endregion Operators

		#region IDisposable

		/// <summary>
		/// Decrements the Reference counter
		/// </summary>
		public void Dispose()
		{
			Decrement();
		}

		#endregion IDisposable
	}
}
