/*
 * P/Invoke declarations for desko_usb.dll: opening a read device with a status callback, closing
 * it, querying device info and fetching track text into caller-supplied buffers.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace CyroNia.common.cardReader
{
	internal class DeskoNativeMethods
	{
		private const String dllName = "desko_usb.dll";
		public const int DESCO_SUCCESS = 0;
		public const int DESCO_UNKNOWN = unchecked((int)0xE0000000);

		/// <summary>
		/// Cdecl matches how the native library invokes the callback; keep the delegate referenced
		/// while the device is open.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void CallBack(int nStatus, int nTracks);

		// Wrapper Methods
		[DllImport(dllName)]
		public static extern int openReadDevice(int type, CallBack callBack, IntPtr param);

		[DllImport(dllName)]
		public static extern int closeReadDevice();

		[DllImport(dllName)]
		public static extern int getInfoDevice(int type, ref int len, StringBuilder info);

		[DllImport(dllName)]
		public static extern int getTrackData(int nTrack, ref int len, [MarshalAs(UnmanagedType.LPStr)]StringBuilder info);
	}
}
