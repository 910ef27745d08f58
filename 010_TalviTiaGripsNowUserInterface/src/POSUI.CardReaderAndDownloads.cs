/*
 * Drives the magnetic-stripe card reader and several configuration downloads for the point-of-sale
 * form. StartMsr creates the CCReader from the input configuration. When no port is configured, it
 * asks the Prolific port scanner for one and writes the found port into both inputConfig and the
 * ccreaderport field. btnResetMSR_Click later reuses those fields and the same reader object to
 * reconnect. Each download handler shows a loading splash, runs a loader, resets the form and
 * returns the status to ready.
 */
using System;
using System.Diagnostics;
using System.Resources;
using System.Windows.Forms;
using CyroNia.common;
using TalviTia.GripsNow.Input;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.UserInterface.Controls;

namespace TalviTia.GripsNow.UserInterface
{
	public partial class POSUI : Form
	{
        /// <summary>
        /// Passes the selected shop's country code to the detailed amounts block and hands the
        /// computed totals to the refund amounts; SelectedShop and its ShopInformation must already
        /// be set.
        /// </summary>
        private void CalcVatOff()
		{
			int shopCountryCode = this.SelectedShop.ShopInformation.ShopCountryCode;
			this.refundAmounts.SetClientCalcValues(this.detailedAmountsBlock.CalcTotalAmounts(shopCountryCode));
		}



        
        private void StartMsr()
        {

            // The passport reader is initialised before the card reader is created.
            InitPassportReader();

            // The reader object and its event handler exist even if no port is found, so the reset
            // button later has an object to call ReConnect on.
            ccreader = new CCReader(inputConfig.CCReaderPort, inputConfig.CCReaderBaudrate);
            ccreader.CreditCardInserted += ccreader_CreditCardInserted;

            // Snapshot of the configured port and baud rate; the reset handler compares and
            // reconnects with these fields.
            ccreaderport = inputConfig.CCReaderPort;
            ccreaderbaudrate = inputConfig.CCReaderBaudrate;

            ProlificPortScanner scanner = null;
            try
            {
                // Auto-detection only runs when the configuration has no port; a configured port
                // is connected directly below.
                if (String.IsNullOrEmpty(inputConfig.CCReaderPort))
                {
                   scanner = new ProlificPortScanner();
                    if (scanner.ProlificDriverInstalled())
                    {
                        string port = scanner.GetProlificComPort();
                        if (String.IsNullOrEmpty(port))
                        {
                            // An empty scan result with no known port is treated as no reader
                            // installed, and startup continues without a message.
                            if (String.IsNullOrEmpty(ccreaderport))
                            {
                                // No MSR card reader installed
                            }
                            else
                                throw new ApplicationException("MSR reader not found");
                        }
                        else
                        {
                            // The user is told about the port change before the stored value is
                            // replaced.
                            if (!port.Equals(ccreaderport))
                            {
                                MessageBox.Show(this, String.Format(UILocals.MsgMSRPortChanged, ccreaderport, port), UILocals.MsgCaptionInformation, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            ccreaderport = port;
                            // Writing back to inputConfig makes later reads of the configuration
                            // see the detected port.
                            inputConfig.CCReaderPort = port;  // set port to the found one

                            ccreader.Connect();
                        }
                    }
                }
                else
                {
                    ccreader.Connect();
                }
            }
            catch (Exception ex)
            {
                ex.ToString();

                // Any scan or connect failure lands here; an empty port is shown as the localized
                // placeholder, so the text reads like placeholder:baudrate or port:baudrate.
                string portback = (String.IsNullOrEmpty(inputConfig.CCReaderPort)) ? UILocals.MsgMSREmptyPort : inputConfig.CCReaderPort;

                DialogResult dr = MessageBox.Show(this, String.Format(UILocals.MsgQuestionMSRError, portback + ":" + inputConfig.CCReaderBaudrate), UILocals.MsgCaptionQuestion, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                // Answering No exits the application; Yes continues without a connected reader.
                if (dr.Equals(DialogResult.No))
                {
                    Application.Exit();
                }

            }
            finally
            {
                scanner = null;
            }

        }

        private void btnResetMSR_Click(object sender, EventArgs e)
        {
            // The button stays disabled while the reset runs; the finally block re-enables it on
            // every path, including the early return when the driver is missing.
            btnResetMSR.Enabled = false;

            ProlificPortScanner scanner = null;
            try
            {
                scanner = new ProlificPortScanner();
                if (!scanner.ProlificDriverInstalled())
                {
                    MessageBox.Show(UILocals.MsgMSRDriverNotFound, "Reset MSR", MessageBoxButtons.OK);
                    return;
                }
                // Turns a null port into an empty string so the Equals call on ccreaderport
                // further down cannot hit a null reference.
                if (String.IsNullOrEmpty(ccreaderport))
                {
                    ccreaderport = "";
                }
                string port = scanner.GetProlificComPort();
                if (!String.IsNullOrEmpty(port) )
                {
                    // If the scanned port matches the stored one, the reader is disconnected and
                    // reconnected with the stored settings.
                    if (!String.IsNullOrEmpty( ccreaderport) && port.Equals(ccreaderport))
                    {
                        ccreader.Disconnect();
                        ccreader.ReConnect(ccreaderport, ccreaderbaudrate);

                        State();
                    }
                    else
                    {
                        // Otherwise it reconnects on the scanned port and, if the port changed,
                        // updates the configuration and field and informs the user.
                        ccreader.ReConnect(port, ccreaderbaudrate);

                        if (!ccreaderport.Equals(port))
                        {
                            inputConfig.CCReaderPort = port;
                            MessageBox.Show(this, String.Format(UILocals.MsgMSRPortChanged, ccreaderport, port), UILocals.MsgCaptionInformation, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            ccreaderport = port;
                        }
                        State();
                    }
                }
                else
                {
                    // The driver is present but the scan returned no port.
                    MessageBox.Show(UILocals.MsgMSRError);
                }

            }
            catch (Exception ex)
            {
                ex.ToString();
                MessageBox.Show(string.Format(UILocals.MsgMSRError2, ex.Message));
            }
            finally
            {
                btnResetMSR.Enabled = true;
                scanner = null;
            }
        }

        private void CCReaderTimer_Tick(object sender, EventArgs e)
        {
            // The timer stops itself on its first tick and does nothing else.
            CCReaderTimer.Stop();
        }
        
        

		private void pictureBox1_Click(object sender, EventArgs e)
		{
            // Only with a debugger attached, this simulates a card insertion with a fixed token
            // and name through the same handler a real insertion uses.
            if (Debugger.IsAttached)
			{
				TokenDisplayType tokenDisplayType = new TokenDisplayType("5189880000000007");
				tokenDisplayType.FirstName = "Max";
				tokenDisplayType.LastName = "MusterMann";

				this.HandleCreditCardInsertedOnUiThread(this, new CreditCardInsertedEventArgs(tokenDisplayType));
			}
		}

        private void cmdGetDeskConfig_Click(object sender, EventArgs e)
        {
            // Returns without downloading when no shop or shop information is available, because
            // the loader needs it.
            if (this.serviceBlock == null || this.serviceBlock.SelectedShop == null || this.serviceBlock.SelectedShop.ShopInformation == null)
            {
                return;
            }
            Splasher.Show(typeof(LoadingForm), this);
            Splasher.Status = UILocals.StateDownloadDeskConfig;
            this.State(UILocals.StateDownloadDeskConfig);
            // Order matters: load first, then reset the form, then raise the shop-changed event so
            // dependents refresh from the new configuration.
            this.LoadDeskConfig(sender, this.serviceBlock.SelectedShop.ShopInformation, true);
            this.resetForm();
            this.serviceBlock.TriggerShopChanged();
            this.State(UILocals.StateReady);
            Splasher.Close();
        }

        private void cmdGetGlobalConfig_Click(object sender, EventArgs e)
        {
            Splasher.Show(typeof(LoadingForm), this);
            Splasher.Status = UILocals.StateDownloadGlobalConfig;
            this.State(UILocals.StateDownloadGlobalConfig);
            this.GetGlobalConfiguration(sender, new GenericEventArgs());
            this.resetForm();
            this.serviceBlock.TriggerShopChanged();
            this.State(UILocals.StateReady);
            Splasher.Close();
        }

        private void cmdGetTred_Click(object sender, EventArgs e)
        {
            Splasher.Show(typeof(LoadingForm), this);
            Splasher.Status = UILocals.StateDownloadTredConfig;
            this.State(UILocals.StateDownloadTredConfig);
            // Unlike the desk and global downloads, this one does not raise the shop-changed
            // event.
            this.GetTredConfiguration(sender, new GenericEventArgs());
            this.resetForm();
            this.State(UILocals.StateReady);
            Splasher.Close();
        }

        private void cmdGetBlockedCountries_Click(object sender, EventArgs e)
        {
            if (this.serviceBlock == null || this.serviceBlock.SelectedShop == null || this.serviceBlock.SelectedShop.ShopInformation == null)
            {
                return;
            }
            Splasher.Show(typeof(LoadingForm), this);
            Splasher.Status = UILocals.StateDownloadBlockedCountries;
            this.State(UILocals.StateDownloadBlockedCountries);
            // The request carries only the selected shop's information; the event args themselves
            // are constructed with null.
            var e2 = new ChequeRequestEventArgs(null)
            {
                ChequeRequest = new ChequeRequest
                {
                    ShopInfoI = this.serviceBlock.SelectedShop.GetShopInfo()
                }
            };
            // The returned list replaces the form's blockedCountries field.
            this.blockedCountries = this.GetBlockedCountriesManual(sender, e2);
            this.resetForm();
            this.State(UILocals.StateReady);
            Splasher.Close();
        }

        #region Aufgeräumter Code

        /// <summary>
        /// Bereinigung aller verwendeten Ressourcen.
        /// </summary>
        /// <param name="disposing"><c>true</c> Wenn verwaltete Ressourcen freigegeben werden sollen, andernfalls <c>false</c>.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
