/*
 * Drives the GripsNow client end to end: each fact starts GripsNow.exe with one action through the
 * shared ClientRun fixture and checks the exit code, the printed output or the file the action
 * leaves in the fixture's folder. xUnit builds one ClientRun for the whole class, so all facts
 * share one copied client folder, one set of config files and one server. Files that one fact
 * writes or changes are still there for the next, so some facts delete a result first, each uses
 * its own file names, and a changed setting is put back.
 */
using System.IO;
using System.Xml;
using Xunit;

namespace GripsNow.Tests.Core
{
    /// <summary>
    /// The GripsNow client's verbs, each run from the program's start against the server stand-in.
    /// </summary>
    public class ClientJobsTests : IClassFixture<ClientRun>
    {
        private readonly ClientRun run;

        public ClientJobsTests(ClientRun run)
        {
            this.run = run;
        }

        [Fact]
        public void HelpPrintsTheActions()
        {
            Assert.Equal(0, run.Run("help"));
            Assert.Contains("issuechequerendered", run.Output);
            Assert.Contains("-action=", run.Output);
        }

        [Fact]
        public void GetDeskConfigurationWritesTheDeskFile()
        {
            // Deleting first means the file checked below can only come from this run; File.Delete
            // does nothing when the file is absent.
            File.Delete(run.Path_("deskConfig.conf"));
            Assert.Equal(0, run.Run("-action=getdeskconfiguration"));
            Assert.True(File.Exists(run.Path_("deskConfig.conf")), run.Output);
        }

        [Fact]
        public void GetBlockedCountriesTakesTheCountryFromTheDeskConfiguration()
        {
            // With the desk file removed, this run cannot reuse one written by an earlier fact in
            // the shared folder.
            File.Delete(run.Path_("deskConfig.conf"));
            Assert.Equal(0, run.Run("-action=getblockedcountries"));
            XmlDocument blocked = new XmlDocument();
            blocked.Load(run.Path_("BlockedCountries.conf"));
            Assert.Equal("276", blocked.SelectSingleNode("//*[local-name()='CountryCode']").InnerText);
        }

        [Fact]
        public void IssueChequeWritesTheCheque()
        {
            // Inputs go into the fixture folder because Exec starts the client there, so relative
            // -input and -output paths resolve against it.
            File.Copy(ClientRun.Data("request.xml"), run.Path_("issue.xml"), true);
            Assert.Equal(0, run.Run("-action=issuecheque", "-input=issue.xml", "-output=out/cheque.xml"));
            XmlDocument cheque = new XmlDocument();
            cheque.Load(run.Path_("out/cheque.xml"));
            Assert.Equal("119", cheque.SelectSingleNode("/Cheque/Refund/TotalGrossAmount").InnerText);
            Assert.NotEmpty(cheque.SelectSingleNode("/Cheque/DocIdentifierNumericCode").InnerText);
        }

        [Fact]
        public void IssueChequeOverHttpsWritesTheCheque()
        {
            string config = run.Path_("editableConfig.conf");
            string shipped = File.ReadAllText(config);
            // Changes only the connection type, so this run uses HTTPS instead of the shipped TCP
            // SSL.
            File.WriteAllText(config, shipped.Replace("<ConnectionType>TCP SSL</ConnectionType>", "<ConnectionType>HTTPS</ConnectionType>"));
            try
            {
                File.Copy(ClientRun.Data("request.xml"), run.Path_("https.xml"), true);
                Assert.Equal(0, run.Run("-action=issuecheque", "-input=https.xml", "-output=out/https.xml"));
                XmlDocument cheque = new XmlDocument();
                cheque.Load(run.Path_("out/https.xml"));
                Assert.NotEmpty(cheque.SelectSingleNode("/Cheque/DocIdentifierNumericCode").InnerText);
            }
            finally
            {
                // Restored in finally, even when an assertion fails, because later facts read the
                // same editableConfig.conf.
                File.WriteAllText(config, shipped);
            }
        }

        [Fact]
        public void IssueChequeRenderedWritesThePdf()
        {
            File.Copy(ClientRun.Data("request.xml"), run.Path_("rendered.xml"), true);
            // The server's counter is read before and after the run, and a rise of exactly one
            // shows that the rendered action issued one cheque.
            long issued = IssuedOnTheServer();
            Assert.Equal(0, run.Run("-action=issuechequerendered", "-input=rendered.xml", "-output=out/cheque.pdf"));
            Assert.StartsWith("%PDF", File.ReadAllText(run.Path_("out/cheque.pdf")));
            Assert.Equal(issued + 1, IssuedOnTheServer());
        }

        /// <summary>The server stand-in's count of issued cheques (its store's document counter).</summary>
        private long IssuedOnTheServer()
        {
            // tfs-store.xml in the fixture folder is the store file ClientRun gave the server;
            // long.Parse throws if LastSerial is missing or empty.
            XmlDocument store = new XmlDocument();
            store.Load(run.Path_("tfs-store.xml"));
            return long.Parse(store.DocumentElement.GetAttribute("LastSerial"));
        }

        [Fact]
        public void IsTouristEligibleAnswersTheCardsCountry()
        {
            File.Copy(ClientRun.Data("eligible.xml"), run.Path_("eligible.xml"), true);
            Assert.Equal(0, run.Run("-action=istouristeligible", "-input=eligible.xml", "-output=out/eligible.xml"));
            XmlDocument answer = new XmlDocument();
            answer.Load(run.Path_("out/eligible.xml"));
            Assert.Equal("840", answer.SelectSingleNode("/TouristEligibleData/TouristCountryCode").InnerText);
        }

        [Fact]
        public void AMissingInputFileStopsTheClientWithoutAResult()
        {
            // missing.xml is never copied into the folder, so the client has no input and must
            // exit nonzero without writing the output file.
            Assert.NotEqual(0, run.Run("-action=issuecheque", "-input=missing.xml", "-output=out/missing.xml"));
            Assert.False(File.Exists(run.Path_("out/missing.xml")));
        }
    }
}
