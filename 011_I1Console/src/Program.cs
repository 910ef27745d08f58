/*
 * Console entry point for the I1 cheque interface, driven by switches that Arguments parses. Each
 * switch is checked in turn and can open a modal configuration dialog or send a void, reissue or
 * reprint request through I1COM. A file switch, or a bare file name or no arguments at all, runs
 * IssueCheque. IssueCheque reads an XML or fixed-width input file, gets the I1 response through
 * I1_int and may hand over to an offline program. It then transforms the response into the
 * configured output file and moves the input into a backup folder. Fixed-width layouts come from
 * FixedMapping.xml through GetFields and ParseFile. Relative paths such as ./error.log depend on
 * Environment.CurrentDirectory, which several methods set.
 */
using System;
using I1UserInterface;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using GBI1COM;
using System.Text;
using System.Xml;
using System.Xml.Xsl;


namespace I1Console
{
    class Program
    {
        /// <summary>
        /// Sets the working directory to the folder holding the I1COM assembly, so the relative
        /// config, log and backup paths resolve there.
        /// </summary>
        [STAThread]
        private static int Main(string[] args)
        {
            //Imposto working dir su directory eseguibile
            Assembly assemblyLocation = Assembly.GetAssembly(typeof(I1COM));
            string theDirectory = System.IO.Path.GetDirectoryName(assemblyLocation.Location);
            Environment.CurrentDirectory = theDirectory;

            // Registered before MainCore runs. An assembly that cannot be found is loaded from
            // theDirectory\I1Integration\<simple name>.dll, so a request for "X, Version=..."
            // loads I1Integration\X.dll, and Assembly.LoadFrom throws if that file is absent.
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                // Loads an assembly based on the DLL file name and a predefined folder.
                string dllName = new AssemblyName(e.Name).Name;
                string dllFile = string.Format("{0}\\I1Integration\\{1}.dll", theDirectory, dllName);
                return Assembly.LoadFrom(dllFile);
            };

            return MainCore(args);
        }

        /// <summary>
        /// Switches are tested one after another and not as alternatives, so one run can, for
        /// example, open the config dialog and then send a void. Only the file-issue paths return
        /// early. An exception is written to ERROR_CONSOLE.ERR, and 0 is still returned.
        /// </summary>
        private static int MainCore(string[] args)
        {
            try
            {
                Arguments arguments = new Arguments(args);

                // ShowDialog blocks until the help window closes, and the switches after it are
                // still processed.
                if ((arguments["Help"] != null) || (arguments["H"] != null) || (arguments["help"] != null) || (arguments["?"] != null))
                {
                    Help h = new Help();
                    h.ShowDialog();
                }

                // -folder is passed on as ConfigFolder, and it is empty when -folder is absent.
                if ((arguments["config"] != null) || (arguments["c"] != null))
                {
                    string folder = "";
                    if (arguments["folder"] != null)
                        folder = arguments["folder"];

                    Impostazioni impostazioni = new Impostazioni();
                    impostazioni.ConfigFolder = folder;
                    impostazioni.ShowDialog();
                }

                if ((arguments["FileInterface"] != null) || (arguments["fi"] != null))
                {
                    string folder = "";
                    if (arguments["folder"] != null)
                        folder = arguments["folder"];

                    FEG_cfg feg = new FEG_cfg();
                    feg.ConfigFolder = folder;
                    feg.ShowDialog();
                }

                // Without -folder an empty VoidRequest is sent. With it, the folder text becomes
                // ConfigFolder inside the request. The response from VoidCheque is not used.
                if ((arguments["void"] != null) || (arguments["v"] != null))
                {
                    I1COM i1method = new I1COM();
                    string folder = "";
                    if (arguments["folder"] != null)
                        folder = arguments["folder"];

                    if (folder == "")
                        i1method.VoidCheque("<?xml version='1.0' encoding='utf-8' ?>" +
                                                "<Message>" +
                                                    "<VoidRequest>" +
                                                    "</VoidRequest>" +
                                                "</Message>");
                    else
                        i1method.VoidCheque(String.Format("<?xml version='1.0' encoding='utf-8' ?>" +
                                                "<Message>" +
                                                    "<VoidRequest>" +
                                                        "<ConfigFolder>{0}</ConfigFolder>" +
                                                    "</VoidRequest>" +
                                                "</Message>",folder));
                }

                // Same pattern as the void branch, but the request is a ReissueRequest.
                if ((arguments["reissue"] != null) || (arguments["ri"] != null))
                {
                    I1COM i1method = new I1COM();
                    string folder = "";
                    if (arguments["folder"] != null)
                        folder = arguments["folder"];

                    if (folder == "")
                        i1method.ReissueCheque("<?xml version='1.0' encoding='utf-8' ?>" +
                                                "<Message>" +
                                                    "<ReissueRequest>" +
                                                    "</ReissueRequest>" +
                                                "</Message>");
                    else
                        i1method.ReissueCheque(String.Format("<?xml version='1.0' encoding='utf-8' ?>" +
                                                "<Message>" +
                                                    "<ReissueRequest>" +
                                                        "<ConfigFolder>{0}</ConfigFolder>" +
                                                    "</ReissueRequest>" +
                                                "</Message>", folder));
                }

                // -f takes precedence over -file. The result of IssueCheque becomes the process
                // exit code, and any switches after this one are not processed.
                if ((arguments["f"] != null) || (arguments["file"] != null))
                {
                    return IssueCheque(arguments["f"] ?? arguments["file"]);
                }

                // First-installation setup. SenderID defaults to empty and ProductID to "0" when
                // they are not given.
                if ((arguments["inst"] != null) || (arguments["installation"] != null))
                {
                    string folder = "";
                    string Sid = "";
                    string Pid = "0";
                    if (arguments["folder"] != null)
                        folder = arguments["folder"];
                    if (arguments["SenderID"] != null)
                        Sid = arguments["SenderID"];
                    if (arguments["ProductID"] != null)
                        Pid = arguments["ProductID"];

                    impostazioni(folder, Sid, Pid);
                }

                // Same pattern as the void branch, but the request is a ReprintRequest for the
                // last cheque.
                if ((arguments["r"] != null) || (arguments["reprint"] != null))
                {
                    I1COM i1method = new I1COM();
                    string folder = "";
                    if (arguments["folder"] != null)
                        folder = arguments["folder"];

                    if (folder == "")
                        i1method.ReprintLastCheque("<?xml version='1.0' encoding='utf-8' ?>" +
                                                "<Message>" +
                                                    "<ReprintRequest>" +
                                                    "</ReprintRequest>" +
                                                "</Message>");
                    else
                        i1method.ReprintLastCheque(String.Format("<?xml version='1.0' encoding='utf-8' ?>" +
                                                "<Message>" +
                                                    "<ReprintRequest>" +
                                                        "<ConfigFolder>{0}</ConfigFolder>" +
                                                    "</ReprintRequest>" +
                                                "</Message>", folder));
                }

                // Opens the quick menu modally, using the same -folder handling as the other
                // dialogs.
                if ((arguments["m"] != null) || (arguments["menu"] != null))
                {
                    QuickMenu quickmenu = new QuickMenu();
                    string folder = "";
                    if (arguments["folder"] != null)
                        folder = arguments["folder"];

                    quickmenu.ConfigFolder = folder;
                    quickmenu.ShowDialog();
                }

                // Sends a fixed ChequeRequest sample through I1COM. The response is not used.
                if ((arguments["tt"] != null) || (arguments["tt"] != null))
                {
                    I1COM i1method = new I1COM();
                   i1method.IssueCheque("<?xml version='1.0' encoding='utf-8' ?>\r\n" +
                                        "<Message>\r\n" +
                                        "    <ChequeRequest>\r\n" +
                                        "        <ChequeDetails>\r\n" +
                                        "            <!--<PurchasePaymentMethods/>\r\n" +
                                        "                    <PaymentMethod/>-->\r\n" +
                                        "            <Amounts>\r\n" +
                                        "                <DetailedAmount>\r\n" +
                                        "                    <GrossAmount>10,00</GrossAmount>\r\n" +
                                        "                    <UnitGrossAmount>12,00</UnitGrossAmount>\r\n" +
                                        "                    <ProductCode>MX1</ProductCode>\r\n" +
                                        "                    <ReceiptNumber>0001</ReceiptNumber>\r\n" +
                                        "                    <ReceiptDate>2013-02-04T13:15:00+00:00</ReceiptDate>\r\n" +
                                        "                    <VATRate>21</VATRate>\r\n" +
                                        "                    <Quantity>1</Quantity>\r\n" +
                                        "                    <GoodDescription>BELT/00</GoodDescription>\r\n" +
                                        "                    <DetailedGoodDescription>J0291G2ANY666ONE</DetailedGoodDescription>\r\n" +
                                        "                </DetailedAmount>\r\n" +
                                        "                <DetailedAmount>\r\n" +
                                        "                    <GrossAmount>200,00</GrossAmount>\r\n" +
                                        "                    <UnitGrossAmount>12,00</UnitGrossAmount>\r\n" +
                                        "                    <ProductCode>MX1</ProductCode>\r\n" +
                                        "                    <ReceiptNumber>0001</ReceiptNumber>\r\n" +
                                        "                    <ReceiptDate>2013-02-04T13:15:00+00:00</ReceiptDate>\r\n" +
                                        "                    <VATRate>21</VATRate>\r\n" +
                                        "                    <Quantity>1</Quantity>\r\n" +
                                        "                    <GoodDescription>BELT/00</GoodDescription>\r\n" +
                                        "                    <DetailedGoodDescription>J0291G2ANY666ONE</DetailedGoodDescription>\r\n" +
                                        "                </DetailedAmount>\r\n" +
                                        "                <DetailedAmount>\r\n" +
                                        "                    <GrossAmount>30000,00</GrossAmount>\r\n" +
                                        "                    <UnitGrossAmount>12,00</UnitGrossAmount>\r\n" +
                                        "                    <ProductCode>MX1</ProductCode>\r\n" +
                                        "                    <ReceiptNumber>0001</ReceiptNumber>\r\n" +
                                        "                    <ReceiptDate>2013-02-04T13:15:00+00:00</ReceiptDate>\r\n" +
                                        "                    <VATRate>21</VATRate>\r\n" +
                                        "                    <Quantity>1</Quantity>\r\n" +
                                        "                    <GoodDescription>BELT/00</GoodDescription>\r\n" +
                                        "                    <DetailedGoodDescription>J0291G2ANY666ONE</DetailedGoodDescription>\r\n" +
                                        "                </DetailedAmount>\r\n" +
                                        "            </Amounts>\r\n" +
                                        "        </ChequeDetails>\r\n" +
                                        "        <TouristInfo>\r\n" +
                                        "           <Identifier>3086040772177330</Identifier>\r\n" +
                                        "           <Zip>07100</Zip> \r\n" +
                                        "            <!--     <PassportNumber>987654321</PassportNumber> \r\n" +
                                        "                <LastName>Traveller</LastName> \r\n" +
                                        "                <FirstName>John</FirstName> \r\n" +
                                        "                <DepartureDate>0001-01-01T00:00:00</DepartureDate> \r\n" +
                                        "                <EmailAddress>test@mail.example</EmailAddress>\r\n" +
                                        "                <CountryCode>674</CountryCode> \r\n" +
                                        "                <City /> \r\n" +
                                        "                <ArrivalDate>0001-01-01T00:00:00</ArrivalDate> \r\n" +
                                        "                <Address>Street 1</Address> \r\n" +
                                        "                <CountryName>SAN MARINO</CountryName> \r\n" +
                                        "                <PassportIssuedBy>SAN MARINO</PassportIssuedBy> \r\n" +
                                        "                <PassportNumISOCode>674</PassportNumISOCode> \r\n" +
                                        "                <FinalDestinationCountryCode>0</FinalDestinationCountryCode> -->\r\n" +
                                        "        </TouristInfo>\r\n" +
                                        "    <!--<SalesAssistanCode/>\r\n" +
                                        "        <ShopInvoiceNumber>1234-02955</ShopInvoiceNumber>\r\n" +
                                        "        <SaveCheque/>\r\n" +
                                        "        <FolderCheque/>\r\n" +
                                        "        <ConfigFolder>c:\\temp\\che1\\</ConfigFolder>-->\r\n" +
                                        "    </ChequeRequest>\r\n" +
                                        "</Message>\r\n" +
                                        "\r\n" +
                                        "\r\n" );
                }




                // With no arguments at all, IssueCheque falls back to the InputFilename setting.
                if (args.GetLength(0) == 0)
                {
                    return IssueCheque("");
                }
                // A first argument naming an existing file is treated as the input file, as in
                // "I1Console in.txt". A first argument that is not a file leaves the run ending
                // with 0.
                if (File.Exists(args[0])) //nome file di input passato senza switch -f
                {
                    return IssueCheque(args[0]);
                }
            }
            catch (Exception ex)
            {
                // The path is relative, so the file is written in the current directory set by
                // Main, unless a later step changed it.
                StreamWriter sw = new System.IO.StreamWriter("ERROR_CONSOLE.ERR");
                sw.Write(ex.Message.ToString());
                if (ex.InnerException != null)
                    sw.Write(ex.InnerException.Message.ToString());
                sw.Close();
            }
            return 0;
        }

        #region impostazioni
        /// <summary>
        /// Opens the settings dialog in first-installation mode with the folder, sender and product
        /// IDs taken from the command line.
        /// </summary>
        private static void impostazioni(string cfg, string sid, string pid)
        {
            Impostazioni impostazioni = new Impostazioni();
            impostazioni.firstInstallation = true;
            impostazioni.ConfigFolder = cfg;
            impostazioni.SenderID = sid;
            impostazioni.ProductID = pid;
            impostazioni.ShowDialog();

        }
        #endregion

        #region emissione assegno
        //****************************
        public struct Field
        {
            /// <summary>
            /// Start is 1-based and Length is in characters, as ParseFile uses them with Substring.
            /// recordtype names the XML element that CreateRequest writes for the record.
            /// </summary>
            public string Name;
            public int Length;
            public int Start;
            public string Value;
            public string recordtype;
        }
        /// <summary>
        /// Return codes: 0 when the I1 response code is 0 or the input file is missing, -1 for any
        /// other response code or an exception, and the offline program's exit code when the
        /// offline path runs.
        /// </summary>
        private static int IssueCheque(string inputfile)
        {
            try
            {
                int retcode = 0;

                Assembly assemblyLocation = Assembly.GetAssembly(typeof(I1COM));
                string loc = System.IO.Path.GetDirectoryName(assemblyLocation.Location);

                Impostazioni imp = new I1UserInterface.Impostazioni();
                imp.loadConfig();
                if (inputfile == "") { inputfile = I1UserInterface.Properties.Settings.Default.InputFilename; };
                if (File.Exists(inputfile))
                {
                    string resp = "";
                    I1_int i1int = new I1_int();

                    StreamReader sr0 = new StreamReader(inputfile);
                    // Only the first line decides the format: if it contains "<?xml" the file is
                    // sent as XML, otherwise it is parsed as fixed-width. An empty file gives a
                    // null first line, and the exception is logged with -1 returned.
                    string firstline = sr0.ReadLine();
                    sr0.Close();
                    sr0.Dispose();
                    if (!firstline.Contains("<?xml"))
                    {
                        resp = i1int.CreateRequest(ParseFile(inputfile));
                    }

                    else if (firstline.Contains("<?xml"))
                    {
                        resp = i1int.issueChequeXML(inputfile);
                    }

                    // The offline fallback needs OfflineBackup on and a response code outside 0,
                    // -1005, -1000 and -1001. For example, code -2 with OfflineAlert off returns
                    // offline()'s exit code at once, with no output file written and no backup
                    // made. With OfflineAlert on, answering No lets normal output processing go
                    // on.
                    if (!resp.Contains("<ResponseCode>0</ResponseCode")
                        && !resp.Contains("<ResponseCode>-1005</ResponseCode")
                        && !resp.Contains("<ResponseCode>-1000</ResponseCode")
                        && !resp.Contains("<ResponseCode>-1001</ResponseCode")
                        && I1UserInterface.Properties.Settings.Default.OfflineBackup) // offline + fiscal wrong credentials
                    {
                        if (I1UserInterface.Properties.Settings.Default.OfflineAlert)
                        {
                            DialogResult dr = MessageBox.Show("Offline procedure, please be sure that manual Tax Free Form is in the printer. Continue?",
                                                "Attention!", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (dr == DialogResult.Yes)
                            {
                                return offline();
                            }
                        }
                        else
                            return offline();
                    }

                    // A non-zero code still writes the output file and backs up the input; only
                    // the return value changes.
                    if (!resp.Contains("<ResponseCode>0</ResponseCode"))
                    {
                        retcode = -1;
                    }


                    // When the server cannot be reached and the response has no negative code, the
                    // response is replaced with the -9 "Server Unreachable" message from
                    // unreachable().
                    if (!imp.IsServerReachable() && !resp.Contains("<ResponseCode>-"))
                    {
                        resp = unreachable();
                        //can raise unreachable messages better than I1 errors! 
                    }

                    //*************** CREATE XmlWriterSetting Object ***************
                    XmlWriterSettings xws = new XmlWriterSettings();
                    // The output is written as an XML fragment without a declaration, and
                    // CloseOutput is false, so disposing the writer leaves the StringWriter open.
                    xws.OmitXmlDeclaration = true;
                    xws.ConformanceLevel = ConformanceLevel.Fragment;  //added 120712
                    xws.CloseOutput = false;
                    //************
                    //*************** CREATE XsltSettings Object ***************
                    XsltSettings settings = new XsltSettings();  //added 120712
                    // The output stylesheet may use document() and embedded script. XmlUrlResolver
                    // lets document() load the referenced files.
                    settings.EnableDocumentFunction = true;  //added 120712
                    settings.EnableScript = true;//added 120712


                    StringWriterWithEncoding stringWriter = new StringWriterWithEncoding(System.Text.Encoding.UTF8); //test su encoding
                    XmlWriter wr = XmlWriter.Create(stringWriter, xws);
                    // Resets the working directory to the I1COM folder, so the relative
                    // XSLT_output, OutputFilename and backup paths resolve there.
                    Environment.CurrentDirectory = loc;


                    var xslt = new XslCompiledTransform();
                    // LOAD method with XsltSetting and XmlResolver added 120712
                    xslt.Load(I1UserInterface.Properties.Settings.Default.XSLT_output, settings, new XmlUrlResolver());
                    XmlReader tr1 = XmlReader.Create(new StringReader(resp));
                    xslt.Transform(tr1, wr);
                    if (I1UserInterface.Properties.Settings.Default.Debug)
                    {
                        StreamWriter swforxml = new StreamWriter("./debugOutput.xml");
                        swforxml.Write(stringWriter.ToString());
                        swforxml.Close();
                    }


                    // Any existing output file is deleted first, so the output file holds only
                    // this run's result.
                    if (File.Exists(I1UserInterface.Properties.Settings.Default.OutputFilename)) { File.Delete(I1UserInterface.Properties.Settings.Default.OutputFilename); }
                    StreamWriter swt = File.CreateText(I1UserInterface.Properties.Settings.Default.OutputFilename);
                    swt.Write(stringWriter.ToString());
                    swt.Close();


                    //backup of input Request
                    if (!Directory.Exists("./I1Integration/backup"))
                    {
                        Directory.CreateDirectory("./I1Integration/backup");
                    }
                    // Date and time parts are not zero-padded, so different moments can give the
                    // same name, and runs within the same second always do. File.Move throws when
                    // the target already exists, which the catch block logs, returning -1.
                    File.Move(inputfile, "./I1Integration/backup/Req_" + DateTime.Now.Year + DateTime.Now.Month + DateTime.Now.Day + "-" + DateTime.Now.Hour + "." + DateTime.Now.Minute + "." + DateTime.Now.Second);
                }
                else
                {
                    // A missing input file is only appended to error.log, and retcode stays 0.
                    StreamWriter sw = new System.IO.StreamWriter("./error.log", true);
                    sw.Write(string.Format("{0} - File {1} not found! {2}{3}{2}{2}", DateTime.Now.ToLongTimeString(), inputfile,
                                System.Environment.NewLine,
                                "-----------------------------------------------------"));
                    sw.Close();
                }

                //return int value to ret macro
                return retcode;
            }
            catch (Exception ex)
            {
                // Appends the message to error.log with a separator line, and returns -1 to the
                // calling program.
                StreamWriter sw = new System.IO.StreamWriter("./error.log", true);
                sw.Write(string.Format("{0} - {1} {2}{3}{2}{2}", DateTime.Now.ToLongTimeString(), ex.Message.ToString(),
                                System.Environment.NewLine,
                                "-----------------------------------------------------"));
                sw.Close();

                return -1; //specific int code to return to caller app in case of exception
            }
        }

        /// <summary>
        /// Builds a synthetic ChequeResponse with ResponseCode -9, an empty DocID and empty tourist
        /// fields. IssueCheque feeds it to the output stylesheet in place of the real response.
        /// </summary>
        private static string unreachable()
        {
            using (var stringWriterWithEncoding = new StringWriterWithEncoding(System.Text.Encoding.UTF8))
            {
                using (XmlWriter xmlwr = XmlWriter.Create(stringWriterWithEncoding))
                {
                    xmlwr.WriteStartDocument();
                    xmlwr.WriteStartElement("Message");
                    xmlwr.WriteStartElement("ChequeResponse");
                    xmlwr.WriteElementString("ResponseCode", "-9");
                    xmlwr.WriteElementString("ResponseMessage", "Server Unreachable");
                    xmlwr.WriteElementString("DocID", "");
                    xmlwr.WriteStartElement("TouristInfo");
                    xmlwr.WriteElementString("Zip", "");
                    xmlwr.WriteElementString("PassportNumber", "");
                    xmlwr.WriteElementString("LastName", "");
                    xmlwr.WriteElementString("FirstName", "");
                    xmlwr.WriteElementString("DepartureDate", "");
                    xmlwr.WriteElementString("CountryCode", "");
                    xmlwr.WriteElementString("City", "");
                    xmlwr.WriteElementString("ArrivalDate", "");
                    xmlwr.WriteElementString("Address", "");
                    xmlwr.WriteElementString("CountryName", "");
                    xmlwr.WriteElementString("PassportIssuedBy", "");
                    xmlwr.WriteElementString("PassportNumISOCode", "");
                    xmlwr.WriteElementString("FinalDestinationCountryCode", "");
                    xmlwr.WriteEndElement();
                    xmlwr.WriteEndElement();
                    xmlwr.WriteEndElement();
                    xmlwr.WriteEndDocument();
                }

                return stringWriterWithEncoding.ToString();
            }
        }

        /// <summary>
        /// Runs the OfflineApp program hidden, from that program's own folder, waits for it to exit
        /// and returns its exit code. The previous working directory is restored afterward, so the
        /// relative paths in IssueCheque still resolve as before.
        /// </summary>
        private static int offline()
        {
            ProcessStartInfo info = new ProcessStartInfo();
            FileInfo fi = new FileInfo(I1UserInterface.Properties.Settings.Default.OfflineApp);
            string wd = Environment.CurrentDirectory;
            //Imposto working dir su directory eseguibile
            Environment.CurrentDirectory = fi.DirectoryName;

            info.FileName = I1UserInterface.Properties.Settings.Default.OfflineApp;
            info.WindowStyle = ProcessWindowStyle.Hidden;
            info.CreateNoWindow = true;
            int exitCode = -1;
            using (Process p = Process.Start(info))
            {
                p.WaitForExit();
                exitCode = p.ExitCode;
            }
            Environment.CurrentDirectory = wd;
            return exitCode;
        }

        private static void createRespFixedFile(string resp)
        {
            if (I1UserInterface.Properties.Settings.Default.OutputFilename != "")
            {
                StreamWriter sw = File.CreateText(I1UserInterface.Properties.Settings.Default.OutputFilename);



                //write header
                if (GetFields(3).Count != 0)
                {
                    foreach (Field f in GetFields(3))
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Reads field layouts from FixedMapping.xml in the current directory and reloads the file
        /// on every call. Section 0 is the header, 1 records, 2 the footer, and 3 to 5 the response
        /// versions of these. Any other value reads RecordRow but tags the fields "Unrecognized".
        /// For example, &lt;Field FieldName="Amount" Start="5" Length="3"/&gt; under RecordRow with
        /// i=1 gives Name Amount, Start 5, Length 3 and recordtype Record.
        /// </summary>
        public static List<Field> GetFields(int i)
        {
            List<Field> fields = new List<Field>();
            XmlDocument fdoc = new XmlDocument();
            fdoc.XmlResolver = null;

            try
            {
                // If the mapping file is missing, an empty file is created and the document stays
                // empty, so no nodes are selected and an empty list is returned.
                if (File.Exists(".\\FixedMapping.xml")) { fdoc.Load(".\\FixedMapping.xml"); }
                else { File.Create("./FixedMapping.xml"); }
                XmlNodeList selNodes;
                switch (i)
                {
                    case 0:
                        selNodes = fdoc.SelectNodes("/FileMap/HeaderRow/Field");
                        break;
                    case 1:
                        selNodes = fdoc.SelectNodes("/FileMap/RecordRow/Field");
                        break;
                    case 2:
                        selNodes = fdoc.SelectNodes("/FileMap/FooterRow/Field");
                        break;
                    case 3:
                        selNodes = fdoc.SelectNodes("/FileMap/ResponseHeaderRow/Field");
                        break;
                    case 4:
                        selNodes = fdoc.SelectNodes("/FileMap/ResponseRecordRow/Field");
                        break;
                    case 5:
                        selNodes = fdoc.SelectNodes("/FileMap/ResponseFooterRow/Field");
                        break;
                    default:
                        selNodes = fdoc.SelectNodes("/FileMap/RecordRow/Field");
                        break;
                }
                foreach (XmlNode node in selNodes)
                {
                    Field f = new Field();
                    f.Name = node.Attributes["FieldName"].Value;
                    f.Length = Convert.ToInt32(node.Attributes["Length"].Value);
                    f.Start = Convert.ToInt32(node.Attributes["Start"].Value);
                    switch (i)
                    {
                        case 0:
                            f.recordtype = "Header";
                            break;
                        case 1:
                            f.recordtype = "Record";
                            break;
                        case 2:
                            f.recordtype = "Footer";
                            break;
                        case 3:
                            f.recordtype = "HeaderResponse";
                            break;
                        case 4:
                            f.recordtype = "RecordResponse";
                            break;
                        case 5:
                            f.recordtype = "FooterResponse";
                            break;
                        default:
                            f.recordtype = "Unrecognized";
                            break;
                    }
                    fields.Add(f);
                }
            }
            catch { }

            return fields;
        }

        #region inInteg - Parsing
        /// <summary>
        /// Empty lines are skipped and left out of the count, so linesNum is the number of
        /// non-empty lines. The first of them uses the header layout and the last the footer
        /// layout, each only when that section has fields; all others use RecordRow. In a one-line
        /// file the header check comes first, so the header wins.
        /// </summary>
        private static List<List<Field>> ParseFile(string inputFile)
        {
            List<List<Field>> records = new List<List<Field>>();
            int linesNum = Array.FindAll(File.ReadAllLines(inputFile), l => l != "").Length;
            int i = 0;

            using (StreamReader sr = new StreamReader(inputFile))
            {
                string line = sr.ReadLine();
                while (line != null)
                {
                    if (line != "")
                    {
                        i++;
                        List<Field> fields = new List<Field>();
                        List<Field> reqFields;
                        if (i == 1 && GetFields(0).Count != 0)
                        {
                            reqFields = GetFields(0);
                        }
                        else if (i == linesNum && GetFields(2).Count != 0)
                        {
                            reqFields = GetFields(2);
                        }
                        else
                        {
                            reqFields = GetFields(1);
                        }

                        foreach (Field f in reqFields)
                        {
                            try
                            {
                                Field field = new Field();
                                // Start is 1-based: Start=5 and Length=3 on "ABCDEFGHIJ" give
                                // "EFG". A line too short for a field throws, the error is logged,
                                // and only that field is dropped from the record.
                                field.Value = line.Substring(f.Start - 1, f.Length);
                                field.Name = f.Name;
                                field.recordtype = f.recordtype;
                                fields.Add(field);
                            }
                            catch (Exception exc)
                            {
                                StreamWriter sw = new System.IO.StreamWriter("./error.log", true);
                                sw.Write(string.Format("{0} - {1} {3}{3}Parsing Error{3}Line: {2}{3}Field: {4} Starting: {5} Length: {6}{3}{7}{3}{3}", DateTime.Now.ToLongTimeString(), exc.Message.ToString(), line,
                                    System.Environment.NewLine,
                                    f.Name, f.Start, f.Length,
                                    "-----------------------------------------------------"));
                                sw.Close();
                            }
                        }
                        records.Add(fields);
                    }
                    line = sr.ReadLine();
                }
            }
            return records;
        }
        #endregion
        #endregion
    }
}
