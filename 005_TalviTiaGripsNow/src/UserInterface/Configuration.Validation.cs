/*
 * Validates the values entered in the configuration dialog, copies them into EditableConfig, and
 * handles the dialog's events for favourite countries, the local goods grid, print port selection
 * and the language choice. In validateData, problems with local goods, shop-wide duplicates or
 * invoice length return false at once, and goods errors also select the offending grid cell. The
 * later printer, proxy, server, shop property and contingency checks each mark the result failed
 * and carry on, most of them with a message. ValidateRestartProperties runs last and sets the
 * restart flag when language, detail visibility, credentials or delete confirmation change.
 * lGoods, vatRates and the favourites list are form state shared by several of these handlers.
 */
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.UserInterface;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Drawing.Printing;
using System.IO.Ports;
using WMI;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Resources;
using LocalGood = TalviTia.GripsNow.EditableConfig.LocalGood;

namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// Dialog for the GripsNow local client configuration. Display the configuration file
    /// in a userfriendly way and allow the user to change values.
    /// </summary>
    public partial class Configuration : Form
    {
        /// <summary>
        /// Brings each good's VAT enum ID and VAT rate into line with the vatRates table. A good
        /// whose VatEnumID is 0 takes the ID of the first table entry with an equal VatRate, and
        /// keeps 0 when none matches. Any other good keeps its ID and has its VATRate overwritten
        /// by that entry's rate, so the ID wins when both are set. A null sequence does nothing.
        /// </summary>
        private void UpdateLocalGoods(IEnumerable<LocalGood> goods)
        {
            if (goods != null)
            {
                foreach (LocalGood good in goods)
                {
                    if (good.VatEnumID == 0)
                    {
                        IVATRate rate = vatRates.Find(i => i.VatRate.Equals(good.VATRate));
                        if (rate != null)
                        {
                            good.VatEnumID = rate.VatEnumID;
                        }
                        continue;
                    }
                    // Example: a good with VatEnumID 2 and a stale rate takes the rate of the
                    // entry whose VatEnumID is 2; with no such entry it is left as it is.
                    IVATRate vatRate = vatRates.Find(i => i.VatEnumID.Equals(good.VatEnumID));
                    if (vatRate != null)
                    {
                        if (!good.VATRate.Equals(vatRate.VatRate))
                        {
                            good.VATRate = vatRate.VatRate;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks if all changes in the form are applicable to the according value
        /// </summary>
        private bool validateData()
        {
            // Collects failures from the printer, proxy, server, shop property and contingency
            // checks so that each can report before the method returns; goods, shop uniqueness and
            // invoice length errors return false at once instead.
            bool outputFailed = false;

            //Allow unvalid data in barcode device prefix and suffix
            EditableConfig.InputDevice.BarCodePrefix = tbBCPrefix.Text;
            EditableConfig.InputDevice.BarCodeSuffix = tbBCSuffix.Text;

            // The MSR prefix and suffix are copied unchecked as well, so these four values are
            // stored even when validation later fails.
            EditableConfig.InputDevice.MsrKeyboardPrefix = tbMSRPrefix.Text;
            EditableConfig.InputDevice.MsrKeyboardSuffix = tbMSRSuffix.Text;

            //Check good list
            if (lGoods != null)
            {
                // index is the position of good in lGoods and is passed to KeepConfigFormOpen as
                // the grid row, so the warning selects the row at the same position in
                // localGoodsGV.
                int index = 0;

                foreach (LocalGood good in lGoods)
                {

                    // A zero GoodID stops at once with column 0 of this row selected.
                    if (good.GoodID == 0)
                    {
                        MessageBox.Show(UILocals.MsgGoodIDShouldNotBeZero, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        KeepConfigFormOpen(index, 0);
                        return false;
                    }
                    else
                    {
                        //Check for unique description
                        List<LocalGood> duplicateGoods = lGoods.FindAll(i => i.Description != null && i.Description.Equals(good.Description));
                        // FindAll counts the good itself, so a count above 1 means another good
                        // has the same description. Null descriptions never match here and are
                        // caught by the empty-description check below.
                        if (duplicateGoods.Count > 1)
                        {
                            string duplicateGoodIdErrMsg = string.Empty, headerTitle = string.Empty;

                            // The message and caption are built from this row's grid cells, not
                            // from good itself.
                            DuplicateGoodDescription(index, out duplicateGoodIdErrMsg, out headerTitle);
                            MessageBox.Show(duplicateGoodIdErrMsg, headerTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            KeepConfigFormOpen(index, 1);
                            return false;
                        }

                        // Looks across the whole list, so a zero ID in a later row is reported
                        // against that row, found by FindIndex, before the loop reaches it.
                        List<LocalGood> occurreZeroGoodId = lGoods.FindAll(i => (i.GoodID == 0));
                        if (occurreZeroGoodId.Count > 0)
                        {
                            int ii = 0;

                            ii = lGoods.FindIndex(j => j.Equals(occurreZeroGoodId[0]));
                            MessageBox.Show(UILocals.MsgGoodIDShouldNotBeZero, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                            KeepConfigFormOpen(ii, 0);
                            return false;
                        }

                        // Uses the same self-inclusive count as for descriptions. Example: two
                        // goods with GoodID 5 and descriptions A and B pass the description check
                        // at index 0, then give a count of 2 here, so the warning names row 0 and
                        // column 1 of that row is selected.
                        List<LocalGood> duplicateGoodIDs = lGoods.FindAll(i => i.GoodID == good.GoodID);

                        if (duplicateGoodIDs.Count > 1)
                        {
                            string duplicateGoodIdErrMsg = string.Empty, headerTitle = string.Empty;

                            DuplicateGoodID(index, out duplicateGoodIdErrMsg, out headerTitle);
                            MessageBox.Show(duplicateGoodIdErrMsg, headerTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            KeepConfigFormOpen(index, 1);
                            return false;
                        }

                        // Any good in the list with a null or empty description fails here and is
                        // reported at its own row in column 1.
                        List<LocalGood> occurredEmptyDescription = lGoods.FindAll(i => (string.IsNullOrEmpty(i.Description)));
                        if (occurredEmptyDescription.Count > 0)
                        {
                            int ind = 0;

                            ind = lGoods.FindIndex(j => j.Equals(occurredEmptyDescription[0]));
                            MessageBox.Show(UILocals.MsgGoodDescriptionShouldNotBeEmpty, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            KeepConfigFormOpen(ind, 1);
                            return false;
                        }
                    }
                    index++;
                }//foreach.
            }

            //Keep form open if the goods grid is not correct
            if (IsGoodsGridCorrect)
                DialogResult = System.Windows.Forms.DialogResult.OK;
            else
                DialogResult = System.Windows.Forms.DialogResult.None; //stays here       

            //Re-enforce uniqueness
            if (ConfigurationHandle.HandleConfiguration.ShopData != null)
            {
                // Checks the goods stored for the current shop, by its ShopID, for repeated
                // descriptions and then for repeated IDs. Either one returns false, with the same
                // localized text used as both message and caption. Nothing here runs when ShopData
                // is null.
                if (EditableConfig.shopContainsDuplicateGoodDescriptions(ConfigurationHandle.HandleConfiguration.ShopData.ShopID))
                {
                    MessageBox.Show(UILocals.MsgGoodDescriptionAlreadyExisting, UILocals.MsgGoodDescriptionAlreadyExisting, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                if (EditableConfig.shopContainsDuplicateGoodIDs(ConfigurationHandle.HandleConfiguration.ShopData.ShopID))
                {
                    MessageBox.Show(UILocals.MsgGoodIDAlreadyExisting, UILocals.MsgGoodIDAlreadyExisting, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }

            //set update values for invoice
            if (invItem != null)
            {
                // The combined length of prefix, running number and suffix may be at most 16
                // characters, and the delimiter is not counted. Example: prefix AB, number 12345
                // and suffix X give 8 and pass, while 10 + 5 + 2 = 17 returns false at once.
                if ((tbInvoicePrefix.Text.Length + tbInvoiceNumber.Text.Length + tbInvoiceSuffix.Text.Length) > 16)
                {
                    MessageBox.Show(TalviTia.GripsNow.localization.Locals.MsgInvoicePrefixTooLong, TalviTia.GripsNow.localization.Locals.MsgInvoiceConfigCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                // invItem is only updated when it exists, and only after the length check passes.
                invItem.ShopId = shopId.ToString();
                invItem.Prefix = tbInvoicePrefix.Text;
                invItem.Suffix = tbInvoiceSuffix.Text;
                invItem.Delimiter = cbInvoiceDelimiter.Text;
                invItem.RunningNumber = int.Parse(tbInvoiceNumber.Text);
            }

            //set update values for input devices
            EditableConfig.InputDevice.CCReaderPort = cbMSRPort.Text.Equals(None) ? string.Empty : cbMSRPort.Text;
            // A reader port equal to None is stored as an empty string, and an empty baud rate box
            // defaults to 9600.
            EditableConfig.InputDevice.CCReaderBaudrate = cbMSRBaudrate.Text.Length == 0 ? "9600" : cbMSRBaudrate.Text;
            EditableConfig.InputDevice.PassportReaderTokenLookup = cbPassportReaderTokenLookup.Checked;

            //set values for printer
            EditableConfig.Printer.PdfComponent = cbPdfComponent.SelectedItem.ToString();  
            // One of two output modes is saved: a Windows printer name with the port cleared, or a
            // port with the printer name cleared. When neither radio button is checked, the last
            // else reports an invalid port.
            if (rbPrinter.Checked)
            {
                //check printer is a windows printer
                bool printerExists = false;
                // The name must match an installed printer exactly, case included, because
                // string.Equals is ordinal.
                foreach (string s in PrinterSettings.InstalledPrinters)
                {
                    if (cbPrinterName.Text.Equals(s))
                    {
                        printerExists = true;
                        break;
                    }
                }
                // The strDefaultPrinter entry is accepted only while the system reports a
                // non-empty default printer. It is then saved as strDefaultPrinter itself, not
                // resolved to the name of that default printer.
                bool defaultPrinter = cbPrinterName.Text.Equals(strDefaultPrinter) && (!string.IsNullOrEmpty(HandleGripsMXResult.GetDefaultPrinter()));
                if (defaultPrinter)
                {
                    printerExists = true;
                }
                //last chance to save the settings
                if (printerExists)
                {
                    EditableConfig.Printer.PrinterName = defaultPrinter ? strDefaultPrinter : cbPrinterName.Text;
                    EditableConfig.Printer.PortName = string.Empty;
                    // The printer type follows the first checked radio button in the order Epson,
                    // GDI, PCL, Star. When none is checked, an error is raised only if the local
                    // layout is used; otherwise PrinterType keeps its previous value.
                    if (rbEpson.Checked)
                    {
                        EditableConfig.Printer.PrinterType = PrinterType.Epson;
                    }
                    else if (rbGDI.Checked)
                    {
                        EditableConfig.Printer.PrinterType = PrinterType.GDI;
                    }
                    else if (rbPCL.Checked)
                    {
                        EditableConfig.Printer.PrinterType = PrinterType.PCL;
                    }
                    else if (tbStar.Checked)
                    {
                        EditableConfig.Printer.PrinterType = PrinterType.Star;
                    }
                    else if (cbUseLocalLayout.Checked)
                    {
                        outputFailed = true;
                        ErrorMsg.Show(TalviTia.GripsNow.localization.Locals.ExNoPrinterTypeSelected, TalviTia.GripsNow.localization.Locals.ExNoPrinterTypeSelectedDetail);
                    }
                }
                else
                {
                    ErrorMsg.Show(TalviTia.GripsNow.localization.Locals.ExNoValidPrinterSelected, TalviTia.GripsNow.localization.Locals.ExNoValidPrinterSelectedDetail);
                    outputFailed = true;
                }
            }
            else if (rbPort.Checked)
            {
                // check port exists
                bool portExists = false;
                // Serial port names are checked first. Only when none matches is WMI queried for
                // parallel ports, whose DeviceID must equal the chosen text.
                foreach (string s in SerialPort.GetPortNames())
                {
                    if (cbPrintPort.Text.Equals(s))
                    {
                        portExists = true;
                        break;
                    }
                }
                if (!portExists)
                {
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_ParallelPort");
                    foreach (ManagementObject Port in searcher.Get())
                    {
                        if (cbPrintPort.Text.Equals(Port["DeviceID"]))
                        {
                            portExists = true;
                            break;
                        }
                    }
                }
                // last chance to save the settings
                if (portExists)
                {
                    EditableConfig.Printer.PortName = cbPrintPort.Text;
                    EditableConfig.Printer.PrinterName = string.Empty;
                    // GDI is not offered for ports, matching cbPrintPort_SelectedIndexChanged,
                    // which disables rbGDI in port mode; the fallback rules are otherwise the same
                    // as for printers.
                    if (rbEpson.Checked)
                    {
                        EditableConfig.Printer.PrinterType = PrinterType.Epson;
                    }
                    else if (rbPCL.Checked)
                    {
                        EditableConfig.Printer.PrinterType = PrinterType.PCL;
                    }
                    else if (tbStar.Checked)
                    {
                        EditableConfig.Printer.PrinterType = PrinterType.Star;
                    }
                    else if (cbUseLocalLayout.Checked)
                    {
                        ErrorMsg.Show(TalviTia.GripsNow.localization.Locals.ExNoPrinterTypeSelected, TalviTia.GripsNow.localization.Locals.ExNoPrinterTypeSelectedDetail);
                        outputFailed = true;
                    }
                    // Serial settings are read only for ports whose name starts with COM. Baud
                    // rate and data bits must both parse as integers, or neither is saved. Parity
                    // and stop bits are parsed by enum name, ignoring case.
                    if (cbPrintPort.Text.StartsWith("COM"))
                    {
                        int parsedBaudRate = 0;
                        int parsedDataBits = 0;
                        if (!int.TryParse(BaudRate.Text, out parsedBaudRate) || !int.TryParse(DataBits.Text, out parsedDataBits))
                        {
                            ErrorMsg.Show(TalviTia.GripsNow.localization.Locals.ExNoValidCOMConfig, TalviTia.GripsNow.localization.Locals.ExNoValidPortSelectedDetail);
                            outputFailed = true;
                        }
                        else
                        {
                            EditableConfig.Printer.BaudRate = parsedBaudRate;
                            EditableConfig.Printer.DataBits = parsedDataBits;
                        }
                        EditableConfig.Printer.Parity = (Parity)Enum.Parse(typeof(Parity), cbParity.Text, true);
                        EditableConfig.Printer.StopBits = (StopBits)Enum.Parse(typeof(StopBits), cbStopBits.Text, true);
                    }
                }
                else
                {
                    ErrorMsg.Show(TalviTia.GripsNow.localization.Locals.ExNoValidPortSelected, TalviTia.GripsNow.localization.Locals.ExNoValidPortSelectedDetail);
                    outputFailed = true;
                }
            }
            else
            {
                // Reached when neither the printer option nor the port option is checked.
                ErrorMsg.Show(TalviTia.GripsNow.localization.Locals.ExNoValidPortSelected, TalviTia.GripsNow.localization.Locals.ExNoValidPortSelectedDetail);
                outputFailed = true;
            }

            //set value for local layout usage
            EditableConfig.UseLocalLayout = cbUseLocalLayout.Checked;

            //set proxy
            EditableConfig.innerConfig.proxyUseDefault = cbProxyDefault.Checked;
            // An empty proxy address is accepted. Otherwise it must be a well-formed URI, relative
            // or absolute, and an invalid one leaves the stored address unchanged.
            if (tbProxyIP.Text.Length == 0 || Uri.IsWellFormedUriString(tbProxyIP.Text, UriKind.RelativeOrAbsolute))
            {
                EditableConfig.innerConfig.proxyAddress = tbProxyIP.Text;
            }
            else
            {
                ErrorMsg.Show(TalviTia.GripsNow.localization.Locals.ExNoValidProxyAddress, TalviTia.GripsNow.localization.Locals.ExNoValidProxyAddressDetail);
                outputFailed = true;

            }
            int tmpPort = 0;
            // The port is stored as text; parsing into tmpPort only checks that it is an integer,
            // so 8080 passes and 80a fails. An empty port is allowed.
            if (tbProxyPort.Text.Length == 0 || int.TryParse(tbProxyPort.Text, out tmpPort))
            {
                EditableConfig.innerConfig.proxyPort = tbProxyPort.Text;
            }
            else
            {
                ErrorMsg.Show(TalviTia.GripsNow.localization.Locals.ExNoValidProxyPort, TalviTia.GripsNow.localization.Locals.ExNoValidProxyPortDetail);
                outputFailed = true;

            }
            // A new backend instance calls IsServerReachable, and any exception from creating or
            // calling it is reported as a proxy problem and marks the result failed.
            try
            {
                TalviTia.GripsNow.GripsNow backend = new TalviTia.GripsNow.GripsNow();
                backend.IsServerReachable();
            }
            catch
            {
                ErrorMsg.Show(TalviTia.GripsNow.localization.Locals.ExNoValidProxy, TalviTia.GripsNow.localization.Locals.ExNoValidProxyDetail);
                outputFailed = true;
            }
            // set update values
            String[] countryCodes = new String[lbCountryFavorits.Items.Count];
            // Country codes are taken in list order, so the order set by btnUp_Click and
            // btnDown_Click is the order saved to FavouriteCountryCodes further down.
            int i = 0;
            foreach (ICountry country in lbCountryFavorits.Items)
            {
                countryCodes[i] = country.CountryCode.ToString();
                i++;
            }
            //Shop property brandid
            if (EditableConfig.BrandID != null)
            {
                // BrandID and StoreID are checked only when the configuration defines them. An
                // invalid entry keeps the old value and turns its text box light pink, without a
                // message.
                if (EditableConfig.BrandID.IsValid(tbShopProperty_BrandID.Text))
                    EditableConfig.BrandID.Value = tbShopProperty_BrandID.Text;
                else
                {
                    outputFailed = true; tbShopProperty_BrandID.BackColor = Color.LightPink;
                }
            }
            //Shop property storeid
            if (EditableConfig.StoreID != null)
            {
                if (EditableConfig.StoreID.IsValid(tbShopProperty_StoreID.Text))
                    EditableConfig.StoreID.Value = tbShopProperty_StoreID.Text;
                else
                {
                    outputFailed = true; tbShopProperty_StoreID.BackColor = Color.LightPink;
                }
            }
            //POS server ip address
            EditableConfig.PosServer.Address = tbPOSServer_Address.Text;
            // The POS server address and port are stored as entered, without checks.
            EditableConfig.PosServer.Port = tbPOSServer_Port.Text;


            EditableConfig.FavouriteCountryCodes = countryCodes;
            // A contingency prefix longer than 11 characters fails validation without a message
            // and leaves the stored prefix unchanged; exactly 11 characters is still accepted.
            if (tbContingencyIssuingPrefix.Text.Length > 11)
            {
                outputFailed = true;
            }
            else
            {
                EditableConfig.ContingencyIssuingPrefix = tbContingencyIssuingPrefix.Text;
            }

            //Resart Properties
            ValidateRestartProperties();

            // ValidateRestartProperties has just run and writes its changes whatever the outcome,
            // and settings assigned before a failure also stay on EditableConfig.
            return !outputFailed;
        }

        /// <summary>
        /// Builds the duplicate-ID message by putting the ID text from column 0 of grid row ii into
        /// the {0} placeholder. The caption is that message with the space and ID removed, cut at
        /// its first period. Example: a template of the form 'A {0} B. C' with ID 7 gives the
        /// message 'A 7 B. C' and the caption 'A B'.
        /// </summary>
        private void DuplicateGoodID(int ii, out string duplicateErrMsg, out string headerTitle)
        {
            string goodID = string.Format("{0}", localGoodsGV.Rows[ii].Cells[0].EditedFormattedValue);

            duplicateErrMsg = UILocals.MsgGoodIDAlreadyExisting.Replace("{0}", goodID);
            headerTitle = duplicateErrMsg.Replace(" " + goodID, "").Split('.')[0];
        }

        /// <summary>
        /// Uses the same scheme for duplicate descriptions. The literal {0}({1}) in the template is
        /// replaced by the description from column 1 followed by the ID from column 0 in brackets,
        /// so the template must contain that exact sequence. Example: description Tea and ID 3 give
        /// Tea(3), and the caption drops ' Tea(3)' and everything from the first period.
        /// </summary>
        private void DuplicateGoodDescription(int ii, out string duplicateErrMsg, out string headerTitle)
        {
            string strGood = string.Format("{0}({1})", localGoodsGV.Rows[ii].Cells[1].EditedFormattedValue, localGoodsGV.Rows[ii].Cells[0].EditedFormattedValue);

            duplicateErrMsg = UILocals.MsgGoodDescriptionAlreadyExisting.Replace("{0}({1})", strGood);
            headerTitle = duplicateErrMsg.Replace(" " + strGood, "").Split('.')[0];
        }

        /// <summary>
        /// This method keeps the configuration form open even though validate and save is attempted on the form.
        /// </summary>
        /// <param name="ii">Row index of the good with empty good description or zero good id</param>
        /// <param name="cellCol">Column index of the goods grid that has the bad cell value</param>
        private void KeepConfigFormOpen(int ii, int cellCol)
        {
            //Do not save changes made if the configuration form is closed
            DialogResult = DialogResult.None;
            //Select the goods grid cell containing the offending data
            localGoodsGV.ClearSelection();
            // ii must be a valid row index of localGoodsGV. Clearing the selection first leaves
            // only the offending cell selected.
            localGoodsGV.Rows[ii].Cells[cellCol].Selected = true;
        }

        /// <summary>
        /// Opens a CountryPicker over the countries list. When it closes with OK and a country was
        /// chosen, that country is added to the end of the favourites unless one with the same
        /// CountryCode is already listed.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            CountryPicker cp = new CountryPicker(countries);
            if (cp.ShowDialog().Equals(DialogResult.OK))
            {
                if (cp.SelectedCountry != null)
                {
                    bool isAlreadyFav = false;
                    //first ensure that this item is not there already
                    foreach (ICountry country in lbCountryFavorits.Items)
                    {
                        if (country.CountryCode == cp.SelectedCountry.CountryCode)
                        {
                            isAlreadyFav = true;
                        }
                    }
                    //then ad it 
                    if (!isAlreadyFav)
                    {
                        lbCountryFavorits.Items.Add(cp.SelectedCountry);
                    }
                }
            }
        }

        private void lbCountryFavorits_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Deleting needs a selected favourite, and SelectedIndex is -1 when none is selected.
            btnDelete.Enabled = (lbCountryFavorits.SelectedIndex > -1);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Asks for confirmation, with the selected country's text filled into the localized
            // question; only Yes removes it.
            if (MessageBox.Show(string.Format(UILocals.MsgQuestionRemoveFromFavorit, lbCountryFavorits.SelectedItem.ToString()), UILocals.MsgCaptionQuestion, MessageBoxButtons.YesNo).Equals(DialogResult.Yes))
            {
                lbCountryFavorits.Items.Remove(lbCountryFavorits.SelectedItem);
            }
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            // The item at index 0 cannot move up. Example: the item at 2 is removed, reinserted at
            // 1 and reselected there, so the selection follows the moved item.
            if (lbCountryFavorits.SelectedIndex > 0)
            {
                int moveToIndex = lbCountryFavorits.SelectedIndex;
                object countryToMove = lbCountryFavorits.SelectedItem;
                lbCountryFavorits.Items.Remove(countryToMove);
                lbCountryFavorits.Items.Insert(--moveToIndex, countryToMove);
                lbCountryFavorits.SelectedIndex = moveToIndex;
            }
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            // The last item cannot move down, and -1 means nothing is selected. Example: in a list
            // of 3, the item at 0 is removed, reinserted at 1 and reselected.
            if (lbCountryFavorits.SelectedIndex > -1 && lbCountryFavorits.SelectedIndex < lbCountryFavorits.Items.Count - 1)
            {

                int moveToIndex = lbCountryFavorits.SelectedIndex;
                object countryToMove = lbCountryFavorits.SelectedItem;
                lbCountryFavorits.Items.Remove(countryToMove);
                lbCountryFavorits.Items.Insert(++moveToIndex, countryToMove);
                lbCountryFavorits.SelectedIndex = moveToIndex;
            }
        }

        private void cbUseLocalLayout_CheckedChanged(object sender, EventArgs e)
        {
            // tableLayoutPanel5 is enabled exactly while the local layout box is checked.
            if (cbUseLocalLayout.Checked)
            {
                tableLayoutPanel5.Enabled = true;
            }
            else
            {
                tableLayoutPanel5.Enabled = false;
            }
        }

        private void cbPrintPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The port combo and the serial settings are active only in port mode, and the serial
            // settings only for names starting with COM. The GDI type and the printer name are
            // active only outside port mode.
            cbPrintPort.Enabled = rbPort.Checked;
            ComPortSub(cbPrintPort.Text.StartsWith("COM") && rbPort.Checked);
            rbGDI.Enabled = !rbPort.Checked;
            cbPrinterName.Enabled = !rbPort.Checked;
        }

        /// <summary>
        /// Enables or disables the four serial settings together.
        /// </summary>
        private void ComPortSub(bool enabled)
        {
            BaudRate.Enabled = enabled;
            DataBits.Enabled = enabled;
            cbParity.Enabled = enabled;
            cbStopBits.Enabled = enabled;
        }

        private void cbInvoiceDelimiter_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void InvoiceConfig_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Adds a new good row only after the current last row has a non-zero ID and a description;
        /// otherwise it warns and selects the offending cell. The new row's VAT combo starts at the
        /// first entry of vatRates, and its ID cell is selected.
        /// </summary>
        private void goodButton_Click(object sender, EventArgs e)
        {
            //check if the last row is empty, before you start anything else
            if (localGoodsGV.Rows.Count > 0 && !object.Equals(localGoodsGV.Rows[localGoodsGV.Rows.Count - 1], null))
            {
                // Column 0 holds the good ID and is read back as text and parsed; column 1 holds
                // the description. CausesValidation is switched off before each warning.
                if (int.Parse(localGoodsGV.Rows[localGoodsGV.Rows.Count - 1].Cells[0].Value.ToString()) == 0)
                {
                    localGoodsGV.CausesValidation = false;
                    MessageBox.Show(UILocals.MsgGoodIDShouldNotBeZero, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    KeepConfigFormOpen(localGoodsGV.Rows.Count - 1, 0);
                    return;
                }
                else if (string.IsNullOrEmpty(localGoodsGV.Rows[localGoodsGV.Rows.Count - 1].Cells[1].Value as string))
                {
                    localGoodsGV.CausesValidation = false;
                    MessageBox.Show(UILocals.MsgGoodDescriptionShouldNotBeEmpty, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    KeepConfigFormOpen(localGoodsGV.Rows.Count - 1, 1);
                    return;
                }
            }


            //add a new row to the goods grid

            ((BindingSource)localGoodsGV.DataSource).AddNew();
            //set combobox value to be the first item on VAT combo box items
            DataGridViewComboBoxCell dcbc = localGoodsGV["VatEnumID", localGoodsGV.Rows.Count - 1] as DataGridViewComboBoxCell;
            // The new row is the last grid row, so its VatEnumID cell is looked up there. The
            // default is set only when that cell is a combo cell with items.
            if (dcbc != null && dcbc.Items.Count > 0)
            {

                dcbc.Value = vatRates[0].VatEnumID;
            }
            //clear cell mask and select
            localGoodsGV.ClearSelection();
            localGoodsGV.Rows[localGoodsGV.Rows.Count - 1].Cells[0].Selected = true;
        }

        /// <summary>
        /// Fills the language box from a comma-separated localized list, trimming each entry.
        /// SelectCurrentLanguage and MapSelectedLanguage later find entries by a two-letter code in
        /// brackets, such as (de).
        /// </summary>
        private void PopulateLanguages()
        {
            cbLanguage.Items.Clear();
            string[] languageTexts = UILocals.ConfigurationLanguagesList.Split(',');
            foreach (string lang in languageTexts)
            {
                cbLanguage.Items.Add(lang.Trim());
            }
        }

        /// <summary>
        /// Selects the language entry that matches the configured culture, or the current UI
        /// culture when the configured one is empty or 2 characters or fewer. Only the first two
        /// letters are used: de-DE gives de, which selects the first entry containing (de) and
        /// hides the restart warning. With no match nothing is selected, and any exception is
        /// swallowed.
        /// </summary>
        private void SelectCurrentLanguage()
        {
            try
            {
                string appCulture = string.Empty;

                if (!string.IsNullOrEmpty(EditableConfig.innerConfig.UsedAppCulture) && EditableConfig.innerConfig.UsedAppCulture.Length > 2)
                    appCulture = EditableConfig.innerConfig.UsedAppCulture.Substring(0, 2);
                else
                    appCulture = Thread.CurrentThread.CurrentUICulture.Name.Substring(0, 2);

                for (int i = 0; i < cbLanguage.Items.Count; i++)
                {
                    var lang = cbLanguage.Items[i].ToString();
                    if (lang.Contains("(" + appCulture + ")"))
                    {
                        cbLanguage.SelectedIndex = i;
                        lRestartWarning.Visible = false;
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        /// <summary>
        /// Maps the selected entry to a full culture name by the two-letter code in brackets,
        /// checked in a fixed order where the first match wins. Example: an entry containing (zh)
        /// gives zh-SG. No selection or an unknown code gives an empty string, which callers treat
        /// as no language change.
        /// </summary>
        private string MapSelectedLanguage()
        {
            if (cbLanguage.SelectedItem == null)
            {
                return "";
            }
            string language = cbLanguage.SelectedItem.ToString();
            if (language.Contains("(en)"))
            {
                return "en-US";
            }
            if (language.Contains("(de)"))
            {
                return "de-DE";
            }
            if (language.Contains("(fi)"))
            {
                return "fi-FI";
            }
            if (language.Contains("(fr)"))
            {
                return "fr-FR";
            }
            if (language.Contains("(it)"))
            {
                return "it-IT";
            }
            if (language.Contains("(ja)"))
            {
                return "ja-JP";
            }
            if (language.Contains("(ko)"))
            {
                return "ko-KR";
            }
            if (language.Contains("(pl)"))
            {
                return "pl-PL";
            }
            if (language.Contains("(zh)"))
            {
                return "zh-SG";
            }
            if (language.Contains("(pt)"))
            {
                return "pt-PT";
            }
            if (language.Contains("(tr)"))
            {
                return "tr-TR";
            }
            return "";
        }

        /// <summary>
        /// Reports whether the form differs from the running state in a setting that needs a
        /// restart. That means a mapped language that differs, ignoring case, from the current UI
        /// culture name, or a changed detail description checkbox. It drives only the restart
        /// warning and stores nothing.
        /// </summary>
        private bool RestartPropertiesChanged()
        {
            // Application language.
            string appLanguage = MapSelectedLanguage();
            if (!string.IsNullOrEmpty(appLanguage)
                && !appLanguage.Equals(System.Threading.Thread.CurrentThread.CurrentUICulture.Name
                    , StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
            // Show details chechbox.
            if (EditableConfig.DetailDescriptionVisible != chkDetailDescriptionVisible.Checked)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Stores the restart-relevant settings and sets innerConfig.Restart for each one that
        /// changed. New credentials reset ShopId and DeskId to 0 and request a desk config reload.
        /// Without a credential change, a changed or unset DeleteConfirmation is stored, and when
        /// it is unchanged reloadDeskConfig is cleared.
        /// </summary>
        private void ValidateRestartProperties()
        {
            string language = MapSelectedLanguage();
            if (!string.IsNullOrEmpty(language)
                && !language.Equals(Thread.CurrentThread.CurrentUICulture.Name
                    , StringComparison.CurrentCultureIgnoreCase))
            {
                EditableConfig.innerConfig.UsedAppCulture = language;
                EditableConfig.innerConfig.Restart = true;
            }
            if (EditableConfig.DetailDescriptionVisible != chkDetailDescriptionVisible.Checked)
            {
                EditableConfig.DetailDescriptionVisible = chkDetailDescriptionVisible.Checked;
                EditableConfig.innerConfig.Restart = true;
            }
            if (EditableConfig.Username != tbUsername.Text ||
                EditableConfig.Password != tbPassword.Text)
            {
                EditableConfig.Username = tbUsername.Text;
                EditableConfig.Password = tbPassword.Text;
                EditableConfig.ShopId = 0;
                EditableConfig.DeskId = 0;
                EditableConfig.innerConfig.Restart = true;
                this.reloadDeskConfig = true;
            }
            else
            {
                bool? isConfirmationDelReqd = EditableConfig.DeleteConfirmation;
                // For a nullable bool, a null stored value compares unequal to either checkbox
                // state, so an unset value is always written and triggers a restart.
                if (isConfirmationDelReqd != chkConfirmDeletePrompt.Checked || (!isConfirmationDelReqd.HasValue))
                {
                    EditableConfig.DeleteConfirmation = chkConfirmDeletePrompt.Checked;
                    EditableConfig.innerConfig.Restart = true;
                }
                else
                {
                    this.reloadDeskConfig = false;
                }
            }
        }

        private void cbLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shows the restart warning whenever the selected language differs from the running UI
            // culture or the detail checkbox has changed.
            lRestartWarning.Visible = RestartPropertiesChanged();
        }

        //Mark the selected good as the default good
        private void SaveDefaultSelection()
        {
            //Set all goods to default state
            foreach (LocalGood good in lGoods)
            {
                // All flags are cleared first, so at most one good is default afterwards. If the
                // default combo has no LocalGood selected, no good is default.
                if (good.IsDefault)
                {
                    good.IsDefault = false;
                }
            }

            //Set selected good to default good
            LocalGood defaultGood = cbDefaultGood.SelectedItem as LocalGood;
            if (!object.Equals(defaultGood, null))
            {
                defaultGood.IsDefault = true;
            }
        }
    }
}
