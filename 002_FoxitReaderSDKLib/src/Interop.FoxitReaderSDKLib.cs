/*
 * Declares managed bindings for a COM automation library: dispatch-only interfaces for search
 * results, outline entries and a printer, creatable classes behind the outline and printer, and
 * enums whose integer values cross the COM boundary. Every call on these interfaces is late-bound
 * through IDispatch using the member's DispId, so the DispId numbers, not member order, select
 * what the server runs. A caller can write new PDFPrinter() or new PDFOutline(), and the CoClass
 * attribute turns that into creation of PDFPrinterClass or PDFOutlineClass. Strings travel as
 * BSTRs, and the one object return travels as a VARIANT.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FoxitReaderSDKLib
{
    /// <summary>
    /// InterfaceType(2) is ComInterfaceType.InterfaceIsIDispatch and TypeLibType(4096) is
    /// TypeLibTypeFlags.FDispatchable, so each member is invoked through IDispatch by its DispId;
    /// no class in this namespace implements this interface.
    /// </summary>
    [ComImport]
    [TypeLibType(4096)]
    [Guid("0B5A2381-32B7-4EA7-8726-E6C5655E3605")]
    [InterfaceType(2)]
    public interface IFindResult
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        int GetFindPageNum();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFindFileName();
    }

    [ComImport]
    [TypeLibType(4096)]
    [Guid("12975445-3119-44F3-864E-DC7BBA78B6A0")]
    [InterfaceType(2)]
    public interface IPDFOutline
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        void NavigateOutline();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOutlineTitle();
        /// <summary>
        /// Unlike GetOutlineTitle, the result is marshaled as UnmanagedType.Struct, which for
        /// object means a VARIANT, so the caller gets whatever boxed type the server puts in it and
        /// must check that type before casting.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetOutLineTitle2();
    }

    [ComImport]
    [TypeLibType(4096)]
    [Guid("C109DE9B-C193-499B-A3EE-AB4A75D1C548")]
    [InterfaceType(2)]
    public interface IPDFPrinter
    {
        /// <summary>
        /// Each get or set of this dispatch property becomes a property get or put on the same
        /// DispId; setting it sends a BSTR, and reading it back builds a new managed string.
        /// </summary>
        [DispId(1)]
        string printerName { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] set; }
        [DispId(2)]
        int numOfCopies { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] set; }
        [DispId(3)]
        bool AutoCenter { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// DispIds jump from 3 to 14, but binding is by number, so these values must stay exactly
        /// as they are even though they are not contiguous.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(14)]
        void PrintWithDialog();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(15)]
        void PrintQuiet();
        [DispId(16)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SetPaperSize(int paperSize);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(17)]
        bool InputPrintInfo();
    }

    /// <summary>
    /// Shares the GUID of IPDFOutline and adds nothing; its CoClass attribute is what lets C#
    /// accept new PDFOutline(), which becomes a PDFOutlineClass instance typed as this interface.
    /// </summary>
    [ComImport]
    [Guid("12975445-3119-44F3-864E-DC7BBA78B6A0")]
    [CoClass(typeof(PDFOutlineClass))]
    public interface PDFOutline : IPDFOutline
    {
    }

    [ComImport]
    [Guid("C109DE9B-C193-499B-A3EE-AB4A75D1C548")]
    [CoClass(typeof(PDFPrinterClass))]
    public interface PDFPrinter : IPDFPrinter
    {
    }

    /// <summary>
    /// Members take the default values 0 and 1, and those integers are what crosses COM, so
    /// reordering or inserting members changes their meaning.
    /// </summary>
    [Guid("60DA8B9E-788C-44C7-A059-FD81D35C0E69")]
    public enum MarkState
    {
        MARKED,
        UNMARKED,
    }

    /// <summary>
    /// Numbered by order, so ABORT is 0, and an uninitialized MigrationState field reads as ABORT.
    /// </summary>
    [Guid("16931805-B4BC-4462-B8FF-205D9272CC12")]
    public enum MigrationState
    {
        ABORT,
        NOTCONFIRMED,
        CONFIRMED,
    }

    /// <summary>
    /// ComImport with a Guid makes this the class id the runtime activates through COM on
    /// construction; TypeLibType 2 is FCanCreate. The extern members have no managed body and are
    /// forwarded to the COM object by DispId.
    /// </summary>
    [ComImport]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("2339F56D-934D-46E7-8161-0D3FDE29C20B")]
	[TypeLibType((short) 2)]
	public class PDFOutlineClass : IPDFOutline, PDFOutline
	{
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
		public virtual extern void NavigateOutline();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
		[DispId(2)]
		public virtual extern string GetOutlineTitle();
		[DispId(3)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object GetOutLineTitle2();
	}
    /// <summary>
    /// Same pattern as PDFOutlineClass: constructing this class, directly or through new
    /// PDFPrinter(), creates the COM object for this GUID.
    /// </summary>
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("A1F6E16B-9F16-4A3A-B905-760625B51BD4")]
    [TypeLibType((short)2)]
    public class PDFPrinterClass : IPDFPrinter, PDFPrinter
    {
        [DispId(1)]
        public virtual extern string printerName { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] set; }
        [DispId(2)]
        public virtual extern int numOfCopies { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] set; }
        [DispId(3)]
        public virtual extern bool AutoCenter { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] set; }
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(14)]
        public virtual extern void PrintWithDialog();
        [DispId(15)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void PrintQuiet();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(16)]
        public virtual extern void SetPaperSize(int paperSize);
        [DispId(17)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool InputPrintInfo();
    }

    /// <summary>
    /// Values run from 0 for PRINT_RANGE_ALL to 3 for PRINT_RANGE_SELECTED, by declaration order.
    /// </summary>
    [Guid("F030C9E9-1E0B-48DE-B37E-E3BDFC4F2CDE")]
    public enum PrinterRangeMode
    {
        PRINT_RANGE_ALL,
        PRINT_RANGE_CURRENT_VIEW,
        PRINT_RANGE_CURRENT_PAGE,
        PRINT_RANGE_SELECTED,
    }

    /// <summary>
    /// Five members numbered 0 to 4 by order, so NONE is 4 rather than 0, and a default ReviewState
    /// reads as ACCEPTED.
    /// </summary>
    [Guid("A5CF15D6-8029-42E8-B092-465DD0DD857A")]
    public enum ReviewState
    {
        ACCEPTED,
        REJECTED,
        CANCELLD,
        COMPLETED,
        NONE,
    }
}
