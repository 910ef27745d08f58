using System;

namespace TalviTia.GripsNow.UserInterface
{
	public class DocumentIdException : Exception
	{
		private object _sender;
		private string _message = string.Empty;
		private string _errortype = string.Empty;

		public DocumentIdException()
		{
		}
		
		/// <summary>
		/// errortype is only stored; nothing shown reads it back.
		/// </summary>
		public DocumentIdException(string msg, string errortype) : base(msg)
		{
			this._message = msg;
			this._errortype = errortype;
		}

		public DocumentIdException( object sender, string msg ) : base(msg)
		{
			this.Sender = sender;
			this._message = msg;
		}

		/// <summary>
		/// Declared without override (it hides Exception.Message). Both message constructors pass the
		/// same text to the base, so an Exception reference shows it too.
		/// </summary>
		public string Message
		{
			get { return _message; }
			set { _message = value; }
		}

		public object Sender
		{
			get { return _sender; }
			set { _sender = value; }
		}
	}
}
