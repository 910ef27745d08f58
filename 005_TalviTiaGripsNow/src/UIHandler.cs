/*
 * Runs the point-of-sale client's startup and routes each user action to the back end. A start
 * handler runs the login step first. Only if login passes or is not configured does it build the
 * main form: pick a workstation, check credentials, load desk info and UI options, then create the
 * form and wire every event. Later, each form event lands in one of the sink methods here. These
 * call the GripsNow service or the configuration helpers, rewrite receipt numbers for country code
 * 410, and print or open what comes back. The last printed cheque is kept in fields so that a
 * reprint can reuse it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using CyroNia.common.tfs;
using CyroNia.Library.Rounding;
using log4net;
using TalviTia.GripsNow.ConfigurationHandle;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.localization;
using TalviTia.GripsNow.Log;
using TalviTia.GripsNow.Print;
using TalviTia.GripsNow.SocketClient;
using TalviTia.GripsNow.SocketClient.Utils;
using TalviTia.GripsNow.UserInterface;
using TalviTia.GripsNow.UserInterface.Controls;
using TalviTia.GripsNow.UserInterface.DisplayOptions;
using ChequeRequest = TalviTia.GripsNow.Interfaces.ChequeRequest;
using ConsolidateChequeRequestEventArgs = TalviTia.GripsNow.UserInterface.ConsolidateChequeRequestEventArgs;
using ReissueRequestEventArgs = TalviTia.GripsNow.UserInterface.ReissueRequestEventArgs;
using VoidRequestEventArgs = TalviTia.GripsNow.UserInterface.VoidRequestEventArgs;
using Cheque = TalviTia.GripsNow.Interfaces.Cheque;
using Configuration = TalviTia.GripsNow.UserInterface.Configuration;

namespace TalviTia.GripsNow
{
  using Amounts = CyroNia.common.tfs.Amount;
  using GripsNowRounding = CyroNia.Library.Rounding;
  using GripsNowRoundingEngine = CyroNia.Library.Rounding.IRoundingEngine;
  using GripsNowRoundingEngineFactory = CyroNia.Library.Rounding.RoundingRuleEngineFactory;
  using Receipt = CyroNia.Library.Rounding.Receipt;
  using PurchaseItem = CyroNia.Library.Rounding.PurchaseItem;
  using RoundingRuleSet = CyroNia.Library.Rounding.RoundingRuleSet;

  #region UIHandler

  /// <summary>
  /// Owns the login form, the main form and the service objects they share. Fields set during
  /// startup (options, server invoker, service, cheque request) are read by the event sinks
  /// afterwards.
  /// </summary>
  public class UIHandler
  {
    private const char delimiter = ';';

    /// <summary>
    /// One logger per type, named after the declaring class found by reflection.
    /// </summary>
    private static readonly ILog logger = Logging.InitLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    /// <summary>
    /// The cheque request passed to the main form's constructor, to LoadSettings and to LoadToken.
    /// </summary>
    private IChequeRequest cr;
    private POSUI PosUI;
    /// <summary>
    /// Starts true, so a setup without server login goes straight to the main form. StartLoginUI
    /// sets it false, and only a successful login request sets it back to true.
    /// </summary>
    private bool LoginPassedOrSuppressed = true;

    private IReIssueRequest reissueRequest;
    private GripsNow gripsNow;
    private IMimeObject mimeObject;
    /// <summary>
    /// The last cheque issued, reissued, amended or consolidated in local-layout mode. Reprint
    /// sends it to the printer again, so each new result replaces the one a reprint would produce.
    /// </summary>
    private ICheque printCheque;
    /// <summary>
    /// Loaded either by the login path or lazily by StartUI. Its digit limits and culture drive
    /// rounding, number entry and language.
    /// </summary>
    private UIOptions _uiOptions;
    private LoginUI LoginUI;
    /// <summary>
    /// Created by the login path with the login address. Receipt search reuses it by switching its
    /// base address, or creates it if login never ran.
    /// </summary>
    private POSServerInvoker POSServerInvoker;

    /// <summary>
    /// Shows the splash screen and runs the login step. If login passed or was suppressed, it
    /// creates a fresh service and cheque request and builds the main form. It returns null when
    /// the user cancelled or the login did not pass.
    /// </summary>
    public Form StartHandler()
    {
      Splasher.Show(typeof(LoadingForm), LoginUI);
      Splasher.Status = Locals.LoadingStartUI;
      
      StartLoginUI();

      if (LoginPassedOrSuppressed)
      {
        gripsNow = new GripsNow();
        cr = new ChequeRequest();

        Splasher.Show(typeof(LoadingForm), PosUI);
        Splasher.Status = Locals.LoadingConnection;

        return StartUI();
      }

      return null;
    }

    /// <summary>
    /// Same sequence as the parameterless overload, but uses the caller's service and cheque
    /// request instead of new ones. They are stored only after login succeeds, so a failed login
    /// leaves the fields unchanged.
    /// </summary>
    public Form StartHandler(GripsNow gn, IChequeRequest cr)
    {
      Splasher.Show(typeof(LoadingForm), LoginUI);
      Splasher.Status = Locals.LoadingStartUI;

      StartLoginUI();

      if (LoginPassedOrSuppressed)
      {
        this.gripsNow = gn;
        this.cr = cr;

        Splasher.Show(typeof(LoadingForm), PosUI);
        Splasher.Status = Locals.LoadingConnection;

        return StartUI();
      }

      return null;
    }

    /// <summary>
    /// Hands the server's error text back to the caller unchanged.
    /// </summary>
    private string ConnectSocket_ServerErrorReceived(object sender, ConnectSocket.ServerErrorRequestArgs e)
    {
      return e.Message;
    }

    /// <summary>
    /// Builds the main form, and the order of steps matters. The workstation must be chosen and
    /// credentials must exist before desk info can be fetched. Desk info supplies the country for
    /// the downloaded data, the goods and the VAT rates for the form. If the server cannot be
    /// reached, only a bare configuration dialog is shown and the returned form is whatever PosUI
    /// already held. Any exception closes the splash and is rethrown to the caller.
    /// </summary>
    public Form StartUI()
    {
      try
      {
        SelectWorkStation();

        ShowConfigDialogueWhenNoShop();

        IDeskInfo deskInfo;

        // Everything in this branch needs the server. The else branch below is the offline
        // fallback.
        if (gripsNow.IsServerReachable())
        {
          deskInfo = null;

          // fetch the desk information
          try
          {
            // A failure here is treated as bad credentials. The user re-enters them and the fetch
            // is retried once. A second failure is not caught here and ends in the outer handler.
            deskInfo = HandleConfiguration.GetDeskInfo();
          }
          catch (Exception ex)
          {
            ErrorMsg.Show(ex);

            ShowConfigDialogueWhenWrongCred();

            deskInfo = HandleConfiguration.GetDeskInfo();
          }

          // with the country, reload all Country specific file names
          GripsNowProperties.DownloadCountrySpecificData(deskInfo);

          Splasher.Status = Locals.LoadingUIOptions;

          // Non-null when StartLoginUI has already read the options file, so the file is read only
          // once per start.
          if (_uiOptions == null)
          {
            var uioptionspath = GripsNowProperties.PosUIOptions;
            _uiOptions = UIOptions.DeserializeFromFile(uioptionspath);
          }

          Splasher.Status = Locals.LoadingConfigUpdate;

          // create the Configuration dialog
          var configDlg = new Configuration(deskInfo.Countries,
                                         -1, // -1 just means: search for .InvoiceNoVisible
                                         false,
                                         deskInfo.VATRates, false, _uiOptions.ThresholdGoodDetailDescriptionMandatorySpecified, PosUI);

          // Applies the culture from the saved configuration before the form is created, so the
          // form's texts load in that language.
          SetCurrentCulture();

          // If there are any data saved in Config.Xml for Goods, load them and update the Deskinfo
          TalviTia.GripsNow.Interfaces.Data.IGood[] goods = EditableConfig.getGoodsForShopID(deskInfo.ShopData.ShopID);
          // Goods saved locally for this shop replace the server's list only when at least one
          // exists. An empty or missing local list keeps the server's goods.
          if (goods != null && goods.GetLength(0) > 0)
            deskInfo.Goods = new List<IGood>(goods);

          deskInfo.DetailDescriptionVisible = EditableConfig.DetailDescriptionVisible;
         
            // Per-workstation values the form needs at construction. The child shop id is turned
            // into a string here.
            var arguments = new PosuiDynamicArguments
            {
                WorkStationChildShopId = EditableConfig.ChildShopId.ToString(),
                ContingencyIssuingPrefix = EditableConfig.ContingencyIssuingPrefix,
                PortOfEntry = _uiOptions.PortOfEntry,
                StatusOfResidence = _uiOptions.StatusOfResidence
            };

            // A new form is created on every StartUI call. All event handlers below must be
            // attached to this instance, or its requests go nowhere.
            PosUI = new POSUI(GetConnectionInfo(), deskInfo, EditableConfig.FavouriteCountryCodes,
                          EditableConfig.InputDevice, EditableConfig.Invoice, cr, arguments);

            //Qty-based logic
            ReloadUnitGrossAmountHeaderText(deskInfo);
            PosUI.GripsMXReportsUrl = GripsNowProperties.GripsMXReportsUrl;
            
            PosUI.KRShopName = EditableConfig.ReceiptNumberConfiguration;

          // Each form event maps one to one onto a sink in the POSUiEventSinks region. Handlers
          // that return values (totals, tourists, search results) answer the form synchronously.
          PosUI.IssueRenderedChequeRequest += PosUI_IssueRenderedChequeRequest;
          PosUI.ReissueRenderedChequeRequest += PosUI_ReissueRenderedChequeRequest;
          PosUI.VoidRequest += PosUI_VoidRequest;
          PosUI.ReprintCheque += PosUI_ReprintCheque;
          PosUI.SearchTransaktion1205 += PosUI_SearchTransaktion1205;
          PosUI.GetTransaktion += PosUI_GetTransaktion;
          PosUI.AmendChequeRenderedRequest += PosUI_AmendChequeRenderedRequest;
          PosUI.ConsolidateChequeRequest += PosUI_ConsolidateChequeRequest;
          PosUI.ReissueChequeRequest += PosUI_ReissueChequeRequest;
          PosUI.ConfirmationRequest += PosUI_ConfirmationRequest;
          PosUI.GetTotals += PosUI_GetTotals;
          PosUI.GetClientAmounts += PosUI_GetClientAmounts;
          PosUI.ChangeConfiguration += PosUI_ChangeConfiguration;
          PosUI.SaveConfiguration += PosUI_SaveConfiguration;
          PosUI.GetBlockedCountries += PosUI_GetBlockedCountries;
            PosUI.GetBlockedCountriesManual += PosUI_GetBlockedCountriesManual;
          PosUI.IsTouristElegible += PosUI_IsTouristElegible;
          PosUI.GetTourist += PosUI_GetTourist;
          PosUI.GetDeskConfiguration += PosUI_GetConfiguration;
          PosUI.GetGlobalConfiguration += PosUI_GetGlobalConfiguration;
          PosUI.GetTredConfiguration += PosUI_GetTredConfiguration;
            PosUI.GetReceiptSearchResult += PosUI_GetReceiptSearchResult;
            // BrandID and StoreID, and only those that have a value, for the form's configuration
            // selection.
            PosUI.EditableConfigValues = GetEditableConfigValuesForCTB();

          // import the blocked countries
          PosUI.BlockedCountries = HandleConfiguration.BlockedCountries;

          // The form's options are set before LoadSettings so that the loaded blocks see the
          // culture, wizard style and digit limits. The digit limits are static on NumericEdit and
          // affect every numeric field.
          if (!Equals(_uiOptions, null))
          {
            PosUI.UsedAppCulture = _uiOptions.UsedAppCulture;
            PosUI.ShowOptionalFields = _uiOptions.UseShopAssistantBehaviorForOptionalFields;
            PosUI.UseWizardStyle = _uiOptions.UseWizardStyle;
            PosUI.DoRealTimeCalculation = _uiOptions.DoRealTimeCalculation;
            NumericEdit.MaxDigitsBeforeDecimalPoint = _uiOptions.MaxDigitsBeforeDecimalPoint;
            NumericEdit.MaxDigitsAfterDecimalPoint = _uiOptions.MaxDigitsAfterDecimalPoint;

            PosUI.LoadSettings(HandleConfiguration.LogicalBlocks, _uiOptions, this.cr);
          }

            // The configuration dialog built above is shown only when no printer is configured
            // yet. Otherwise it is discarded unused.
            if (!EditableConfig.IsPrinterSet)
          {
            configDlg.Activate();
            configDlg.ShowDialog();
          }
          
          Splasher.Status = Locals.LoadingStartUI;
          // Last step of a normal start: the form loads its token from the same cheque request it
          // was given.
          PosUI.LoadToken(cr);
        }
        else
        {
          // Offline path: a configuration dialog with no countries or VAT rates, so the user can
          // change connection settings.
          Splasher.Close();
          var configDlg = new Configuration(null, -1, false, null, false, false, PosUI);
          configDlg.ShowDialog();
        }
      }
      catch (Exception e)
      {
        // The exception text is not used. The splash is closed so the failure is not hidden behind
        // it, and the original exception goes on unchanged.
        e.ToString();
        Splasher.Close();
        throw;
      }

      return PosUI;
    }

    /// <summary>
    /// use case) configuration changed
    /// </summary>
    public void ReloadUnitGrossAmountHeaderText(IDeskInfo deskInfo)
    {
        // Applies only to shop country code 702; other countries keep the default header. A
        // missing quantity basis is defaulted to "Line" and saved into the editable config. With
        // "Line" the gross column header becomes "Line " plus the localized name; with "Unit" it
        // is the plain name. Any other value leaves the header as it was. PosUI must already
        // exist.
        if (deskInfo.ShopData.ShopCountryCode == 702)
        {
            var detailedAmounts = PosUI.detailedAmountsBlock;

            if (Equals(EditableConfig.QuantityBaseType, null))
            {
                EditableConfig.QuantityBaseType = "Line";
            }

            PosUI.QuantityBaseType = EditableConfig.QuantityBaseType;
            PosUI.isQuantityBaseEnabled = true;


            if (EditableConfig.QuantityBaseType == "Line")
            {
                detailedAmounts.RenamecolGrossAmountHeaderText = PosUI.QuantityBaseType + " " + UILocals.colGrossAmount;
                
            }
            else if(EditableConfig.QuantityBaseType == "Unit")
            {
                detailedAmounts.RenamecolGrossAmountHeaderText = UILocals.colGrossAmount;
            }
        }
    }

    /// <summary>
    /// Empty or null names are ignored, so a cleared setting never blanks the name the form already
    /// shows.
    /// </summary>
    public void ReloadKrShop(string strkrShopName)
    {
        //There is loading of krShopName first time when looping into Configuration ShowDialog(), this method is only for reloading when save config in PosUI
        if (!String.IsNullOrEmpty(strkrShopName))
        {
            PosUI.krShopName = strkrShopName;
        }
    }
    /// <summary>
    /// Uses "none" as the marker for missing credentials. The UI culture is set first so the dialog
    /// appears in the configured language. On OK, it fetches desk info with the new credentials and
    /// stores its desk and shop ids. It also clears the restart flag and saves. Any other dialog
    /// result ends the process with exit code 0.
    /// </summary>
    public void ShowConfigDialogueWhenNoShop()
    {
        Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(EditableConfig.innerConfig.UsedAppCulture);

        if (EditableConfig.Username == "none" || EditableConfig.Password == "none")
        {
            Splasher.Close();
          var configDlg = new Configuration(null, -1, false, null, false, false, PosUI);
          
            configDlg.EnableUserCredentialInput();
            DialogResult dlgRes = configDlg.ShowDialog();

            if (dlgRes == DialogResult.OK)
            {

                Splasher.Show(typeof(LoadingForm), LoginUI);
                Splasher.Status = Locals.LoadingStartUI;
                IDeskInfo deskInfo = HandleConfiguration.GetDeskInfo();

                EditableConfig.innerConfig.Restart = false;

                EditableConfig.DeskId = deskInfo.ShopData.DeskID;
                EditableConfig.ShopId = deskInfo.ShopData.ShopID;
                
                EditableConfig.saveConfig();

            }
            else
            {
               Environment.Exit(0);
            }
        }
    }

    /// <summary>
    /// Same flow as the no-shop case but without clearing the restart flag. It is used after a
    /// desk-info fetch or login setup has failed. Cancelling ends the process with exit code 0.
    /// </summary>
    private void ShowConfigDialogueWhenWrongCred()
    {
      Splasher.Close();
      var configDlg = new Configuration(null, -1, false, null, false, false, PosUI);

      configDlg.EnableUserCredentialInput();
      DialogResult dlgRes = configDlg.ShowDialog();

      if (dlgRes == DialogResult.OK)
      {

        Splasher.Show(typeof(LoadingForm), LoginUI);
        Splasher.Status = Locals.LoadingStartUI;
        IDeskInfo deskInfo = HandleConfiguration.GetDeskInfo();

        EditableConfig.DeskId = deskInfo.ShopData.DeskID;
        EditableConfig.ShopId = deskInfo.ShopData.ShopID;

        EditableConfig.saveConfig();

      }
      else
      {
        Environment.Exit(0);
      }
    }
    /// <summary>
    /// Does nothing until the UI options are loaded. A non-empty culture in the saved configuration
    /// overrides the options file and is copied back into the options, so later reads of
    /// UsedAppCulture agree.
    /// </summary>
    private void SetCurrentCulture()
    {
      if (_uiOptions == null)
      {
        return;
      }
      if (EditableConfig.innerConfig != null && !string.IsNullOrEmpty(EditableConfig.innerConfig.UsedAppCulture))
      {
        _uiOptions.UsedAppCulture = EditableConfig.innerConfig.UsedAppCulture;
      }
      Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(_uiOptions.UsedAppCulture);
    }
    /// <summary>
    /// Runs only when the POS server config exists and has Login enabled. Otherwise it just closes
    /// the splash and returns null, leaving LoginPassedOrSuppressed true. When login runs,
    /// ShowDialog blocks until the login form closes. The flag then tells the caller whether a
    /// login request succeeded.
    /// </summary>
    public Form StartLoginUI()
    {

        try
        {
            if (EditableConfig.PosServer != null && EditableConfig.PosServer.Login) //Show loginUI only if the specific Config has ServerAuthentication-> Userlogins enabled
            {
                ShowConfigDialogueWhenNoShop();
                // Reset before the dialog opens, so closing the window without a successful
                // request counts as a failed login.
                LoginPassedOrSuppressed = false;
                var uioptionspath = GripsNowProperties.PosUIOptions;
                this._uiOptions = UIOptions.DeserializeFromFile(uioptionspath);

                if (this._uiOptions != null)
                {
                    Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(_uiOptions.UsedAppCulture);
                }

                try
                {
                    LoginUI = new LoginUI();
                    LoginUI.LoadDeskInfo(HandleConfiguration.GetDeskInfo());

                    // Only the first block marked as carrying login options is applied; later ones
                    // are ignored.
                    if (this._uiOptions != null && this._uiOptions.BlockCollection != null)
                    {
                        foreach (BlockType block in this._uiOptions.BlockCollection)
                        {
                            if (block.LoginBlockOptionsSpecified == true)
                            {
                                LoginUI.LoadBlockSettings(block, GetEditableConfigValuesForCTB());
                                break;
                            }
                        }
                    }

                    // An empty port becomes 0. A non-numeric port makes int.Parse throw, and the
                    // catch below treats that like bad credentials.
                    POSServerInvoker = new POSServerInvoker(EditableConfig.PosServer.LoginAddress, string.IsNullOrEmpty(EditableConfig.PosServer.LoginPort) ? 0 : int.Parse(EditableConfig.PosServer.LoginPort), EditableConfig.PosServer.BaseAmount);
                    LoginUI.LoginRequest += LoginUI_LoginRequest;
                    LoginUI.LoginCancel += LoginUI_LoginCancel;
                    LoginUI.ShowDialog();
                }
                catch (Exception)
                {
                    // Any failure while setting up or showing the login asks for credentials again
                    // and then restarts this whole method. This repeats until it succeeds or the
                    // user cancels, which exits the process.
                    ShowConfigDialogueWhenWrongCred();
                    StartLoginUI();
                }
            }
            else
            {
                // Without server login there is nothing to show, so the splash opened by the start
                // handler is closed here.
                Splasher.Close();
            }
        }
        catch (Exception ex)
        {
            ex.ToString();
            Splasher.Close();
            throw;
        }
        // Null when login is not configured.
        return LoginUI;
    }

    /// <summary>
    /// The login counts as passed only if Invoke returns without throwing; its return value is not
    /// used. Missing mandatory fields show the wrong-username message without contacting the
    /// server. A thrown error keeps the dialog open with the server's message, so the user can try
    /// again. The splash is always closed in finally.
    /// </summary>
    private void LoginUI_LoginRequest(object sender, POSServerInvokeEventArgs e)
    {
      try
      {
        Splasher.Show(typeof (LoadingForm), LoginUI);
        Splasher.Status = Locals.LoadingConnection;

        LoginUI.LoginError.HideError();

        if (e.MandatoryFieldsHasValue)
        {
          POSServerInvoker.Invoke(e.HttpMethod, e.OperationName, e.Document, true);
          LoginPassedOrSuppressed = true;
          LoginUI.Close();
        }
        else
        {
          LoginUI.LoginError.ShowError(UILocals.LoginWrongUsernamePassword);
        }
      }
      catch (Exception ex)
      {
        LoginPassedOrSuppressed = false;
        LoginUI.LoginError.ShowError(ex.Message);
      }
      finally
      {
        Splasher.Close();
      }
    }

    /// <summary>
    /// Marks the login as failed so the start handler returns null instead of building the main
    /// form.
    /// </summary>
    private void LoginUI_LoginCancel(object sender, EventArgs e)
    {
        LoginPassedOrSuppressed = false;
        LoginUI.Close();
    }

    /// <summary>
    /// Sends a receipt search to the POS server and returns the detailed amounts it finds. For
    /// country code 410 with a non-zero StoreID, the store id is appended to the receipt number
    /// going out and removed from each number coming back. The goods-type code is converted before
    /// sending. Request and response XML are written to the debug folder. Connection failures
    /// become a localized connectivity message, and the splash is closed in every case.
    /// </summary>
    private DetailedAmounts[] PosUI_GetReceiptSearchResult(object sender, POSServerInvokeEventArgs e)
    {
        try
        {
            Splasher.Show(typeof(LoadingForm), PosUI);
            Splasher.Status = Locals.LoadingConnection;

            //Baseamount for Korea POS
            if (!string.IsNullOrEmpty(EditableConfig.StoreID.Value.ToString()) && Convert.ToInt32(EditableConfig.StoreID.Value) != 0 && PosUI.DeskInfo.ShopData.ShopCountryCode == 410 && !string.IsNullOrEmpty(e.Document.InnerXml))
            {
                // Appends the StoreID as four digits. For example, receipt "R100" with StoreID 7
                // becomes "R1000007". The response loop below cuts the same four characters off
                // again.
                XmlNode xmlReceiptNumber = e.Document.SelectSingleNode("/ReceiptRequest/ReceiptNumber");
                string strReceiptNumber = xmlReceiptNumber.InnerText.ToString() + string.Format("{0:0000}", Convert.ToInt32(EditableConfig.StoreID.Value));
                xmlReceiptNumber.InnerText = strReceiptNumber;
            }

            //Write xml Document (as string) to file
            Util.WriteResponseRequestXml(e.Document.OuterXml,
                                         null,
                                         e.OperationName,
                                         GripsNowProperties.DebugRequestResponsePath,
                                         EditableConfig.MaxNumberOfMessages);

            // The invoker made during login points at the login address, so it is redirected to
            // the main server address and port. An empty port becomes 0.
            if (POSServerInvoker == null)
            {
                POSServerInvoker = new POSServerInvoker(EditableConfig.PosServer.Address, string.IsNullOrEmpty(EditableConfig.PosServer.Port) ? 0 : int.Parse(EditableConfig.PosServer.Port), EditableConfig.PosServer.BaseAmount);
            }
            else
            {
                POSServerInvoker.ChangeBaseAddress(EditableConfig.PosServer.Address, string.IsNullOrEmpty(EditableConfig.PosServer.Port) ? 0 : int.Parse(EditableConfig.PosServer.Port));
            }

            XmlDocument xmlResultRequest = e.Document;
            try
            {
                // Rewritten only when the request has exactly one GoodsType element. With none or
                // several, the document is sent as it is.
                if (e.Document.GetElementsByTagName("GoodsType").Count == 1)
                {
                    // Keeps the number in front of the label. Text is cut at the first hyphen and
                    // then at the first en dash, then trimmed, so "3 - Clothing" yields "3".
                    string goodstypecode = e.Document.GetElementsByTagName("GoodsType").Item(0).InnerText.Split('-')[0];//Names have some special characters attached like 'hyphen'

                    int goodstypevalue;
                    bool convertSuccess = int.TryParse(goodstypecode.Split('–')[0].Trim(), out goodstypevalue); // 'goodstypecode.Split('–')[0]' ensures there is no invalid characters entered from gripsnow
                    // The shown number is one higher than the value sent. For example, "3" becomes
                    // 2, while "0" becomes -1 and is rejected with the warning below.
                    goodstypevalue--;

                    if (convertSuccess && goodstypevalue > -1)
                    {
                        e.Document.GetElementsByTagName("GoodsType").Item(0).InnerText = goodstypevalue.ToString();
                    }
                    else
                    {
                        throw new Exception(string.Format(UILocals.MsgWarningNotValidGoodTypeList, goodstypevalue));
                    }
                }
            }
            catch (Exception)
            {
                // Any failure in the goods-type step, including a parse failure, reaches the
                // caller as the same localized warning.
                throw new Exception(string.Format(UILocals.MsgWarningNotValidGoodTypeList, e.Document.GetElementsByTagName("GoodsType")));
            }
        
            // The server returns an untyped object. It is expected to be a DetailedAmounts array,
            // which is checked after the response is logged.
            object amounts = POSServerInvoker.Invoke(e.HttpMethod, e.OperationName, e.Document, false);
         
            //For korea roaming
            //ReceiptNumber include storeid appended -> need strip before gripsnow gives it to polluxfree
            if (amounts != null && ((DetailedAmounts[])amounts).Length > 0 && PosUI.DeskInfo.ShopData.ShopCountryCode == 410)
            {
                // Removes the four StoreID digits added to the request. For example, "R1000007"
                // returns as "R100". This happens only when the StoreID is non-zero, matching the
                // condition that added them.
                for (int i = 0; i < ((DetailedAmounts[])amounts).Length;i++)
                {
                    if (!string.IsNullOrEmpty(EditableConfig.StoreID.Value.ToString()) && Convert.ToInt32(EditableConfig.StoreID.Value) != 0)
                    {
                        ((DetailedAmounts[])amounts)[i].ReceiptNumber = ((DetailedAmounts[])amounts)[i].ReceiptNumber.Substring(0, ((DetailedAmounts[])amounts)[i].ReceiptNumber.Length - 4);
                    }
                }
            }



            // The response is serialized only for the debug log, using its runtime type.
            var serializer = new XmlSerializer(amounts.GetType());
            var ms = new MemoryStream();
            serializer.Serialize(ms, amounts);

            e.Document = xmlResultRequest;
            
            //Response
            Util.WriteResponseRequestXml(null,
                                         Encoding.UTF8.GetString(ms.ToArray()),
                                         e.OperationName,
                                         GripsNowProperties.DebugRequestResponsePath,
                                         EditableConfig.MaxNumberOfMessages);

            ms.Close();

            //Check for DetailedAmounts Array, from GetReceiptSearch API
            if (!(amounts is DetailedAmounts[]))
            {
                // Raised when the server returned something other than the expected array.
                throw new Exception(string.Format("Unknown object was returned by server: {0}", amounts.GetType()));
            }

            return (DetailedAmounts[])amounts;
        }
        catch (System.Net.WebException)
        {
            // Network failures while contacting the server reach the user as the localized
            // connectivity message.
            throw new Exception(UILocals.ReceiptSearchConnectivityError);
        }
        catch (Exception ex)
        {
            // This one specific server message is also shown as the connectivity error. Every
            // other exception is rethrown unchanged.
            if (ex.Message == "Unrecognized object was returned by the server")
            {
                throw new Exception(UILocals.ReceiptSearchConnectivityError);
            }

            throw;
        }
        finally
        {
            Splasher.Close();
        }
    }


        

        #region POSUiEventSinks

        /// <summary>
        /// Passes true to force a fresh fill of the blocked-country list, then returns the
        /// refreshed list.
        /// </summary>
        private BlockedCountryResponse PosUI_GetBlockedCountriesManual(object sender,
      ChequeRequestEventArgs e)
    {
      HandleConfiguration.FillBlockedCountries(true);

      return HandleConfiguration.BlockedCountries;
    }

    /// <summary>
    /// Forces a refill of the Tred table; nothing is returned to the form.
    /// </summary>
    private void PosUI_GetTredConfiguration(object sender, GenericEventArgs e)
    {
      HandleConfiguration.FillTredTable(true);
    }

    /// <summary>
    /// Refreshes the global properties from the server, then reloads desk and global config so the
    /// new values are used.
    /// </summary>
    private void PosUI_GetGlobalConfiguration(object sender, GenericEventArgs e)
    {
      HandleConfiguration.FillGlobalProperties(true);
      GripsNowProperties.ReloadDeskAndGlobalConfig();
    }

    /// <summary>
    /// Looks up the traveller through the service using the request from the event.
    /// </summary>
    private ITouristDetails PosUI_GetTourist(
    object sender,
      TokenRequestEventArgs e)
    {
      return this.gripsNow.GetTraveller(e.Request);
    }

    /// <summary>
    /// No action is taken for the eligibility event.
    /// </summary>
    private void PosUI_IsTouristElegible(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// handle the GETTOTALFOR-events of the POSUI
    /// </summary>
    private ICheque PosUI_GetTotals(object sender,
      ChequeRequestEventArgs e)
    {
      // The totals are computed by the service, not locally.
      return gripsNow.GetTotals(e.ChequeRequest);
    }

    private ICheque PosUI_GetClientAmounts(object sender,
      ChequeRequestEventArgs e)
    {
      // Computes totals locally from the amount lines on the request, without calling the server.
      return getAmountsFromCheque(e.ChequeRequest.ChequeDetailsI.AmountsI);
    }

    /// <summary>Add up the amounts from the cheque to total </summary>
    /// <param name="amounts">the amounts from the cheque</param>
    /// <returns>a cheque item with the sums</returns>
    private Cheque getAmountsFromCheque(IAmounts[] amounts)
    {
      // Only the refund totals of the returned cheque are filled in.
      var retVal = new Cheque();
      retVal.Refund = new RefundDetails();


      // Desk info is fetched here only to read the shop country code, which picks the method.
      IDeskInfo deskInfo = HandleConfiguration.GetDeskInfo();
      // For code 392, totals go through the rounding engine per receipt. Every other code adds up
      // the lines here and rounds the sums once.
      if (deskInfo.ShopData.ShopCountryCode != 392) // All except Japan
      {

        for (int i = 0; i < amounts.Length; i++)
        {
          Amounts amount = null;

          // Each line is computed from the first non-zero value in the order gross, net, VAT. The
          // rate is a percentage, so 19 is passed as 0.19. A line with all three at zero adds
          // nothing.
          if (amounts[i].GrossAmount != (decimal)0)
          {
            amount = CalculationUtil.calculateAmountsFromGross(
              (double)amounts[i].GrossAmount,
              (double)amounts[i].VATRate / 100);
          }
          else if (amounts[i].NetAmount != (decimal)0)
          {
            amount = CalculationUtil.calculateAmountsFromNet((double)amounts[i].NetAmount,
              (double)amounts[i].VATRate / 100);
          }
          else if (amounts[i].VATAmount != (decimal)0)
          {
            amount = CalculationUtil.calculateAmountsFromVat((double)amounts[i].VATAmount,
              (double)amounts[i].VATRate / 100);
          }

          // The sums are kept unrounded here; rounding happens once, on the totals, after the
          // loop.
          retVal.Refund.TotalGrossAmount += amount == null ? 0 : (decimal)amount.GrossAmount;
          retVal.Refund.TotalNetAmount += amount == null ? 0 : (decimal)amount.NetAmount;
          retVal.Refund.TotalVATAmount += amount == null ? 0 : (decimal)amount.VatAmount;
        }
        // Rounds each total to the number of decimals the UI allows, using the Math method. This
        // needs the UI options to be loaded.
        retVal.Refund.TotalGrossAmount = (decimal)CalculationUtil.roundAmount((double)retVal.Refund.TotalGrossAmount, this._uiOptions.MaxDigitsAfterDecimalPoint, CalculationUtil.RoundingMethod.Math);
        retVal.Refund.TotalNetAmount = (decimal)CalculationUtil.roundAmount((double)retVal.Refund.TotalNetAmount, this._uiOptions.MaxDigitsAfterDecimalPoint, CalculationUtil.RoundingMethod.Math);
        retVal.Refund.TotalVATAmount = (decimal)CalculationUtil.roundAmount((double)retVal.Refund.TotalVATAmount, this._uiOptions.MaxDigitsAfterDecimalPoint, CalculationUtil.RoundingMethod.Math);
      }
      else //Japan
      {
          // One default rule: start from the net amount, round once per receipt, using the Math
          // method.
          RoundingRuleSet rules = new RoundingRuleSet();
          rules.DefaultRoundingRule = new GripsNowRounding.RoundingRule();
          rules.DefaultRoundingRule.BaseAmount = GripsNowRounding.BaseAmountType.NetAmount;
          rules.DefaultRoundingRule.RoundingLevel = GripsNowRounding.RoundingLevel.Receipt;
          rules.DefaultRoundingRule.RoundingMethod = GripsNowRounding.RoundingMethod.Math;

          GripsNowRounding.RoundingRuleEngineFactory roundingEngineFactory = new GripsNowRoundingEngineFactory();
          GripsNowRounding.IRoundingEngine engine = roundingEngineFactory.CreateEngine(rules);

          GripsNowRounding.TaxFreeForm tfForm = new GripsNowRounding.TaxFreeForm();
          tfForm.RoundingRule = rules.DefaultRoundingRule;

          // Groups the lines into receipts by receipt number so the engine can round per receipt.
          // Each line must also be an IDetailedAmounts, or the cast throws.
          System.Collections.Generic.Dictionary<string, Receipt> formContents = new System.Collections.Generic.Dictionary<string, Receipt>();          
          foreach (var items in amounts)
          {
              IDetailedAmounts detailItems = (IDetailedAmounts)items;
              string key = detailItems.ReceiptNumber;
              // Lines without a receipt number all share the "tmp" key, so they are rounded
              // together as one receipt.
              if (string.IsNullOrEmpty(detailItems.ReceiptNumber))
              {
                  key = "tmp";
              }
              // The first line for a key creates the receipt; later lines with the same key are
              // added to it.
              if (!formContents.ContainsKey(key))
              {
                  Receipt rcpt = new Receipt();
                  rcpt.ReceiptNumber = key;

                  PurchaseItem purchaseItem = new PurchaseItem();
                  purchaseItem.TaxRate = detailItems.VATRate;
                  purchaseItem.Amount = new GripsNowRounding.Amount();
                  purchaseItem.Amount.Net = detailItems.NetAmount;
                  purchaseItem.Amount.Gross = detailItems.GrossAmount;
                  purchaseItem.Amount.Tax = detailItems.VATAmount;
                  rcpt.AddPurchaseItem(purchaseItem);
                  formContents.Add(rcpt.ReceiptNumber, rcpt);
              }
              else
              {
                  Receipt rcpt = formContents[key];
                  rcpt.ReceiptNumber = key;
                  
                  PurchaseItem purchaseItem = new PurchaseItem();
                  purchaseItem.TaxRate = detailItems.VATRate;
                  purchaseItem.Amount = new GripsNowRounding.Amount();
                  purchaseItem.Amount.Net = detailItems.NetAmount;
                  purchaseItem.Amount.Gross = detailItems.GrossAmount;
                  purchaseItem.Amount.Tax = detailItems.VATAmount;
                  rcpt.AddPurchaseItem(purchaseItem);
              }
          }
          // The receipts are added to the form in the dictionary's key order.
          foreach (string ky in formContents.Keys)
          {
              Receipt rt = formContents[ky];
              tfForm.AddReceipt(rt);
          }

          // The engine applies the rule to the whole form. The totals read below come from the
          // form after processing.
          engine.Process(tfForm);

          retVal.Refund.TotalGrossAmount = tfForm.TotalAmount.Gross;
          retVal.Refund.TotalNetAmount = tfForm.TotalAmount.Net;
          retVal.Refund.TotalVATAmount = tfForm.TotalAmount.Tax;
      }
      return retVal;
    }

    /// <summary>
    /// Reloads config, shows the configuration dialog modally, then pushes the updated desk info,
    /// goods, favourite countries, invoice settings and prefix into the form. If the dialog set the
    /// restart flag, the user is told once to restart and the flag is cleared. The connection info,
    /// quantity header and shop name are refreshed at the end.
    /// </summary>
    private void PosUI_ChangeConfiguration(object sender, ChangeConfigurationEventArgs e)
    {
      GripsNowProperties.ReloadDeskAndGlobalConfig();

      // create the Configuration dialog
      IDeskInfo deskInfo = HandleConfiguration.GetDeskInfo();

        // The form's event supplies which sections the dialog shows. Local goods management comes
        // from the UI options.
        Configuration configDlg = new Configuration(deskInfo.Countries, e.ShopId, e.InvoiceVisible,
                                                    deskInfo.VATRates, e.ShowLuxury, _uiOptions.EnableLocalGoodsManagement, e.ShowDetailDescription, e.ShowPortofEntryGrid, e.ShowQtyBaseCalcAdvTab, PosUI);
      
      configDlg.ShowDialog();

      // If there are any data saved in Config.Xml for Goods, load them and update the Deskinfo
      TalviTia.GripsNow.Interfaces.Data.IGood[] goods = EditableConfig.getGoodsForShopID(deskInfo.ShopData.ShopID);
      // As at startup, locally saved goods replace the server's list only when at least one
      // exists.
      if (goods != null && goods.GetLength(0) > 0)
        deskInfo.Goods = new List<TalviTia.GripsNow.Interfaces.Data.IGood>(goods);

      deskInfo.DetailDescriptionVisible = EditableConfig.DetailDescriptionVisible;

      UpdateConfigDynamicArguments arguments = new UpdateConfigDynamicArguments
        {
          DeskInfo = deskInfo,
          CountryFavorits = EditableConfig.FavouriteCountryCodes,
          InvoiceConfig = EditableConfig.Invoice,
          ContingencyIssuingPrefix = EditableConfig.ContingencyIssuingPrefix
        };

      if (EditableConfig.innerConfig.Restart == true)
      {
        EditableConfig.innerConfig.Restart = false;
        MessageBox.Show(UILocals.MsgManualRestartRequired, "", MessageBoxButtons.OK);
      }
      // The form's connection string is re-read from the service after the settings change.
      PosUI.UpdateConfig(arguments);
      PosUI.connectionInfo = GetConnectionInfo();

      //qty-based
      ReloadUnitGrossAmountHeaderText(deskInfo);

      //reload pos desk name for korea
      ReloadKrShop(EditableConfig.ReceiptNumberConfiguration);
    }

    /// <summary>
    /// Switches the static shop data to the shop and desk in the event and points the desk config
    /// path at that shop. It then fills the desk properties, with ForceOverwrite passed through.
    /// After reloading, it sends the new desk info to the form and returns the filled
    /// configuration. The ids and path are set before the fill.
    /// </summary>
    private IDeskConfiguration PosUI_GetConfiguration(object sender,
      GetDeskConfigurationEventArgs e)
    {
      HandleConfiguration.ShopData.ShopID = e.ShopInformation.ShopID;
      HandleConfiguration.ShopData.DeskID = e.ShopInformation.DeskID;
      GripsNowProperties.DeskConfigPath = GripsNowProperties.GetDeskConfigPath(e.ShopInformation.ShopID);
      var retVal = HandleConfiguration.FillDeskProperties(e.ForceOverwrite);

      GripsNowProperties.ReloadDeskAndGlobalConfig();

      IDeskInfo deskInfo = HandleConfiguration.GetDeskInfo();
      
      IGood[] goods = EditableConfig.getGoodsForShopID(deskInfo.ShopData.ShopID);
      if (goods != null && goods.GetLength(0) > 0)
        deskInfo.Goods = new List<IGood>(goods);

      deskInfo.DetailDescriptionVisible = EditableConfig.DetailDescriptionVisible;

      var argument = new UpdateConfigDynamicArguments
        {
          DeskInfo = deskInfo,
          CountryFavorits = EditableConfig.FavouriteCountryCodes,
          InvoiceConfig = EditableConfig.Invoice,
          ContingencyIssuingPrefix = EditableConfig.ContingencyIssuingPrefix
        };
      PosUI.UpdateConfig(argument);

      return retVal;
    }

    /// <summary>
    /// Saves only the editable configuration; nothing is sent to the server.
    /// </summary>
    private void PosUI_SaveConfiguration(object sender, EventArgs e)
    {
      // write the desk configuration
      EditableConfig.saveConfig();
    }

    /// <summary>
    /// Asks the service for the blocked countries of the country, shop and desk in the request.
    /// </summary>
    private BlockedCountryResponse PosUI_GetBlockedCountries(object sender,
      ChequeRequestEventArgs e)
    {
      return gripsNow.GetBlockedCountries(e.ChequeRequest.ShopInfoI.ShopCountryCode,
        e.ChequeRequest.ShopInfoI.ShopID, e.ChequeRequest.ShopInfoI.DeskID);
    }

    /// <summary>
    /// Local layout gets a cheque object and prints it through the local printer path. Otherwise
    /// the server renders the document, its number is returned to the form, and the file is printed
    /// or opened depending on SendChequeToPrinter. Either way the result is kept for reprint.
    /// </summary>
    private void PosUI_ConsolidateChequeRequest(object sender, ConsolidateChequeRequestEventArgs e)
    {
      if (EditableConfig.UseLocalLayout)
      {
        printCheque = gripsNow.ConsolidateCheque(e.ChequeRequest);

        HandleGripsMXResult.ResultToTPrinter(printCheque);
      }
      else
      {
          mimeObject = gripsNow.ConsolidateRenderedCheque(e.ChequeRequest);
       
        e.NumericDocIdentifierFromServer = mimeObject.NumericDocIdentifier;

        if (GripsNowProperties.SendChequeToPrinter)
        {
          //printout the result
          HandleGripsMXResult.ResultToPrinter(mimeObject, FileVerbs.Print);
        }
        else
        {
          HandleGripsMXResult.ResultToPrinter(mimeObject, FileVerbs.Open);
        }
      }
    }

    /// <summary>
    /// Gives the service's coordinator endpoint to the form as its connection info.
    /// </summary>
    private string GetConnectionInfo()
    {
      return gripsNow.GetCoordinatorEndPoint;
    }

    /// <summary>
    /// Same print routing as consolidation. Unlike the rendered reissue handler below, it does not
    /// return a new document identifier to the form.
    /// </summary>
    private void PosUI_ReissueChequeRequest(object sender, ReissueRequestEventArgs e)
    {
      if (EditableConfig.UseLocalLayout)
      {
        printCheque = gripsNow.ReissueCheque(e.ReissueRequest);

        HandleGripsMXResult.ResultToTPrinter(printCheque);
      }
      else
      {
        mimeObject = gripsNow.ReissueRenderedCheque(e.ReissueRequest);
        
        

        if (GripsNowProperties.SendChequeToPrinter)
        {
          //printout the result
          HandleGripsMXResult.ResultToPrinter(mimeObject, FileVerbs.Print);
        }
        else
        {
          HandleGripsMXResult.ResultToPrinter(mimeObject, FileVerbs.Open);
        }
      }
    }

    /// <summary>
    /// Both branches return the numeric identifier of the amended cheque to the form through the
    /// event. In local layout this is done before printing.
    /// </summary>
    private void PosUI_AmendChequeRenderedRequest(object sender, AmendChequeRenderedRequestEventArgs e)
    {
      if (EditableConfig.UseLocalLayout)
      {
        printCheque = gripsNow.AmendCheque(e.AmendRequest);

        e.NumericDocIdentifierFromServer = printCheque.DocIdentifierNumericCode;

        HandleGripsMXResult.ResultToTPrinter(printCheque);
      }
      else
      {
        mimeObject = gripsNow.AmendRenderedCheque(e.AmendRequest);

        e.NumericDocIdentifierFromServer = mimeObject.NumericDocIdentifier;

        if (GripsNowProperties.SendChequeToPrinter)
        {
          //printout the result
          HandleGripsMXResult.ResultToPrinter(mimeObject, FileVerbs.Print);
        }
        else
        {
          HandleGripsMXResult.ResultToPrinter(mimeObject, FileVerbs.Open);
        }
      }

    }

    /// <summary>
    /// Searches through the service. For code 410 it adds the receipt date back into each
    /// 16-character receipt number so the form shows the long form the issue handler accepts. This
    /// requires at least one cheque when the result is not null. The change is made only when that
    /// cheque has a numeric identifier and one of the two receipt-number configurations is active.
    /// </summary>
    private ITransactionResultItem PosUI_SearchTransaktion1205(object sender, SearchTransaktionEventArgs e)
    {
        ITransactionResultItem result = gripsNow.Search1205(e.SearchParamenters);
        //Korea search result receipt no handling (prepend with date)
        if (result != null && result.ChequeI[0].ShopI != null && result.ChequeI[0].ShopI.ShopCountryCode == 410)
        {
            string strReceiptDateObrora;
            string strReceiptDateGalleria;
            if (!string.IsNullOrEmpty(result.ChequeI[0].DocIdentifierNumericCode) && EditableConfig.ReceiptNumberConfiguration == "Obrora")
            {
                foreach (TalviTia.GripsNow.Interfaces.DetailedAmounts item in result.ChequeI[0].Amounts)
                {
                    // Only 16-character numbers are changed, so ones already prefixed (24
                    // characters) stay as they are. The yyyyMMdd date goes in front; for example,
                    // date 2024-01-31 gives "20240131" followed by the 16 characters.
                    if (!string.IsNullOrEmpty(item.ReceiptNumber) && item.ReceiptNumber.Length != 24 && item.ReceiptNumber.Length == 16) // Check it has been prepended already, otherwise prepend
                    {
                        strReceiptDateObrora = item.ReceiptDate.ToString("yyyyMMdd");
                        item.ReceiptNumber = strReceiptDateObrora + item.ReceiptNumber;
                    }
                }
            }
            else if (!string.IsNullOrEmpty(result.ChequeI[0].DocIdentifierNumericCode) && EditableConfig.ReceiptNumberConfiguration == "Galleria")
            {
                foreach (TalviTia.GripsNow.Interfaces.DetailedAmounts item in result.ChequeI[0].Amounts)
                {
                    // Only 16-character numbers are changed. The yyMMdd date is inserted after the
                    // first two characters, giving 22 in total. For example, "AB12345678901234"
                    // dated 2024-01-31 becomes "AB24013112345678901234".
                    if (!string.IsNullOrEmpty(item.ReceiptNumber) && item.ReceiptNumber.Length != 22 && item.ReceiptNumber.Length == 16) // Check it has been prepended already, otherwise prepend
                    {
                        strReceiptDateGalleria = item.ReceiptDate.ToString("yyMMdd");
                        item.ReceiptNumber = item.ReceiptNumber.Substring(0, 2) + strReceiptDateGalleria + item.ReceiptNumber.Substring(2, item.ReceiptNumber.Length - 2); // ReceiptNumber like ZA123456YYMMDD7890123456
                    }
                }
            }
        }

      return result;
    }

    /// <summary>
    /// Prints the most recent cheque again through the path of the current layout mode. If nothing
    /// has been issued in this session, the stored result is still null.
    /// </summary>
    private void PosUI_ReprintCheque(object sender, EventArgs e)
    {
      if (EditableConfig.UseLocalLayout)
      {
        HandleGripsMXResult.ResultToTPrinter(printCheque);
      }
      else
      {
        if (GripsNowProperties.SendChequeToPrinter)
        {
          //printout the result
          HandleGripsMXResult.ResultToPrinter(mimeObject, FileVerbs.Print);
        }
        else
        {
          HandleGripsMXResult.ResultToPrinter(mimeObject, FileVerbs.Open);
        }
      }
    }

    /// <summary>
    /// The void is passed straight to the service, and its result goes back to the form.
    /// </summary>
    private IVoidResult PosUI_VoidRequest(object sender, VoidRequestEventArgs e)
    {
      return gripsNow.VoidCheque(e.VoidRequest);
    }

    /// <summary>
    /// Retries the confirmation until a call succeeds or RetryConfirm attempts have been made. It
    /// sleeps RetryConfirmInterval seconds after each failure, including the last one. For example,
    /// a count of 3 and an interval of 2 gives at most three calls, 2000 ms apart. After the last
    /// failure, that attempt's exception is thrown. A count of zero or less makes no call and
    /// leaves the response unset.
    /// </summary>
    private void PosUI_ConfirmationRequest(object sender, ConfirmationEventArgs e)
    {
      int retryCounts = GripsNowProperties.RetryConfirm;
      int retryCurrent = 1;
      int retryInterval = GripsNowProperties.RetryConfirmInterval * 1000;

      Boolean confirmResult = false;
      Exception keepException = null;

      //Loop if the confirmationRequest fails reconnect up to MaxRetryConfirm count
      while ((confirmResult == false) && (retryCurrent <= retryCounts))
      {
        try
        {
          e.ConfirmationResponse = gripsNow.ConfirmCheque(e.ConfirmationRequest);

          confirmResult = true;
        }
        catch (Exception ex)
        {
          keepException = ex;
          confirmResult = false;

          ++retryCurrent;
          
          Thread.Sleep(retryInterval);


        }
      }
      if (confirmResult == false && keepException != null)
      {
        throw keepException;
      }
    }

    /// <summary>
    /// For country code 410, each receipt number is first split into its number and date so the
    /// service gets a plain 16-character number and the date separately. Then the cheque is issued,
    /// printed or opened, and its numeric identifier and printed flag are returned to the form. The
    /// last result is kept for reprint.
    /// </summary>
    private void PosUI_IssueRenderedChequeRequest(object sender, ChequeRequestEventArgs e)
    {
        //Korea receipt no handling (extract date from the first characters)
        try
        {
            if (e.ChequeRequest.ShopInfoI.ShopCountryCode == 410)
            {
                string roamingGoodsReceiptNumberWOYear, roamingGoodsReceiptNumberWOReceiptDate, roamingGoodsReceiptDate1, roamingGoodsReceiptDate2;
                foreach (IAmounts items in e.ChequeRequest.ChequeDetailsI.AmountsI)
                {
                    roamingGoodsReceiptNumberWOYear = string.Empty;
                    roamingGoodsReceiptDate1 = items.ReceiptNumber;
                    roamingGoodsReceiptDate2 = string.Empty;
                    if (!string.IsNullOrEmpty(roamingGoodsReceiptDate1))
                    {
                        //Extract receipt number and receipt date (date prefix) for roaming sales
                        if (EditableConfig.ReceiptNumberConfiguration == "Obrora")
                        {
                            // Obrora roaming numbers arrive as 24 characters: an 8-digit yyyyMMdd
                            // date followed by the 16-character receipt number. For example,
                            // "20240131" + "1234567890123456" gives date 2024-01-31 and number
                            // "1234567890123456".
                            if (items.ReceiptNumber.Length == 24) // ReceiptNumber like YYYYMMDD1234567890123456
                            {
                                // Characters from index 8 onward are the receipt number; the first
                                // eight are the date, parsed with the invariant culture. A
                                // non-date prefix makes ParseExact throw, and the issue is
                                // aborted.
                                roamingGoodsReceiptNumberWOYear = roamingGoodsReceiptDate1.Substring(8);
                                roamingGoodsReceiptDate2 = roamingGoodsReceiptDate1.Substring(0, 8);
                                items.ReceiptDate = DateTime.ParseExact(roamingGoodsReceiptDate2, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                                items.ReceiptNumber = roamingGoodsReceiptNumberWOYear;
                            }
                        }
                        //Extract receipt number and receipt date (date after the first two characters) for roaming sales
                        else if(EditableConfig.ReceiptNumberConfiguration == "Galleria")
                        {

                            // A 22-character number has the yyMMdd date at positions 2 to 7. The
                            // number is the first two characters plus the remaining fourteen. For
                            // example, "AB24013112345678901234" gives date 2024-01-31 and number
                            // "AB12345678901234".
                            if (items.ReceiptNumber.Length == 22) // ReceiptNumber like LL123456YYMMDD7890123456
                            {
                                roamingGoodsReceiptNumberWOReceiptDate = roamingGoodsReceiptDate1.Substring(0, 2) + roamingGoodsReceiptDate1.Substring(8);
                                roamingGoodsReceiptDate2 = roamingGoodsReceiptDate1.Substring(2, 6);
                                items.ReceiptDate = DateTime.ParseExact(roamingGoodsReceiptDate2, "yyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                                items.ReceiptNumber = roamingGoodsReceiptNumberWOReceiptDate;
                            }
                        }
                    }
                    //Check for roaming goods Empty or Not
                    if (!string.IsNullOrEmpty(items.ReceiptNumber) && items.ReceiptNumber.Length > 16) // Receipt without YYYY (16 = total no of allowed characters)
                    {
                        // A number still longer than 16 characters after the steps above, such as
                        // an unsplit 24-character one, is sent as empty.
                        items.ReceiptNumber = string.Empty;
                    }
                }
            }
        
            // Local layout issues a cheque object and prints it locally. Otherwise the server
            // renders the document and it is printed or opened. Both branches set Printed to true
            // and return the document number to the form.
            if (EditableConfig.UseLocalLayout)
            {
                printCheque = gripsNow.IssueCheque(e.ChequeRequest);
                HandleGripsMXResult.ResultToTPrinter(printCheque);
                e.NumericDocIdentifier = printCheque.DocIdentifierNumericCode;
                e.Printed = true;
            }
            else
            {
                mimeObject = gripsNow.IssueRenderedCheque(e.ChequeRequest);

                // Only the encoding label is changed. Encoding to Base64 and decoding again gives
                // back the same bytes.
                if (mimeObject.Encoding != "base64")
                {
                    mimeObject.Encoding = "base64";
                    string strBase64EncodedFile = System.Convert.ToBase64String(mimeObject.Content);
                    mimeObject.Content = System.Convert.FromBase64String(strBase64EncodedFile);
                }


                // SendChequeToPrinter picks between printing the file and opening it.
                if (GripsNowProperties.SendChequeToPrinter)
                {
                    //printout the result
                    HandleGripsMXResult.ResultToPrinter(mimeObject, FileVerbs.Print);
                }
                else
                {
                    HandleGripsMXResult.ResultToPrinter(mimeObject, FileVerbs.Open);
                }

                e.NumericDocIdentifier = mimeObject.NumericDocIdentifier;
                e.Printed = true;
            }


        }
        catch (Exception ex)
        {

            ex.ToString();
            throw;
        }
    }

      /// <summary>
      /// Reissues the cheque and returns the new numeric identifier to the form as ReissuedDIC.
      /// Local layout prints locally; otherwise the rendered file is printed or opened like an
      /// issued cheque. The result is kept for reprint.
      /// </summary>
      private void PosUI_ReissueRenderedChequeRequest(object sender, ReissueRequestEventArgs e)
    {
      if (EditableConfig.UseLocalLayout)
      {
        printCheque = gripsNow.ReissueCheque(e.ReissueRequest);

        e.ReissuedDIC = printCheque.DocIdentifierNumericCode;

        HandleGripsMXResult.ResultToTPrinter(printCheque);
      }
      else
      {
        mimeObject = gripsNow.ReissueRenderedCheque(e.ReissueRequest);

        e.ReissuedDIC = mimeObject.NumericDocIdentifier;

        if (mimeObject.Encoding != "base64")
        {
          mimeObject.Encoding = "base64";
          string strBase64EncodedFile = System.Convert.ToBase64String(mimeObject.Content);
          mimeObject.Content = System.Convert.FromBase64String(strBase64EncodedFile);
        }

        if (GripsNowProperties.SendChequeToPrinter)
        {
          //printout the result
          HandleGripsMXResult.ResultToPrinter(mimeObject, FileVerbs.Print);
        }
        else
        {
          HandleGripsMXResult.ResultToPrinter(mimeObject, FileVerbs.Open);
        }
      }
    }

    /// <summary>
    /// The transaction lookup is passed straight to the service.
    /// </summary>
    private ITFSTransaction PosUI_GetTransaktion(object sender, GetTransaktionEventArgs e)
    {
      return gripsNow.GetTransaction(e.Request);
    }
    #endregion
      #region workstationlookup

      /// <summary>
      /// Chooses the workstation whose settings apply, and does nothing when the configuration
      /// lists none. A single one is used directly. With several, the terminal-server workstation
      /// name is used if it is in the list. Otherwise the user picks one from a dialog. Cancelling
      /// the picker throws ConfigurationException, which stops StartUI.
      /// </summary>
      private void SelectWorkStation()
      {
          List<string> ids = EditableConfig.GetWorkstationIds;
          if (ids == null || ids.Count == 0)
          {
              return;
          }

          logger.DebugFormat("WORKSTATIONS ({0}) found in config", ids.Count);

          if (ids.Count == 1)
          {
              logger.DebugFormat("1 workstation found; using {0}", ids[0]);
              EditableConfig.SelectWorkstation(ids[0]);
              return;
          }

          
          // Asks the terminal server for the client workstation's name. An empty name, or one not
          // in the list, falls through to the manual picker.
          TerminalServer tsr = new TerminalServer();
          string userWsId = tsr.GetWorkstationName();

          logger.DebugFormat("workstations: cassia returned [{0}]", userWsId);

          if (!string.IsNullOrEmpty(userWsId))
          {
              if (ids.Contains(userWsId))
              {
                  EditableConfig.SelectWorkstation(userWsId);
                  logger.Debug("workstations: autopick workstation");
                  return;
              }
              else
              {
                  logger.DebugFormat("workstations: utopick workstation did not work ([{0}] not found in list)", userWsId);
              }
          }
          

          WorkstationPicker picker = new WorkstationPicker();
          picker.Workstations(ids);

          if (picker.ShowDialog() == DialogResult.OK)
          {
              logger.DebugFormat("multiple workstations found; user selected [{0}]",
                  picker.SelectedWorkstationId);
              EditableConfig.SelectWorkstation(picker.SelectedWorkstationId);
              return;
          }

          throw new ConfigurationException("LL: there's a problem with the workstations!");
      }
      #endregion

      #region Create ConfigValues for CTB config selection

      /// <summary>
      /// Builds the values used to select the CTB configuration: BrandID and StoreID, each added
      /// only when present and non-empty. StringDictionary stores its keys in lower case, so
      /// lookups ignore case.
      /// </summary>
      private StringDictionary GetEditableConfigValuesForCTB()
      {
          StringDictionary dict = new StringDictionary();

          if (EditableConfig.BrandID != null && !String.IsNullOrEmpty(EditableConfig.BrandID.Value))
              dict["BrandID"] = EditableConfig.BrandID.Value;

          if (EditableConfig.StoreID != null && !String.IsNullOrEmpty(EditableConfig.StoreID.Value))
              dict["StoreID"] = EditableConfig.StoreID.Value;

          return dict;
      }
      #endregion
  }

  #endregion
}
