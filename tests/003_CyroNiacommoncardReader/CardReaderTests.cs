/*
 * Drives DeskoCardReader from Open to Close and checks what its event reports. A card swipe is fed
 * through the spool directory named by the DESKO_USB_SPOOL environment variable. A spool that does
 * not exist has to make Open fail. Passport and magnetic-stripe parsing are also tested without a
 * reader, by building CardReaderEventArgs directly from raw lines. The arguments object holds the
 * parsed data, the token or the parse exception.
 */
using System;
using System.IO;
using System.Threading;
using CyroNia.common.card;
using CyroNia.common.cardReader;
using CyroNia.common.token;
using GripsNow.Tests.Common;
using Xunit;

namespace GripsNow.Tests.CardReader
{
    public class CardReaderTests
    {
        [Fact]
        public void SwipeOnTheReaderRaisesCardData()
        {
            // The desko_usb stand-in reads each swipe from a file in the DESKO_USB_SPOOL directory.
            string spool = Path.Combine(Path.GetTempPath(), "desko-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(spool);
            Environment.SetEnvironmentVariable("DESKO_USB_SPOOL", spool);
            CardReaderEventArgs received = null;
            using (ManualResetEvent done = new ManualResetEvent(false))
            using (DeskoCardReader reader = new DeskoCardReader())
            {
                // The handler runs on whatever thread raises the event. It stores the arguments
                // and signals the event that the test thread waits on.
                reader.EventHandler += (sender, e) => { received = e; done.Set(); };
                reader.Open();
                // Checked after Open, so the reader must already be talking to the device here.
                Assert.False(string.IsNullOrEmpty(reader.GetSoftwareVersion()));

                File.WriteAllText(Path.Combine(spool, "swipe.tmp"),
                    "1:B4111111111111111^DOE/JOHN^2512101\n2:4111111111111111=251210100000000000000\n");
                // The file gets its final name only after all of its text has been written.
                File.Move(Path.Combine(spool, "swipe.tmp"), Path.Combine(spool, "swipe1"));

                // Waits up to 10 s for the event. Past that, the test fails here, before received
                // is read.
                Assert.True(done.WaitOne(10000));
                reader.Close();
            }
            Directory.Delete(spool, true);
            // Cleared so that later tests do not see this spool.
            Environment.SetEnvironmentVariable("DESKO_USB_SPOOL", null);

            Assert.Null(received.Exception);
            Assert.Equal(DocumentType.MSR, received.DocumentType);
            Assert.Equal(2, received.TrackData.Length);
            Assert.Equal(4111111111111111L, received.IsoCardData.cardNr);
            Assert.Equal("DOE", received.IsoCardData.lastName);
            Assert.Equal(TokenType.CREDITCARD, received.Token.tokenType);
        }

        [Fact]
        public void ReaderWithoutDeviceFailsToOpen()
        {
            // A spool path that does not exist stands for a missing device, so Open must throw.
            Environment.SetEnvironmentVariable("DESKO_USB_SPOOL", Path.Combine(Path.GetTempPath(), "no-such-desko-spool"));
            using (DeskoCardReader reader = new DeskoCardReader())
            {
                Assert.Throws<CardReaderException>(() => reader.Open());
            }
        }

        [Fact]
        public void PassportScanGivesPassportDataAndToken()
        {
            // The two lines of the passport's machine-readable zone are joined by a carriage
            // return into one entry.
            CardReaderEventArgs e = new CardReaderEventArgs(DocumentType.OCR,
                new[] { IdentityDocumentTests.PassportLine1 + "\r" + IdentityDocumentTests.PassportLine2 });

            Assert.Null(e.Exception);
            Assert.Equal("MUSTERMANN", e.PassportData.lastname);
            Assert.Equal("I+276+C01X00T47", e.Token.lookupValue);
        }

        [Fact]
        public void UnreadableSwipeIsReportedInTheEvent()
        {
            // A cut-off track: the constructor records the parse error in Exception instead of
            // throwing, and leaves the card data and token null.
            CardReaderEventArgs e = new CardReaderEventArgs(DocumentType.MSR, new[] { "%B4111^?" });

            Assert.IsType<CardParsingExcepiton>(e.Exception);
            Assert.Null(e.IsoCardData);
            Assert.Null(e.Token);
        }
    }
}
