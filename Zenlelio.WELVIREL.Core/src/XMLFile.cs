/*
 * Wraps a stream for XML-based subclasses, either borrowing a caller's stream or opening and
 * owning a file stream. The first Dispose call runs Close, and later calls do nothing; the
 * finalizer only marks the object disposed.
 */
namespace Zenlelio.WELVIREL
{
	using System;
	using System.IO;
	using System.Xml;

	public abstract class XMLFile : IDisposable
	{
		private bool _Disposed = false;

		protected Stream _Stream;

		/// <summary>
		/// True only when this class opened the stream itself, so Close never closes a caller's
		/// stream.
		/// </summary>
		protected bool _IsStreamOwner;

		protected XmlDocument _Document;

		protected XmlElement _Root;


		public XMLFile(Stream stream)
		{
			_Stream = stream;
			_IsStreamOwner = false;

		}

		public XMLFile(string fileName, FileMode fileMode, FileAccess fileAccess)
		{
			_Stream = new FileStream(fileName, fileMode, fileAccess);
			_IsStreamOwner = true;

		}


		~XMLFile()
		{
			Dispose(false);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!this._Disposed)
			{
				if (disposing)
				{

					this.Close();

				}

				this._Disposed = true;
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		public XmlElement RootNode
		{
			get
			{
				return _Root;
			}
		}


		public void Close()
		{
			try
			{
				if (_IsStreamOwner)
				{
					if (_Stream != null)
					{
						_Stream.Close();
					}
				}
			}
			finally
			{
				// These run even if closing throws, so no reference to the stream or the XML data
				// remains after Close.
				_Stream = null;
				_Root = null;
				_Document = null;

			}
		}



	}
}
