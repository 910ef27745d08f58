using System;

namespace CyroNia.common.cardReader
{
	/// <summary>
	/// Card reader contract: open, close, report versions, and raise CardReaderEventArgs events.
	/// </summary>
	public interface ICardReader : IDisposable
	{
		// Operations
		void Open();

		void Close();
		
		String GetSoftwareVersion();
		
		String GetHardwareVersion();

		event EventHandler<CardReaderEventArgs> EventHandler;
	}
}
