using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	/// <summary>
	/// An exception carrying a predefined DME server error code, a location and a caption.
	/// </summary>
	public class ServerErrorException : JobErrorException
	{
		/// <summary>
		/// Constructor with a predefined DME server error code, a message and a caption for user interface.
		/// </summary>
		/// <param name="dmeServerError">Dme server error</param>
		/// <param name="message">message string</param>
		/// <param name="caption">caption string</param>
		/// <param name="location">the exception location</param>
		/// <param name="inner">the inner exception</param>
		public ServerErrorException( Guid location,
									  PredefinedError dmeServerError,
									  string message,
									  string caption,
									  Exception inner )
			: base( dmeServerError, ContextIdentifierFromGuid( location ), message, inner )
		{
			this.caption = caption;
			this.location = location;
		}
		
		/// <summary>
		/// Constructor with a predefined DME server error code, a message and a caption for user interface.
		/// </summary>
		/// <param name="dmeServerError">Dme server error</param>
		/// <param name="message">message string</param>
		/// <param name="caption">caption string</param>
		/// <param name="location">the exception location</param>
		public ServerErrorException( Guid location,
									  PredefinedError dmeServerError,
									  string message,
									  string caption )
			:this( location, dmeServerError, message, caption, null )
		{}
		
		/// <summary>
		/// The exception location
		/// </summary>
		public Guid Location
		{
			get
			{
				return this.location;
			}
		}
		
		/// <summary>
		/// The caption string
		/// </summary>
		public string Caption
		{
			get
			{
				return this.caption;
			}
		}
		
		/// <summary>
		/// Converts the guid to a context identifier string
		/// </summary>
		/// <param name="guid">the guid to convert</param>
		/// <returns>the context identifier as string</returns>
		static public string ContextIdentifierFromGuid( Guid guid )
		{
			return "Location: " + guid.ToString();
		}

		Guid	location;
		string	caption;
	}
}
