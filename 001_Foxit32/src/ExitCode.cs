/*
 * Exit codes: zero for success, each failure stage a distinct negative.
 */
namespace Foxit32
{
    public enum ExitCode
    {
        Ok = 0,
        InitializationFailed = -1,
        CannotOpenPdf = -2,
        PrintingFailed = -3,
        CannotClosePdf = -4,
        FileNameEmpty = -5,
        FileNotFound = -6
    }
}
