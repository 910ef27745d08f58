/*
 * Drives the card, passport and keyboard input classes with simulated devices and checks the
 * tokens they produce. The serial card reader is fed through a pseudo terminal opened via libc.
 * The passport reader is fed through files dropped into a spool folder named by an environment
 * variable. Keyboard wedges get key presses raised on a form. The TokenInput tests set text,
 * validate, and inspect the resulting display token and the events raised. Device events are
 * awaited with a bounded ManualResetEvent, while keyboard and TokenInput results are checked
 * straight after the call, so those events are expected to fire synchronously.
 */
using CyroNia.common.cardReader;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CyroNia.common.dic;
using TalviTia.GripsNow.Input;
using Xunit;

namespace GripsNow.Tests.Input
{
    /// <summary>
    /// The input devices and the token field. Controls need a display: run under xvfb-run.
    /// </summary>
    public class InputTests
    {
        private class WedgeForm : Form
        {
            /// <summary>
            /// Raises the form's KeyPress event once per character, in order. Anything listening
            /// sees the same sequence a typing keyboard would, without needing focus or real keys.
            /// </summary>
            public void Type(string keys)
            {
                foreach (char c in keys)
                    OnKeyPress(new KeyPressEventArgs(c));
            }
        }

        /// <summary>
        /// libc calls for a pseudo terminal: open the master side, grant and unlock its slave, and
        /// get the slave's path. write and close act on the master descriptor.
        /// </summary>
        [DllImport("libc", SetLastError = true)] private static extern int posix_openpt(int flags);
        [DllImport("libc")] private static extern int grantpt(int fd);
        [DllImport("libc")] private static extern int unlockpt(int fd);
        [DllImport("libc")] private static extern IntPtr ptsname(int fd);
        [DllImport("libc")] private static extern IntPtr write(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")] private static extern int close(int fd);

        [Fact]
        public void CardSwipedOnSerialReaderBecomesValidatedCardToken()
        {
            // A pseudo terminal plays the reader: COM7 of the SerialNET stand-in is its slave side.
            int master = posix_openpt(2 | 0x100); // O_RDWR | O_NOCTTY
            // All three must succeed before the slave path is usable; a negative descriptor means
            // the open failed.
            Assert.True(master >= 0 && grantpt(master) == 0 && unlockpt(master) == 0);
            // The slave path is handed over through the environment, so it has to be set before
            // the reader below connects.
            Environment.SetEnvironmentVariable("SERIALNET_COM7", Marshal.PtrToStringAnsi(ptsname(master)));
            try
            {
                CCReader reader = new CCReader("COM7", "9600");
                CreditCardInsertedEventArgs read = null;
                ManualResetEvent done = new ManualResetEvent(false);
                // The handler keeps the event data and signals the wait, because the event can
                // only come after the bytes below reach the reader.
                reader.CreditCardInserted += (s, e) => { read = e; done.Set(); };
                reader.Connect();

                // Two tracks separated by a newline. The name field DOE/JOHN is what the FirstName
                // check below expects to yield JOHN, and the card number ending in 1111 gives the
                // masked display value.
                byte[] swipe = Encoding.ASCII.GetBytes("%B4111111111111111^DOE/JOHN^2812101000000000?\n;4111111111111111=28121010000000000000?");
                // Bytes written to the master side arrive on the slave that the reader has open.
                write(master, swipe, (IntPtr)swipe.Length);

                // Waits up to ten seconds. Asserting the signal first keeps read from being null
                // in the checks that follow.
                Assert.True(done.WaitOne(10000));
                reader.Disconnect();
                Assert.True(read.CCToken.IsValidCard);
                Assert.True(read.CCToken.IsValidToken);
                Assert.Equal(TokenTypes.CreditCard, read.CCToken.Type);
                Assert.Equal("JOHN", read.CCToken.FirstName);
                Assert.Equal("C", read.CCToken.Token.TokenType);
                Assert.Equal("*****1111", read.CCToken.Token.TokenDisplayValue);
            }
            finally
            {
                // Closes the master even when an assertion fails, so the pseudo terminal is not
                // left open for later tests.
                close(master);
            }
        }

        [Fact]
        public void CardTypedByKeyboardWedgeBecomesValidatedCardToken()
        {
            using (WedgeForm form = new WedgeForm())
            {
                // Prefix "#" and suffix "\r" frame the keys that count as one entry.
                KeyBoardEvents wedge = new KeyBoardEvents(form, "#", "\r");
                KeyBoardTriggerEventArgs read = null;
                wedge.KeyBoartEntryTriggered += (s, e) => read = e;

                // No wait follows: the entry event is expected to fire inside Type, when the
                // suffix arrives.
                form.Type("#4111111111111111\r");

                // A card number between the markers is expected to come back as a token entry
                // whose input is a TokenDisplayType.
                Assert.Equal(KeyBoardInputTypes.Token, read.Type);
                TokenDisplayType token = (TokenDisplayType)read.Input;
                Assert.True(token.IsValidToken);
                Assert.Equal(TokenTypes.CreditCard, token.Type);
            }
        }

        /// <summary>Drops a scan (lines "track:data") into the stand-in's spool and waits for the event.</summary>
        private static CreditCardInsertedEventArgs ScanOnPassportReader(string tracks)
        {
            // A spool folder unique to this call, so scans from other tests are not picked up.
            string spool = Path.Combine(Path.GetTempPath(), "desko-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(spool);
            // Set before the reader is created and initialised, so that Init sees this folder.
            Environment.SetEnvironmentVariable("DESKO_USB_SPOOL", spool);
            CCPassportReader passportReader = new CCPassportReader();
            Assert.True(passportReader.Init());
            CreditCardInsertedEventArgs read = null;
            ManualResetEvent done = new ManualResetEvent(false);
            passportReader.CreditCardInserted += (s, e) => { read = e; done.Set(); };
            string scan = Path.GetTempFileName();
            // The scan is written elsewhere and then moved in, so the spool never shows a partly
            // written file. Both paths lie under the temp folder.
            File.WriteAllText(scan, tracks);
            File.Move(scan, Path.Combine(spool, Guid.NewGuid().ToString("N")));
            // The result is not checked here. After ten seconds without an event, null is returned
            // and the caller's asserts fail.
            done.WaitOne(10000);
            // CCPassportReader keeps no reader to close; the device is one a process, so close it here
            // (disposed, so that no finalizer closes a later test's device).
            new DeskoCardReader().Dispose();
            // Cleared so that later tests do not inherit this spool.
            Environment.SetEnvironmentVariable("DESKO_USB_SPOOL", null);
            return read;
        }

        [Fact]
        public void PassportScannedOnPassportReaderBecomesPassportToken()
        {
            // Track 5 carries the two passport lines. The names in the first line should yield the
            // first name ERIKA.
            CreditCardInsertedEventArgs read = ScanOnPassportReader(
                "5:P<D<<MUSTERMANN<<ERIKA<<<<<<<<<<<<<<<<<<<<<<\n5:C01X00T478D<<6408125F3202285<<<<<<<<<<<<<<02\n");

            Assert.True(read.FromPassportReader);
            Assert.Equal(TokenTypes.Passport, read.CCToken.Type);
            Assert.True(read.CCToken.IsValidToken);
            // The lookup value joins I+, a country number and the first nine characters of the
            // second line. It is the same value a typed passport number gets in the last test.
            Assert.Equal("I+276+C01X00T47", read.CCToken.Token.TokenLookupValue);
            Assert.Equal("ERIKA", read.CCToken.FirstName);
        }

        [Fact]
        public void CardSwipedOnPassportReaderBecomesCardToken()
        {
            // Tracks 1 and 2 carry the same card data as the serial test, here delivered through
            // the passport reader's spool.
            CreditCardInsertedEventArgs read = ScanOnPassportReader(
                "1:%B4111111111111111^DOE/JOHN^2812101000000000?\n2:;4111111111111111=28121010000000000000?\n");

            Assert.True(read.FromPassportReader);
            Assert.True(read.CCToken.IsValidCard);
            Assert.Equal(TokenTypes.CreditCard, read.CCToken.Type);
        }

        [Fact]
        public void ChequeBarcodeFromKeyboardWedgeIsChequeNumber()
        {
            using (WedgeForm form = new WedgeForm())
            {
                KeyBoardEvents wedge = new KeyBoardEvents(form, "#", "\r");
                KeyBoardTriggerEventArgs read = null;
                wedge.KeyBoartEntryTriggered += (s, e) => read = e;

                // A digit string between the markers is expected to be read as a cheque number and
                // passed on without prefix or suffix.
                form.Type("#05013312345000000423\r");

                Assert.Equal(KeyBoardInputTypes.ChequeNo, read.Type);
                Assert.Equal("05013312345000000423", read.Input);
            }
        }

        [Fact]
        public void TypingWithNoBarCodePrefixSetIsNoTriggerString()
        {
            using (WedgeForm form = new WedgeForm())
            {
                // The shipped configuration has no input device: POSUI hands in no prefix and no suffix.
                KeyBoardEvents wedge = new KeyBoardEvents(form, null, null);

                // With no prefix configured, ordinary typed text must not be taken for a trigger.
                form.Type("Ada");

                Assert.False(wedge.IsTriggerString);
            }
        }

        [Fact]
        public void CardSwipedAfterTypingWithNoBarCodePrefixSetIsRead()
        {
            using (WedgeForm form = new WedgeForm())
            {
                KeyBoardEvents wedge = new KeyBoardEvents(form, null, null);
                CreditCardInsertedEventArgs read = null;
                wedge.CreditCardInserted += (s, e) => read = e;

                form.Type("Ada");
                // The keys typed are dropped two seconds after the first one.
                Thread.Sleep(2500);
                // The typed keys were dropped during the sleep, so this swipe is read on its own.
                // Without a prefix, CreditCardInserted is expected to fire during Type.
                form.Type("!&%B4111111111111111^LEE/ANN^2812101000000000?&;4111111111111111=28121010000000000000?&!");

                Assert.True(read.CCToken.IsValidToken);
            }
        }

        /// <summary>
        /// Acts as a user entering text: sets the text, runs validation and returns the display
        /// token that validation produced.
        /// </summary>
        private static TokenDisplayType Type(TokenInput input, string text)
        {
            input.Text = text;
            input.Validate();
            return input.DisplayToken;
        }

        [Fact]
        public void TypedDocumentIdBecomesDocumentIdToken()
        {
            // The dotted document number is expected to be parsed into a D token with the lookup
            // value below.
            TokenDisplayType token = Type(new TokenInput(), "0501.3312345.00000042.3");

            Assert.True(token.IsValidToken);
            Assert.Equal("D", token.Token.TokenType);
            Assert.Equal("D+1+250+12345+42", token.Token.TokenLookupValue);
        }

        [Fact]
        public void TypedPhoneNumberBecomesPhoneToken()
        {
            TokenInput input = new TokenInput();
            CardValidationEventArgs validated = null;
            // Captured to check that the event hands out the same instance that DisplayToken
            // returns.
            input.ValidatedCard += (s, e) => validated = e;

            TokenDisplayType token = Type(input, "+49 170-1234567");

            Assert.Same(token, validated.DisplayToken);
            Assert.Equal(TokenTypes.PhoneNumber, token.Type);
            // Plus sign, space and hyphen are dropped: +49 170-1234567 becomes the digits
            // 491701234567 after an M+ prefix.
            Assert.Equal("M+491701234567", token.Token.TokenLookupValue);
            Assert.Equal("PhoneNumber", input.TokenType);
        }

        [Fact]
        public void TypedContingencyNumberBecomesContingencyTokenWithPrefix()
        {
            // The first 11 characters are set as the issuing prefix and only the rest is typed.
            // The lookup value is expected to rejoin both parts behind T+.
            string id = DIC.createContingencyId(42);
            TokenInput input = new TokenInput();
            input.ContingencyIssuingOn(id.Substring(0, 11));

            TokenDisplayType token = Type(input, id.Substring(11));

            Assert.True(token.IsValidToken);
            Assert.Equal(TokenTypes.ContingencyId, token.Type);
            Assert.Equal("T+" + id, token.Token.TokenLookupValue);
        }

        [Fact]
        public void TypedInvalidCardNumberIsRefusedWithParserMessage()
        {
            TokenInput input = new TokenInput();
            string status = null;
            bool validated = false;
            input.SetStatus += (s, e) => status = e.Message;
            input.ValidatedCard += (s, e) => validated = true;

            // Differs from the card number accepted elsewhere only in its last digit.
            TokenDisplayType token = Type(input, "4111111111111112");

            Assert.Equal("illegal token", status);
            Assert.False(validated);
            // The input counts as filled, but the token is not valid and ValidatedCard has not
            // been raised.
            Assert.True(token.IsFilled);
            Assert.False(token.IsValidToken);
        }

        [Fact]
        public void TypedPassportNumberAsksForIssuingCountryAndIsRefusedWithoutOne()
        {
            TokenInput input = new TokenInput();
            TalviTia.GripsNow.Interfaces.Data.ICountry country = new TalviTia.GripsNow.Interfaces.Country { CountryCode = 276 };
            // The lambda reads the local variable each time the event fires, so setting it to null
            // below changes the answer for the second number.
            input.IssuingCountry += (s, e) => e.Country = country;

            Assert.Equal("I+276+C01X00T47", Type(input, "C01X00T47").Token.TokenLookupValue);

            country = null;
            // With no issuing country returned, the passport number is refused.
            Assert.False(Type(input, "C01X00T48").IsValidToken);
        }
    }
}
