/*
 * Collects tourist details, token and goods, builds a GripsNow cheque request from them and from
 * the shop and desk configuration, issues it, then prints or saves the result and keeps an
 * encrypted copy. The caller fills the public fields before the form loads. GNS_Load presets
 * result to a cancel code, so closing without issuing reports -1000, and Issue overwrites result
 * step by step. Issue passes the issued object to Output and then to Store, which both go through
 * HandleGripsMXResult. Encrypt and Decrypt share CreateAes, so the same password and the salt
 * stored in the file give back the same key and IV.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;
using TalviTia.GripsNow;
using TalviTia.GripsNow.Input;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.Print;
using TalviTia.GripsNow.UserInterface;
using TalviTia.GripsNow.UserInterface.DisplayOptions;
using I1UserInterface.Properties;

namespace I1UserInterface
{
    /// <summary>
    /// The issue screen: shows the tourist, the token and the goods, issues the cheque through GripsNow,
    /// prints it (or saves it in SaveTFFolder) and stores it encrypted as TaxFree for Reprint. With the
    /// UInterface setting off, GNS_Load issues at once without showing the form.
    /// </summary>
    public class GNSimpleInterface : Form
    {
        public TouristBlock touristBlock1 = new TouristBlock { Dock = DockStyle.Fill };
        public TokenInput tokenInput1 = new TokenInput { Dock = DockStyle.Top };
        /// <summary>
        /// When set, Issue switches the token input to contingency issuing with the configured
        /// prefix and writes ContingencyDocID into it before validation.
        /// </summary>
        public bool isContingency;
        public string ContingencyDocID = "";
        public string FreeText = "";
        /// <summary>
        /// Left at DateTime.MinValue, the request uses DateTime.Now as purchase date.
        /// </summary>
        public DateTime PurchaseDate;
        public string InvoiceNumber = "";
        /// <summary>
        /// Used only for rendered cheques: with save set and folder not empty, Output also writes
        /// &lt;DocID&gt;.pdf into folder.
        /// </summary>
        public bool save;
        public string folder = "";
        public string SaleAssistantCode = "";
        /// <summary>
        /// Listed on load and sent as the request amounts in the same order.
        /// </summary>
        public List<DetailedAmounts> List_goods = new List<DetailedAmounts>();
        /// <summary>
        /// Codes seen by the caller: -1000 after load (nothing issued), -1 while issuing or when
        /// issuing fails, 0 on success, -3 when the cheque was issued but printing or saving
        /// failed.
        /// </summary>
        public SimpleInterface.ResponseIssue result;

        private readonly ListBox lstGoods = new ListBox { Dock = DockStyle.Bottom, Height = 90 };
        private readonly Button btnIssue = new Button { Name = "btnIssue", Text = "Issue", Dock = DockStyle.Right, Width = 120 };
        private readonly Button btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Dock = DockStyle.Left, Width = 120, DialogResult = DialogResult.Cancel };

        public GNSimpleInterface()
        {
            Text = "Tax Free";
            ClientSize = new System.Drawing.Size(640, 520);
            StartPosition = FormStartPosition.CenterScreen;
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(btnIssue);
            buttons.Controls.Add(btnCancel);
            Controls.Add(touristBlock1);
            Controls.Add(tokenInput1);
            Controls.Add(lstGoods);
            Controls.Add(buttons);
            AcceptButton = btnIssue;
            CancelButton = btnCancel;
            // Issue catches its own exceptions, so the form closes in every case and the caller
            // reads the outcome from result.
            btnIssue.Click += (s, e) => { Issue(); Close(); };
            // GNS_Load runs on Load, so every public field must be set before the form is shown.
            Load += (s, e) => GNS_Load();
        }

        /// <summary>
        /// Marks the goods that the shop's local goods list holds as luxury.
        /// </summary>
        public void checkIsLuxury(List<DetailedAmounts> goods)
        {
            // With no local goods for the shop nothing changes.
            EditableConfig.LocalGood[] local = EditableConfig.getGoodsForShopID(EditableConfig.ShopId);
            if (local == null)
                return;
            // Every good is compared with every local good by GoodID. Only a luxury match sets
            // IsLuxury, and no flag is cleared here, so a good already marked stays marked.
            foreach (DetailedAmounts good in goods)
                foreach (EditableConfig.LocalGood lg in local)
                    if (lg.GoodID == good.GoodID && lg.IsLuxury)
                        good.IsLuxury = true;
        }

        public void GNS_Load()
        {
            // The traveller block shows the fields that UIOptions.xml gives it, as in POSUI.
            foreach (BlockType blockType in UIOptions.DeserializeFromFile(GripsNowProperties.PosUIOptions).BlockCollection)
                if (blockType.TouristBlockOptionsSpecified)
                    touristBlock1.LoadOptions(blockType.TouristBlockOptions, false);
            // Preset so that closing with Cancel, or before Issue runs, reports -1000 to the
            // caller.
            result.code = -1000;
            result.ErrorDescription = "Operation canceled by the user";
            result.DocID = "";
            // An empty SITouristDetails is used when the block's details are of another type, so
            // TouristInfo is not null after load.
            result.TouristInfo = touristBlock1.TouristDetails as SITouristDetails ?? new SITouristDetails();
            lstGoods.Items.Clear();
            foreach (DetailedAmounts good in List_goods)
                lstGoods.Items.Add(string.Format("{0}  {1}  VAT {2}%  {3}", good.Quantity, good.GoodDescription, good.VATRate, good.GrossAmount));
            if (!Settings.Default.UInterface)
                Issue();
        }

        private void Issue()
        {
            // Stays -1 for any failure before issuing returns, since the catch below changes only
            // the description.
            result.code = -1;
            result.ErrorDescription = "";
            try
            {
                if (isContingency)
                {
                    tokenInput1.ContingencyIssuingOn(EditableConfig.ContingencyIssuingPrefix);
                    tokenInput1.Text = ContingencyDocID;
                }
                // Validation runs after the contingency text is set, so it sees the ID just
                // written.
                tokenInput1.Validate();

                IChequeRequest cr = new ChequeRequest();
                cr.TouristInfoI = touristBlock1.TouristDetails;
                // The token is put in the tourist details only when the input is filled and holds
                // a token; otherwise the block's own token value is kept.
                if (tokenInput1.DisplayToken.IsFilled && tokenInput1.DisplayToken.Token != null)
                    cr.TouristInfoI.TokenI = tokenInput1.DisplayToken.Token;
                cr.ShopInfoI = new ShopInformation();
                cr.ShopInfoI.DeskLegacyID = GripsNowProperties.DeskLegacyID;
                cr.ShopInfoI.DeskID = EditableConfig.DeskId;
                cr.ShopInfoI.ShopID = EditableConfig.ShopId;
                cr.ShopInfoI.ShopLegacyID = GripsNowProperties.ShopLegacyID;
                cr.ShopInfoI.ShopCountryCode = GripsNowProperties.ShopCountryCode;
                // Read from DeskConfigPath on each issue, and its first service gives the
                // ServiceID. If the file yields no IDeskConfiguration, the next use throws and the
                // outer catch reports it with code -1.
                IDeskConfiguration deskConfig = HandleGripsMXResult.ReadFromBinary(GripsNowProperties.DeskConfigPath) as IDeskConfiguration;
                cr.ChequeDetailsI = new ChequeDetails();
                cr.ChequeDetailsI.AmountsI = List_goods.ToArray();
                cr.ChequeDetailsI.ServiceID = deskConfig.ServicesI[0].ServiceID;
                cr.PaymentInfoI = new PaymentInformation();
                cr.FreeText = FreeText;
                cr.ShopInvoiceNumber = InvoiceNumber;
                cr.SalesAssistantCode = SaleAssistantCode;
                cr.PurchaseDate = PurchaseDate == DateTime.MinValue ? DateTime.Now : PurchaseDate;
                cr.CreatorTrait = "I1";

                TalviTia.GripsNow.GripsNow gn = new TalviTia.GripsNow.GripsNow();
                // Totals are computed before issuing, so refundAmnt is set even when issuing then
                // fails.
                result.refundAmnt = gn.GetTotals(cr).RefundI.TotalRefundAmount;
                object issued;
                // A local layout returns the cheque as data, which Output sends to the ticket
                // printer. Otherwise a rendered MIME document comes back, which Output prints or
                // saves.
                if (EditableConfig.UseLocalLayout)
                {
                    ICheque ch = gn.IssueCheque(cr);
                    result.DocID = ch.DocIdentifierNumericCode;
                    issued = ch;
                }
                else
                {
                    IMimeObject mo = gn.IssueRenderedCheque(cr);
                    result.DocID = mo.NumericDocIdentifier;
                    issued = mo;
                }
                result.code = 0;
                result.ErrorDescription = "OK";
                // Keeps the details as sent, including a token added above, when they are
                // SITouristDetails; otherwise the value set on load stays.
                result.TouristInfo = cr.TouristInfoI as SITouristDetails ?? result.TouristInfo;

                try
                {
                    Output(issued);
                }
                catch (Exception err)
                {
                    // The cheque is issued; only printing or saving it failed.
                    result.code = -3;
                    result.ErrorDescription = SimpleInterface.GetFirstException(err).Message;
                }
                // Runs even when output failed. An exception here is caught below, which keeps
                // code 0 or -3 and replaces only ErrorDescription.
                Store(issued);
            }
            catch (Exception err)
            {
                result.ErrorDescription = SimpleInterface.GetFirstException(err).Message;
            }
        }

        /// <summary>
        /// Prints the cheque, or saves it as TaxFreeLastForm.&lt;mime&gt; in SaveTFFolder; with save set,
        /// also writes &lt;DocID&gt;.pdf into folder.
        /// </summary>
        private void Output(object issued)
        {
            // Anything that is not an IMimeObject is cast to ICheque and goes only to the ticket
            // printer; nothing is saved for it.
            IMimeObject mo = issued as IMimeObject;
            if (mo == null)
            {
                HandleGripsMXResult.ResultToTPrinter((ICheque)issued);
                return;
            }
            // The current directory is switched to the assembly folder only around the print call
            // and is restored in finally, even when printing throws.
            string assemblyFolder = Path.GetDirectoryName(Assembly.GetAssembly(typeof(GNSimpleInterface)).Location);
            string current = Environment.CurrentDirectory;
            if (Settings.Default.SaveTFFolder == "")
            {
                EditableConfig.PrinterConfig printer = EditableConfig.Printer;
                // A printer configured as "Default WS printer" (any case) is replaced by the
                // system default printer name for this print, then reset to "Default WS printer"
                // afterwards.
                bool defaultPrinter = printer.PrinterName.ToUpper() == "DEFAULT WS PRINTER";
                if (defaultPrinter)
                    printer.PrinterName = new PrintDocument().PrinterSettings.PrinterName;
                try
                {
                    Environment.CurrentDirectory = assemblyFolder;
                    HandleGripsMXResult.ResultToPrinter(mo, FileVerbs.Print);
                }
                finally
                {
                    Environment.CurrentDirectory = current;
                    if (defaultPrinter)
                        printer.PrinterName = "Default WS printer";
                }
            }
            else
            {
                if (!Directory.Exists(Settings.Default.SaveTFFolder))
                    Directory.CreateDirectory(Settings.Default.SaveTFFolder);
                // Each save overwrites the previous one. With SaveTFFolder C:\TF and a MimeType of
                // pdf, the file is C:\TF\TaxFreeLastForm.pdf.
                HandleGripsMXResult.ResultToFilesystem(mo, string.Format(@"{0}\TaxFreeLastForm.{1}", Settings.Default.SaveTFFolder, mo.MimeType));
            }
            if (save && !string.IsNullOrEmpty(folder))
            {
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);
                // The name comes from DocID and always ends in .pdf, whatever the MIME type.
                HandleGripsMXResult.ResultToFilesystem(mo, folder + @"\" + result.DocID + ".pdf");
            }
        }

        /// <summary>
        /// Keeps the issued cheque, encrypted, as TaxFree in UserDocumentPath (else the assembly folder),
        /// where Reprint reads it.
        /// </summary>
        private static void Store(object issued)
        {
            string path = GripsNowProperties.UserDocumentPath != ""
                ? GripsNowProperties.UserDocumentPath
                : Path.GetDirectoryName(Assembly.GetAssembly(typeof(GNSimpleInterface)).Location);
            // A plain copy TF is written first, encrypted into TaxFree (File.Create replaces an
            // earlier one), and then deleted.
            HandleGripsMXResult.WriteToBinary(issued, string.Format(@"{0}\TF", path));
            Encrypt(string.Format(@"{0}\TF", path), path + "\\TaxFree", "<encryption-password>");
            File.Delete(string.Format(@"{0}\TF", path));
        }

        /// <summary>
        /// AES with a key and IV derived from the password (PBKDF2) and a random salt, which leads the
        /// output file.
        /// </summary>
        public static void Encrypt(string inFile, string outFile, string password)
        {
            // A new random salt for each file gives a different key and IV each time, even with
            // the same password.
            byte[] salt = new byte[16];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                rng.GetBytes(salt);
            using (Aes aes = CreateAes(password, salt))
            using (FileStream output = File.Create(outFile))
            {
                // The salt goes in clear ahead of the ciphertext; Decrypt reads these first 16
                // bytes back.
                output.Write(salt, 0, salt.Length);
                // The CryptoStream is disposed when its using ends, which writes the final padded
                // block before the outer using closes the file.
                using (CryptoStream crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                using (FileStream input = File.OpenRead(inFile))
                    input.CopyTo(crypto);
            }
        }

        public static void Decrypt(string inFile, string outFile, string password)
        {
            using (FileStream input = File.OpenRead(inFile))
            {
                byte[] salt = new byte[16];
                // A single Read returning fewer than 16 bytes is treated as a file too short to
                // hold the salt.
                if (input.Read(salt, 0, salt.Length) != salt.Length)
                    throw new CryptographicException("File too short: " + inFile);
                using (Aes aes = CreateAes(password, salt))
                using (CryptoStream crypto = new CryptoStream(input, aes.CreateDecryptor(), CryptoStreamMode.Read))
                using (FileStream output = File.Create(outFile))
                    crypto.CopyTo(output);
            }
        }

        private static Aes CreateAes(string password, byte[] salt)
        {
            // PBKDF2 with 10000 iterations. The first 32 bytes become the AES-256 key and the next
            // 16 the IV, so both directions must draw them in this order.
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(password, salt, 10000))
            {
                Aes aes = Aes.Create();
                aes.Key = derive.GetBytes(32);
                aes.IV = derive.GetBytes(16);
                return aes;
            }
        }
    }
}
