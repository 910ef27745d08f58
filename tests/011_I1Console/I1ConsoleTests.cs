/*
 * Runs the I1Console program end to end against a Server hosted in the test process and checks
 * what the program writes and what the Store records. The constructor starts the server on free
 * loopback ports with one user and a desk configuration. It then copies the program's build output
 * to a temporary folder, points the copied configuration at those ports and gives each test its
 * own XDG_DATA_HOME; Dispose stops the server and removes both temporary paths. Run executes the
 * program's Main in a fresh AppDomain through Driver, which plays a script against the program's
 * dialogs from a second thread and collects the text it reads. Tests write input files into the
 * program folder, run a switch, then inspect Response.xml and the store.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using TaxFreeServer;
using Xunit;

namespace GripsNow.Tests.I1
{
    /// <summary>
    /// The I1 jobs, each run from I1Console's Main (in its own AppDomain with I1Console.exe.config, in a copy of
    /// the program folder) against the server stand-in started in-process. Dialogs are driven by a script.
    /// </summary>
    [Collection("I1Console")]
    public class I1ConsoleTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance; xUnit makes an instance for each test, so every test gets its
        /// own store file and program folder.
        /// </summary>
        private readonly string storePath = Path.Combine(Path.GetTempPath(), "i1-tfs-" + Guid.NewGuid().ToString("N") + ".xml");
        private readonly string dir = Path.Combine(Path.GetTempPath(), "i1-" + Guid.NewGuid().ToString("N"));
        private readonly Store store;
        private readonly Server server;
        private readonly X509Certificate2 certificate;
        /// <summary>
        /// The caller's value, put back in Dispose.
        /// </summary>
        private readonly string dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");

        public I1ConsoleTests()
        {
            string testDir = AppDomain.CurrentDomain.BaseDirectory;
            store = new Store(storePath);
            store.SetUser("shop1", "secret");
            // The desk configuration is read from the source tree found by Root, not from the
            // output folder.
            store.SetDeskConfiguration(Path.Combine(Root(), "tests", "011_I1Console", "deskconfig.xml"));
            // The same certificate's thumbprint is later the only one Driver accepts.
            certificate = new X509Certificate2(Path.Combine(testDir, "tfs-test.pfx"), "");
            server = new Server(store, certificate);
            // Port 0 lets the system choose free ports; the chosen ones are read back as TcpPort
            // and HttpPort.
            server.Start(new IPEndPoint(IPAddress.Loopback, 0), new IPEndPoint(IPAddress.Loopback, 0));

            // The program runs from a copy, so tests can change its files and configs and delete
            // the folder afterwards.
            CopyDir(Path.Combine(Root(), "011_I1Console", "bin", "Debug"), dir);
            string dllConfig = Path.Combine(dir, "TalviTia.GripsNow.dll.config");
            // Plain text replacement of the ports 8443 and 8080 by the server's; text that does
            // not match exactly leaves the file unchanged.
            File.WriteAllText(dllConfig, File.ReadAllText(dllConfig)
                .Replace("\"sslsocketPortNum\" propertyValue=\"8443\"", "\"sslsocketPortNum\" propertyValue=\"" + server.TcpPort + "\"")
                .Replace("\"httpsPortNum\" propertyValue=\"8080\"", "\"httpsPortNum\" propertyValue=\"" + server.HttpPort + "\""));
            // Settings a run saves go to <XDG_DATA_HOME>/I1/user.config: one folder per test.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(dir, "userdata"));
        }

        public void Dispose()
        {
            server.Stop();
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            File.Delete(storePath);
            Directory.Delete(dir, true);
        }

        private static string Root()
        {
            string d = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up until a folder holds GripsNow.sln; TrimEnd drops a trailing slash, without
            // which GetDirectoryName would return the same folder.
            while (!File.Exists(Path.Combine(d, "GripsNow.sln")))
                d = Path.GetDirectoryName(d.TrimEnd('/'));
            return d;
        }

        private static void CopyDir(string from, string to)
        {
            // File.Copy without overwrite, so the target folder is expected to be new.
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from))
                File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
            foreach (string d in Directory.GetDirectories(from))
                CopyDir(d, Path.Combine(to, Path.GetFileName(d)));
        }

        private int Run(params string[] args)
        {
            List<string> ignored;
            // No script, and the read values are dropped.
            return Run(args, new string[0], out ignored);
        }

        /// <summary>Runs I1Console.exe with args; the script drives its dialogs (see Driver).</summary>
        private int Run(string[] args, string[] script, out List<string> read)
        {
            // Restored in finally, since the program runs in this process and may change the
            // current directory.
            string current = Environment.CurrentDirectory;
            // The new domain's base is the program folder and its config the program's own, so the
            // program reads I1Console.exe.config as it would when started alone.
            AppDomainSetup setup = new AppDomainSetup { ApplicationBase = dir, ConfigurationFile = Path.Combine(dir, "I1Console.exe.config") };
            AppDomain domain = AppDomain.CreateDomain("I1Console", null, setup);
            try
            {
                // The driver loads from the program's folder, so the program's own assemblies bind there.
                string driverDll = Path.Combine(dir, Path.GetFileName(typeof(Driver).Assembly.Location));
                File.Copy(typeof(Driver).Assembly.Location, driverDll, true);
                // Created inside the new domain and used through a proxy, since Driver derives
                // from MarshalByRefObject.
                Driver driver = (Driver)domain.CreateInstanceFromAndUnwrap(driverDll, typeof(Driver).FullName);
                int code = driver.Run(Path.Combine(dir, "I1Console.exe"), args, script, certificate.Thumbprint);
                // A failed script step fails the test here, before the exit code is returned.
                Assert.Empty(driver.Errors);
                read = driver.Read;
                return code;
            }
            finally
            {
                // Unloading the domain drops the program's assemblies and static state before the
                // next run.
                AppDomain.Unload(domain);
                Environment.CurrentDirectory = current;
            }
        }

        private string Write(string name, string text)
        {
            File.WriteAllText(Path.Combine(dir, name), text);
            // Returns the bare name, which tests pass as the -f argument.
            return name;
        }

        /// <summary>
        /// Amounts use a comma as the decimal separator: 122,00 + 244,00 + 110,00 = 476 gross.
        /// </summary>
        private const string Purchase =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Message><ChequeRequest><ChequeDetails><Amounts>" +
            "<DetailedAmount><GrossAmount>122,00</GrossAmount><VATRate>22</VATRate><Quantity>1</Quantity><GoodDescription>BAG</GoodDescription></DetailedAmount>" +
            "<DetailedAmount><GrossAmount>244,00</GrossAmount><VATRate>22</VATRate><Quantity>2</Quantity><GoodDescription>SHOES</GoodDescription></DetailedAmount>" +
            "<DetailedAmount><GrossAmount>110,00</GrossAmount><VATRate>10</VATRate><Quantity>1</Quantity><GoodDescription>BOOK</GoodDescription></DetailedAmount>" +
            "</Amounts></ChequeDetails><TouristInfo><PassportNumber>YA1234567</PassportNumber><LastName>TRAVELLER</LastName><FirstName>JOHN</FirstName>" +
            "<CountryCode>840</CountryCode></TouristInfo><ShopInvoiceNumber>INV-0001</ShopInvoiceNumber></ChequeRequest></Message>";

        private XElement Response(string element)
        {
            // The program writes its answer to Response.xml in its own folder.
            return XElement.Load(Path.Combine(dir, "Response.xml")).Element(element);
        }

        private StoredCheque Stored(string docId)
        {
            // Single: exactly one stored cheque must carry that document id.
            return store.Cheques.Single(c => c.Cheque.NumericDocIdentifier == docId);
        }

        /// <summary>Issues the purchase and returns its document id.</summary>
        private string Issue()
        {
            Assert.Equal(0, Run("-f", Write("Purchase.xml", Purchase)));
            // The string cast of an XElement gives null when DocID is absent.
            return (string)Response("ChequeResponse").Element("DocID");
        }

        [Fact]
        public void XmlChequeRequest_IsIssuedWithTheServersRefund()
        {
            string docId = Issue();

            XElement response = Response("ChequeResponse");
            Assert.Equal("0", (string)response.Element("ResponseCode"));
            StoredCheque stored = Stored(docId);
            // 122 + 244 + 110 = 476.
            Assert.Equal(476m, stored.Cheque.TotalAmounts.GrossAmount);
            // VAT 22 + 44 + 10 = 76, less the server's fee.
            Assert.Equal(stored.Cheque.TotalAmounts.RefundAmount, decimal.Parse((string)response.Element("TotalRefundAmount"), System.Globalization.CultureInfo.InvariantCulture));
            // The input file is consumed, and exactly one Req_ backup is kept.
            Assert.False(File.Exists(Path.Combine(dir, "Purchase.xml")));
            Assert.Single(Directory.GetFiles(Path.Combine(dir, "I1Integration", "backup"), "Req_*"));
        }

        [Fact]
        public void XmlChequeRequest_NamedWithAnEqualsSign_KeepsTheVatCentsOfEachLine()
        {
            // With 244,00 changed to 200,00 the VAT has cents, and the file name holds '='.
            Assert.Equal(0, Run("-f", Write("Purchase=1.xml", Purchase.Replace("244,00", "200,00"))));

            // 200 at 22 % holds VAT 36.07; with 22 and 10 from the other lines, 68.07.
            Assert.Equal(68.07m, Stored((string)Response("ChequeResponse").Element("DocID")).Cheque.TotalAmounts.VATAmount);
        }

        [Fact]
        public void TravellerCountryOutsideTheFirstEight_KeepsItsCodeAndName()
        {
            // 124 replaces 840 as the traveller's country.
            Assert.Equal(0, Run("-f", Write("Canada.xml", Purchase.Replace("<CountryCode>840", "<CountryCode>124"))));

            XElement response = Response("ChequeResponse");
            Assert.Equal("Canada", (string)response.Element("TouristInfo").Element("CountryName"));
            Assert.Equal("124", Stored((string)response.Element("DocID")).Cheque.Traveller.Address.CountryCode);
        }

        [Fact]
        public void IssueScreen_ShowsTheRequestsTravellerAndIssues()
        {
            string config = Path.Combine(dir, "I1Console.exe.config");
            // Switches UInterface from False to True by replacing text; the pattern must match the
            // config's exact newline and indentation.
            File.WriteAllText(config, File.ReadAllText(config)
                .Replace("<setting name=\"UInterface\" serializeAs=\"String\">\n        <value>False", "<setting name=\"UInterface\" serializeAs=\"String\">\n        <value>True"));
            List<string> read;

            Assert.Equal(0, Run(new[] { "-f", Write("Purchase.xml", Purchase) },
                new[] { "form:GNSimpleInterface", "shown:FirstName", "shown:LastName", "shown:Passport", "shown:Country", "click:btnIssue" }, out read));

            Assert.Equal(new[] { "JOHN", "TRAVELLER", "YA1234567", "840 - United States" }, read);
            // Issuing from the screen stores exactly one cheque.
            Assert.Single(store.Cheques);
        }

        [Fact]
        public void FixedWidthFile_IsMappedAndIssued()
        {
            // An H line, two R lines whose amounts 122,00 and 110,00 add up to 232, and an F line
            // with the free text.
            Write("Fixed.txt",
                "HINV-0002  YA7654321           840\n" +
                "R122,00    22    1  BAG                 \n" +
                "R110,00    10    1  BOOK                \n" +
                "FFIXED WIDTH TEST              \n");

            Assert.Equal(0, Run("-f", "Fixed.txt"));

            StoredCheque stored = Stored((string)Response("ChequeResponse").Element("DocID"));
            Assert.Equal(232m, stored.Cheque.TotalAmounts.GrossAmount);
            // The last line is the footer, the line before it a record.
            Assert.Equal("FIXED WIDTH TEST", stored.Cheque.FreeText);
            Assert.False(File.Exists(Path.Combine(dir, "Fixed.txt")));
        }

        [Fact]
        public void NoArgument_IssuesTheInputFileOfTheSettings()
        {
            // The test relies on Request.xml being the input file named in the program's settings.
            Write("Request.xml", Purchase);

            Assert.Equal(0, Run());

            Assert.Equal("0", (string)Response("ChequeResponse").Element("ResponseCode"));
            Assert.False(File.Exists(Path.Combine(dir, "Request.xml")));
        }

        [Fact]
        public void EligibilityRequest_GivesEDResponse()
        {
            Write("Request.xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Message><EDRequest><CountryCode>840</CountryCode><GrossAmount>100</GrossAmount></EDRequest></Message>");

            Assert.Equal(0, Run("-f", "Request.xml"));

            XElement response = Response("EDResponse");
            Assert.Equal("0", (string)response.Element("ResponseCode"));
            Assert.Equal("True", (string)response.Element("CountryIsEligible"));
            // 55 left for a gross of 100.
            Assert.Equal("55", (string)response.Element("AmountLeft"));
            // The amount is read in the program's culture (it-IT), whatever the machine's. The input's
            // backup is named by the second, so the second request waits for the next one.
            Thread.Sleep(1000);
            Write("Request.xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Message><EDRequest><CountryCode>840</CountryCode><GrossAmount>100,50</GrossAmount></EDRequest></Message>");
            Assert.Equal(0, Run("-f", "Request.xml"));
            // 100,50 leaves 54,50, which is 0.50 less than for 100, so the comma was read as the
            // decimal separator and written as one.
            Assert.Equal("54,50", (string)Response("EDResponse").Element("AmountLeft"));
        }

        [Fact]
        public void EligibilityRequestByACardInNoRange_AnswersNotEligible()
        {
            // A card number only, with no country or amount.
            Write("Request.xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Message><EDRequest><CreditCard>5500001234</CreditCard></EDRequest></Message>");

            Assert.Equal(0, Run("-f", "Request.xml"));

            XElement response = Response("EDResponse");
            Assert.Equal("0", (string)response.Element("ResponseCode"));
            // The response code stays 0 while the card is judged not eligible.
            Assert.Equal("False", (string)response.Element("CdCIsEligible"));
        }

        [Fact]
        public void MinimumPurchaseNotReached_GivesItsCodeAndExitMinusOne()
        {
            // 12,20 + 24,00 + 110,00 = 146,20 gross.
            Write("Small.xml", Purchase.Replace("244,00", "24,00").Replace("122,00", "12,20"));

            Assert.Equal(-1, Run("-f", "Small.xml"));

            Assert.Equal("-1005", (string)Response("ChequeResponse").Element("ResponseCode"));
            // A refused request stores nothing.
            Assert.Empty(store.Cheques);
        }

        [Fact]
        public void OfflineBackup_ReturnsTheOfflineProgramsExitCode()
        {
            string app = Write("offline.sh", "#!/bin/sh\nexit 7\n");
            // Made executable so the program can start it.
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(dir, app)).WaitForExit();
            string config = Path.Combine(dir, "I1Console.exe.config");
            // Turns OfflineBackup on and sets OfflineApp to the script's full path, both by exact
            // text replacement.
            File.WriteAllText(config, File.ReadAllText(config)
                .Replace("<setting name=\"OfflineBackup\" serializeAs=\"String\">\n        <value>False", "<setting name=\"OfflineBackup\" serializeAs=\"String\">\n        <value>True")
                .Replace("<setting name=\"OfflineApp\" serializeAs=\"String\">\n        <value>", "<setting name=\"OfflineApp\" serializeAs=\"String\">\n        <value>" + Path.Combine(dir, app)));
            // An amount the schema refuses: ResponseCode -1, which hands over to the offline program.
            Write("Bad.xml", Purchase.Replace("122,00", "abc"));

            // Exit code 7 can only come from the script.
            Assert.Equal(7, Run("-f", "Bad.xml"));
        }

        [Fact]
        public void Reprint_PrintsTheLastCheque()
        {
            Issue();
            string printout = Path.Combine(dir, "printer_out.prn");
            // Deleted first, so its presence afterwards shows that this reprint wrote it.
            File.Delete(printout);

            Assert.Equal(0, Run("-reprint"));

            Assert.True(File.Exists(printout));
        }

        [Fact]
        public void Void_FindsTheChequeInSearchTXAndVoidsIt()
        {
            string docId = Issue();
            List<string> read;

            // The script enters the document id in SearchTX, searches and confirms; the exit code
            // is not checked, only the stored status.
            Run(new[] { "-void" }, new[] { "form:SearchTX", "text:txtDocID=" + docId, "click:btnSearch", "click:btnOk" }, out read);

            Assert.Equal(StoredCheque.Voided, Stored(docId).Status);
        }

        [Fact]
        public void Void_RefusedByTheServer_KeepsSearchTXOpenWithTheMessage()
        {
            string docId = Issue();
            // Marking the cheque voided in the store beforehand makes the server refuse the void.
            Stored(docId).Status = StoredCheque.Voided;
            List<string> read;

            // After OK the status label is read while SearchTX is still open, then Cancel closes
            // it.
            Run(new[] { "-void" }, new[] { "form:SearchTX", "text:txtDocID=" + docId, "click:btnSearch", "click:btnOk", "shown:lblStatus", "click:btnCancel" }, out read);

            Assert.StartsWith("-1 409 - Document " + docId + " is voided.", read[0]);
        }

        [Fact]
        public void Reissue_FindsTheChequeInSearchTXAndReissuesIt()
        {
            string docId = Issue();
            List<string> read;

            Run(new[] { "-reissue" }, new[] { "form:SearchTX", "text:txtDocID=" + docId, "click:btnSearch", "click:btnOk" }, out read);

            // The original is marked Replaced and a new cheque is added, two in all.
            Assert.Equal(StoredCheque.Replaced, Stored(docId).Status);
            Assert.Equal(2, store.Cheques.Count());
        }

        [Fact]
        public void Config_SettingsDialogSavesAndLoads()
        {
            List<string> read;
            // The first run saves two fields; the second reads them back and cancels.
            Run(new[] { "-config" }, new[] { "form:Impostazioni", "text:txtPrinter=I1 TEST PRINTER", "text:txtSaveTF=Forms", "click:btnOk" }, out read);

            Run(new[] { "-config" }, new[] { "form:Impostazioni", "read:txtPrinter", "read:txtSaveTF", "click:btnCancel" }, out read);

            Assert.Equal(new[] { "I1 TEST PRINTER", "Forms" }, read);
            Assert.Contains("I1 TEST PRINTER", File.ReadAllText(Path.Combine(dir, "editableConfig.conf")));
        }

        [Fact]
        public void Installation_OpensTheSettingsForTheSender()
        {
            List<string> read;
            // "read:" reads the dialog title, which names the sender and product from the
            // switches; txtUser shows the store's user.
            Run(new[] { "-inst", "-SenderID=S42", "-ProductID=7" }, new[] { "form:Impostazioni", "read:", "read:txtUser", "click:btnCancel" }, out read);

            Assert.Equal(new[] { "I1 Installation - Sender S42, Product 7", "shop1" }, read);
        }

        [Fact]
        public void FileInterface_SavesTheInputTypeAndItsPanel()
        {
            List<string> read;
            Run(new[] { "-fi" }, new[] { "form:FEG_cfg", "select:cbType=0", "text:txtInput=Fixed.txt", "click:Confirm" }, out read);

            // Index 0 of cbType reads back as its text, "Fixed-width file".
            Run(new[] { "-fi" }, new[] { "form:FEG_cfg", "read:cbType", "read:txtInput", "click:Cancel" }, out read);

            Assert.Equal(new[] { "Fixed-width file", "Fixed.txt" }, read);
        }

        [Fact]
        public void Menu_ReprintsFromTheQuickMenu()
        {
            string docId = Issue();
            List<string> read;

            // Reprints the cheque issued just before, reads the status label, then closes the
            // menu.
            Run(new[] { "-m" }, new[] { "form:QuickMenu", "click:btnReprint", "read:lblStatus", "close" }, out read);

            Assert.Equal("0 OK", read[0]);
        }

        [Fact]
        public void Help_ShowsTheAboutBox()
        {
            List<string> read;
            Assert.Equal(0, Run(new[] { "-help" }, new[] { "form:Help", "read:lblText", "click:btnOk" }, out read));

            Assert.Contains("-reissue", read[0]);
        }

        [Fact]
        public void TestSwitch_IssuesTheBuiltInRequest()
        {
            Assert.Equal(0, Run("-tt"));

            // The request built into the program is stored as the only cheque.
            Assert.Equal(30210m, store.Cheques.Single().Cheque.TotalAmounts.GrossAmount);
        }
    }

    /// <summary>
    /// Runs I1Console in the AppDomain it is made in; a thread works through the script meanwhile:
    /// form:Type (wait for that dialog), text:Name=value, select:Name=index, click:Name, read:Name ("read:" the
    /// title), shown:Name (its text, "" while it is hidden), close. A failed step is kept in Errors and closes every
    /// dialog.
    /// </summary>
    public class Driver : MarshalByRefObject
    {
        /// <summary>
        /// Filled by the script thread and read by the test after Run returns.
        /// </summary>
        public List<string> Errors = new List<string>();
        public List<string> Read = new List<string>();

        public int Run(string exe, string[] args, string[] script, string thumbprint)
        {
            // Accepts a server certificate only when its SHA-1 hash in hex equals the test
            // certificate's thumbprint; the setting holds for the whole domain.
            ServicePointManager.ServerCertificateValidationCallback = (s, cert, chain, errors) => cert != null && cert.GetCertHashString() == thumbprint;
            // A background thread, so a script still waiting does not keep the process alive once
            // the program ends.
            Thread thread = new Thread(() => Play(script)) { IsBackground = true };
            thread.Start();
            // ExecuteAssembly runs the program's entry point on this thread and returns its exit
            // code while the script runs alongside.
            return AppDomain.CurrentDomain.ExecuteAssembly(exe, args);
        }

        private void Play(string[] script)
        {
            Form form = null;
            try
            {
                foreach (string step in script)
                {
                    int colon = step.IndexOf(':');
                    // "text:txtDocID=5" gives verb text, name txtDocID and value 5; a step without
                    // a colon, such as "close", has an empty arg.
                    string verb = colon < 0 ? step : step.Substring(0, colon);
                    string arg = colon < 0 ? "" : step.Substring(colon + 1);
                    string name = arg.Split('=')[0];
                    // Only the first '=' splits, so the value may itself contain '='.
                    string value = arg.Contains("=") ? arg.Substring(arg.IndexOf('=') + 1) : "";
                    if (verb == "form")
                    {
                        // Blocks until that dialog shows; later steps act on it.
                        form = WaitFor(arg);
                        continue;
                    }
                    // A local copy, so lambdas queued with BeginInvoke keep this step's form even
                    // if a later step reassigns form.
                    Form f = form;
                    // Searches the form's whole control tree by name and takes the first match;
                    // throws if there is none.
                    Func<Control> find = () => f.Controls.Find(name, true).First();
                    switch (verb)
                    {
                        // Invoke runs the change on the form's UI thread and waits for it.
                        case "text": f.Invoke((Action)(() => find().Text = value)); break;
                        case "select": f.Invoke((Action)(() => ((ComboBox)find()).SelectedIndex = int.Parse(value))); break;
                        // An empty name reads the form's title.
                        case "read": f.Invoke((Action)(() => Read.Add(name == "" ? f.Text : find().Text))); break;
                        case "shown": f.Invoke((Action)(() => Read.Add(find().Visible ? find().Text : ""))); break;
                        // BeginInvoke, because a click that opens a modal dialog would keep Invoke
                        // waiting; the 500 ms pause lets the click take effect before the next
                        // step.
                        case "click": f.BeginInvoke((Action)(() => ((Button)find()).PerformClick())); Thread.Sleep(500); break;
                        case "close": f.BeginInvoke((Action)f.Close); break;
                    }
                }
            }
            catch (Exception e)
            {
                // The error is kept and every dialog closed, so the program can leave its modal
                // loops and Run can return.
                Errors.Add(e.ToString());
                CloseAll();
            }
        }

        private static Form WaitFor(string type)
        {
            // Up to 600 polls 100 ms apart, about a minute.
            for (int i = 0; i < 600; i++)
            {
                Form found = null;
                try
                {
                    // Takes the last opened matching form that is visible and has a handle;
                    // OpenForms can change on the UI thread during enumeration, which throws, and
                    // the poll simply tries again.
                    found = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == type && f.Visible && f.IsHandleCreated);
                }
                catch (InvalidOperationException)
                {
                }
                if (found != null)
                {
                    // Visible is set before the dialog's Load handler has run.
                    Thread.Sleep(700);
                    return found;
                }
                Thread.Sleep(100);
            }
            // Reaches Play's catch, which records it.
            throw new TimeoutException("No " + type + " dialog");
        }

        private static void CloseAll()
        {
            // At most 50 rounds, each closing the last open form on its own thread and pausing 200
            // ms so it can go away.
            for (int i = 0; i < 50; i++)
            {
                Form open = Application.OpenForms.Cast<Form>().LastOrDefault();
                if (open == null)
                    return;
                open.Invoke((Action)open.Close);
                Thread.Sleep(200);
            }
        }
    }
}
