/*
 * Opens the GripsNow GUI inside the test process, on an STA thread of a separate application
 * domain. That domain's base and current directory are a ClientRun folder. The clerk's actions are
 * played by raising POSUI's private event fields through reflection. Dialogs the GUI opens are
 * reached from Application.Idle handlers, which wait until the wanted form is open and then act on
 * it. WithPosUI removes POSUI's FormClosing handlers before closing the form, so closing it does
 * not end the test host. A GUI failure is carried back to the test thread and thrown there.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using TalviTia.GripsNow;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.UserInterface;
using Xunit;

namespace GripsNow.Tests.Core
{
    /// <summary>
    /// Both GUI classes share this collection so they never run at once. They change
    /// Environment.CurrentDirectory and process-wide Application state.
    /// </summary>
    [CollectionDefinition("GripsNow GUI", DisableParallelization = true)]
    public class GuiCollection { }

    /// <summary>
    /// The GUI as a host opens it (new GripsNow(IChequeRequest) with ShowGUI), in this process and in the client
    /// folder of ClientRun: the clerk's actions are POSUI's events, answered by UIHandler's handlers.
    /// </summary>
    [Collection("GripsNow GUI")]
    public class GuiJobsTests : IClassFixture<ClientRun>
    {
        private readonly ClientRun run;

        public GuiJobsTests(ClientRun run)
        {
            this.run = run;
        }

        /// <summary>
        /// Runs the test in an application domain of its own whose entry assembly is the client program (GripsNow.exe,
        /// started with "help"), in the client folder, as a host runs the library.
        /// </summary>
        internal static void InClient(ClientRun run, CrossAppDomainDelegate test)
        {
            string before = Environment.CurrentDirectory;
            Environment.CurrentDirectory = run.Dir;
            try
            {
                // With ApplicationBase set to the client folder, the new domain loads the client's
                // assemblies and files from there.
                AppDomain domain = AppDomain.CreateDomain("client", null, new AppDomainSetup { ApplicationBase = run.Dir });
                // Values passed with SetData; Dir and Connect read them back with GetData inside
                // the new domain.
                domain.SetData("Dir", run.Dir);
                domain.SetData("TcpPort", run.TcpPort);
                // Run before the callback, so the domain's entry assembly is GripsNow.exe when the
                // test code runs.
                domain.ExecuteAssembly(run.Path_("GripsNow.exe"), new[] { "help" });
                // The delegate runs in the client domain; the tests pass static methods here.
                domain.DoCallBack(test);
            }
            finally
            {
                // Restored even if the domain fails, because the current directory is shared by
                // the whole process.
                Environment.CurrentDirectory = before;
            }
        }

        internal static string Dir
        {
            // Set only in a domain prepared by InClient; anywhere else GetData returns null.
            get { return (string)AppDomain.CurrentDomain.GetData("Dir"); }
        }

        internal static void Connect()
        {
            SocketSettings.sslsocketPortNum = (int)AppDomain.CurrentDomain.GetData("TcpPort");
            X509Certificate2 certificate = new X509Certificate2(Path.Combine(Dir, "tfs-test.pfx"), "");
            // Only a certificate whose hash equals the thumbprint of the test PFX is accepted, and
            // a null certificate is refused.
            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, errors) => cert != null && cert.GetCertHashString() == certificate.Thumbprint;
        }

        /// <summary>Opens the GUI and runs the action on POSUI once it shows; closes it afterwards.</summary>
        internal static void WithPosUI(Action<POSUI> action)
        {
            Exception failure = null;
            EventHandler idle = null;
            // Runs on every idle of the GUI thread until POSUI is open. It unhooks itself first,
            // so the action runs only once even when the action itself pumps messages.
            idle = (s, e) =>
            {
                POSUI form = Application.OpenForms.OfType<POSUI>().FirstOrDefault();
                if (form == null)
                    return;
                Application.Idle -= idle;
                try { action(form); }
                catch (Exception ex) { failure = ex; }
                // Must precede Close: otherwise POSUI's closing handler would end the process.
                KeepProcessOnClose(form);
                form.Close();
            };
            System.Threading.Thread gui = new System.Threading.Thread(() =>
            {
                Application.Idle += idle;
                // The thread, and so Join, ends only when this constructor returns. An exception
                // from it is recorded just as one from the action is.
                try { new TalviTia.GripsNow.GripsNow(new ChequeRequest()); }
                catch (Exception ex) { failure = ex; }
            });
            // Windows Forms needs a single-threaded apartment.
            gui.SetApartmentState(System.Threading.ApartmentState.STA);
            gui.Start();
            gui.Join();
            if (failure != null)
                throw new Exception("GUI action failed: " + failure);
        }

        /// <summary>
        /// Closing POSUI ends the process (its FormClosing handler calls Environment.Exit); the test host must live on.
        /// </summary>
        internal static void KeepProcessOnClose(Form form)
        {
            // Component.Events is protected, so it is read through reflection to get the form's
            // handler list.
            EventHandlerList events = (EventHandlerList)typeof(System.ComponentModel.Component).GetProperty("Events", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form, null);
            // Each private static field of Form whose name contains FormClosing is taken as an
            // event key. The whole delegate stored under that key is removed.
            foreach (FieldInfo key in typeof(Form).GetFields(BindingFlags.Static | BindingFlags.NonPublic).Where(f => f.Name.IndexOf("FormClosing", StringComparison.OrdinalIgnoreCase) >= 0))
            {
                object id = key.GetValue(null);
                events.RemoveHandler(id, events[id]);
            }
        }

        internal static object Raise(POSUI form, string eventName, object args)
        {
            // The event's private backing field is read by name and invoked with the form as
            // sender. The handler's return value is handed back, as VoidRequest's result is below.
            Delegate handler = (Delegate)typeof(POSUI).GetField(eventName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            try { return handler.DynamicInvoke(form, args); }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }

        internal static object Field(object owner, string name)
        {
            // Looks only at fields declared on the object's runtime type; private fields of base
            // classes are not found this way.
            return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        private static ShopInformation Shop()
        {
            // The shop identity sent with the reissue and void requests.
            return new ShopInformation { ShopID = 1001, DeskID = 1, ShopCountryCode = 276 };
        }

        [Fact]
        public void AChequeIsIssuedFoundReissuedReprintedAndVoided()
        {
            InClient(run, ChequeFlow);
        }

        private static void ChequeFlow()
        {
            Connect();
            WithPosUI(form =>
            {
                ChequeRequest request;
                // Read from this test folder in the source tree, found through Data's caller file
                // path.
                using (StreamReader reader = new StreamReader(ClientRun.Data("request.xml")))
                    request = (ChequeRequest)new XmlSerializer(typeof(ChequeRequest)).Deserialize(reader);
                ChequeRequestEventArgs issue = new ChequeRequestEventArgs(request);
                // Printing goes to printer_out.prn in the client folder, which is checked next.
                Raise(form, "IssueRenderedChequeRequest", issue);
                Assert.True(issue.Printed);
                Assert.Contains("TAX FREE CHEQUE", File.ReadAllText(Path.Combine(Dir, "printer_out.prn")));

                // Search > Cheque search as the clerk uses it: a number the server does not know is refused in the
                // status line and the dialog stays open; the issued number is found.
                string refused = null;
                EventHandler idle = null;
                // Runs while the Search form is shown. The assertions after the menu click read
                // what this handler recorded.
                idle = (s, e) =>
                {
                    Search search = Application.OpenForms.OfType<Search>().FirstOrDefault();
                    if (search == null)
                        return;
                    Application.Idle -= idle;
                    TextBox docId = (TextBox)Field(search, "DocId");
                    try
                    {
                        docId.Text = "06004001001000000995";
                        ((Button)Field(search, "btnFind")).PerformClick();
                        // Records the status text only if the dialog stayed open. Otherwise
                        // "closed" is recorded, which fails the 404 check.
                        refused = search.Visible ? ((ToolStripItem)Field(form, "tsState")).Text : "closed";
                        docId.Text = issue.NumericDocIdentifier;
                        ((Button)Field(search, "btnFind")).PerformClick();
                    }
                    catch (Exception ex)
                    {
                        // Caught so that the dialog is still closed below and the message reaches
                        // the assertion.
                        refused = "escaped the dialog: " + ex.Message;
                    }
                    // Closes the dialog only if the second search left it open.
                    if (search.Visible)
                        search.Close();
                };
                Application.Idle += idle;
                ((MenuStrip)form.Controls.Find("menuStrip1", true).Single()).Items.OfType<ToolStripMenuItem>()
                    .SelectMany(m => m.DropDownItems.OfType<ToolStripMenuItem>()).Single(m => m.Name == "cmdChequeSearch").PerformClick();
                Assert.StartsWith("404", refused);
                // A found cheque shows its number in this toolbar box.
                Assert.Contains(issue.NumericDocIdentifier, ((ToolStripItem)Field(form, "toolStripTextBoxNumericDocId")).Text);

                ReissueRequestEventArgs reissue = new ReissueRequestEventArgs(new ReIssueRequest { NumericDocIdentifier = issue.NumericDocIdentifier, TotalGrossAmount = 119m, ShopInfo = Shop() });
                Raise(form, "ReissueRenderedChequeRequest", reissue);
                Assert.NotEqual(issue.NumericDocIdentifier, reissue.ReissuedDIC);

                // The file length before the reprint. A reprint must make the file longer.
                long printed = new FileInfo(Path.Combine(Dir, "printer_out.prn")).Length;
                Raise(form, "ReprintCheque", EventArgs.Empty);
                Assert.True(new FileInfo(Path.Combine(Dir, "printer_out.prn")).Length > printed);

                // Voids the reissued number rather than the first one; the handler's return value
                // is the result.
                IVoidResult voided = (IVoidResult)Raise(form, "VoidRequest", new VoidRequestEventArgs(new VoidRequest { NumericDocIdentifier = reissue.ReissuedDIC, TotalGrossAmount = 119m, ShopInfo = Shop() }));
                Assert.True(voided.VoidSuccessful);
            });
        }
    }

    /// <summary>
    /// The Configuration form, opened from POSUI (ChangeConfiguration): a changed value is saved to editableConfig.conf
    /// and read back. Its own client folder, since saving also stores the printer port chosen here.
    /// </summary>
    [Collection("GripsNow GUI")]
    public class ConfigurationFormTests : IClassFixture<ClientRun>
    {
        private readonly ClientRun run;

        public ConfigurationFormTests(ClientRun run)
        {
            this.run = run;
        }

        [Fact]
        public void TheConfigurationFormSavesAChangedValue()
        {
            // This class has its own ClientRun fixture, so the port saved here does not reach the
            // folder that GuiJobsTests uses.
            GuiJobsTests.InClient(run, ConfigurationFlow);
        }

        private static void ConfigurationFlow()
        {
            GuiJobsTests.Connect();
            GuiJobsTests.WithPosUI(form =>
            {
                EventHandler idle = null;
                // Fills in the dialog once it is open: it sets a server port, picks the first
                // printer port with the port option checked, and saves.
                idle = (s, e) =>
                {
                    Configuration dialog = Application.OpenForms.OfType<Configuration>().FirstOrDefault();
                    if (dialog == null)
                        return;
                    Application.Idle -= idle;
                    ((Control)GuiJobsTests.Field(dialog, "tbPOSServer_Port")).Text = "8092";
                    ComboBox port = (ComboBox)GuiJobsTests.Field(dialog, "cbPrintPort");
                    ((RadioButton)GuiJobsTests.Field(dialog, "rbPort")).Checked = true;
                    port.SelectedIndex = 0;
                    ((Button)GuiJobsTests.Field(dialog, "btnSave")).PerformClick();
                    if (dialog.Visible)
                        dialog.Close();
                };
                // The notice after saving ("restart required") is a message box: answer it.
                EventHandler answer = (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                        box.Close();
                };
                Application.Idle += idle;
                Application.Idle += answer;
                // The answer handler is removed afterwards even if raising the event throws.
                try { GuiJobsTests.Raise(form, "ChangeConfiguration", new ChangeConfigurationEventArgs()); }
                finally { Application.Idle -= answer; }
            });

            XmlDocument saved = new XmlDocument();
            // Read after the GUI has closed, from the client folder the domain was given.
            saved.Load(Path.Combine(GuiJobsTests.Dir, "editableConfig.conf"));
            Assert.Equal("8092", saved.SelectSingleNode("/NestedEditableConfig/POSServer/Port").InnerText);
            // Reloads the static settings from the file, so both the XML and the loaded value are
            // checked.
            EditableConfig.LoadConfig();
            Assert.Equal("8092", EditableConfig.PosServer.Port);
        }
    }
}
