/*
 * Carries the raw 16-character text a DateTimeEdit passes on ScanCompleted.
 */
using System;

namespace TalviTia.GripsNow.UserInterface
{
    public class ReceiptScanEventArgs : EventArgs
    {
        public string ScanData { get; set; }
    }
}
