/*
 * Applies display settings to the point-of-sale form, loads each configured block (tourist,
 * service, detailed amounts, nordicdetailedAmountsBlock, refund amounts) from a block collection,
 * and then validates, searches and clears across those blocks. Loading runs in stages:
 * LoadSettings resets defaults and sizes the window, LoadDefaultSettings copies desk data such as
 * countries, services and shops into the blocks, and LoadBlockSettings places the blocks in the
 * table layout or as wizard steps and sets the Next/Finish buttons. Static FormIsLoaded flags set
 * while blocks load later decide which blocks EntriesValid, ResetValidation and ClearAllFields act
 * on. Host data is fetched by raising events whose handlers return the result, and the On...
 * wrappers return null when no handler is attached.
 */
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Globalization;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using CyroNia.Library.Rounding;
using CyroNia.common;
using log4net;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.UserInterface.Controls;
using TalviTia.GripsNow.Input;
using TalviTia.GripsNow.UserInterface.DisplayOptions;

namespace TalviTia.GripsNow.UserInterface
{
	/// <summary>
	/// Grips.Now User Interface.
	/// </summary>
	public partial class POSUI : Form
	{
		#region Public Methods
		/// <summary>
		/// Load settings.
		/// </summary>
		/// <param name="uiOpt">UI Options.</param>
		public void LoadSettings(System.Collections.Generic.List<ILogicalBlock> logicalBlocks, UIOptions uiOpt, IChequeRequest chequerequest)
		{
			// A null or empty culture name skips this block, so the thread's current culture and
			// UILocals.Culture stay as they are.
			string culture = UsedAppCulture;

			if (!string.IsNullOrEmpty(culture))
			{
				try
				{
					// The thread's formatting culture, its UI culture and the resource class
					// culture are all set from the same tag, so numbers, dates and localized
					// strings match.
					System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(culture);
					System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(culture);
					UILocals.Culture = new System.Globalization.CultureInfo(culture);
				}
				catch (Exception ex)
				{
					ex.ToString();
					// An unknown or malformed tag makes the CultureInfo constructor throw. That
					// exception is replaced by an ArgumentException with a localized message, and
					// its own details are not passed on.
					throw new ArgumentException(UILocals.ExInvalidCultureTag);
				}
			}

			// The MSR reset button and the add-row option are set only when options are given.
			// With null options they keep their current values, and the two-argument overload
			// still runs.
			if (uiOpt != null)
			{
				btnResetMSR.Visible = uiOpt.DisplayResetMSRButton;
				detailedAmountsBlock.DisplayAddRowButton = uiOpt.DisplayAddRowButton;
			}

			LoadSettings(logicalBlocks, uiOpt);
		}

		/// <summary>
		/// Load settings.
		/// </summary>
		/// <param name="uiOpt">UI Options.</param>
		public void LoadSettings(System.Collections.Generic.List<ILogicalBlock> logicalBlocks, UIOptions uiOpt)
		{
			// set default settings
			ResetSettings(uiOpt);

			// specific settings
			if (!Object.Equals(uiOpt, null))
			{
				// size
				if (uiOpt.WindowSize.Width > 0)
				{
					// A width or height of zero or less leaves that dimension unchanged, so one
					// dimension can be set alone. For example, Width 800 with Height 0 changes
					// only the width.
					this.Width = uiOptions.WindowSize.Width;
				}

				if (uiOpt.WindowSize.Height > 0)
				{
					this.Height = uiOptions.WindowSize.Height;
				}
			}
		}

		public void LoadSettings(System.Collections.Generic.List<ILogicalBlock> logicalBlocks, UIOptions uiOpt, List<ColumnDataSource> listDataSources)
		{
			// Unlike the other overloads, this one first stores the column data sources in a
			// field. After that it behaves the same as the two-argument overload.
			this.listDataSources = listDataSources;
			LoadSettings(logicalBlocks, uiOpt);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="cmds"></param>
		public void LoadCommandBarSettings(CommandItemTypeCollection cmds)
		{
			// A null collection skips the loop, but UpdateMenuItems still runs.
			if (!Object.Equals(cmds, null))
			{
				foreach (CommandItemType cmd in cmds)
				{
					// Find searches with searchAllChildren set to true, so items in submenus match
					// too. Every item sharing the command's name gets the settings, and a name
					// with no match is ignored.
					ToolStripItem[] tsItems = menuStrip1.Items.Find(cmd.Command.ToString(), true);
					foreach (ToolStripItem s in tsItems)
					{
						// The cast requires each matched item to be a ToolStripMenuItem. Any other
						// item type with that name throws InvalidCastException.
						ToolStripMenuItem tsmi = (ToolStripMenuItem)s;
						// Enabled changes only when the option marks it as specified, so a missing
						// value keeps the item's current state. Shortcut keys are overwritten
						// every time.
						if (cmd.EnabledSpecified)
						{
							tsmi.Enabled = cmd.Enabled;
						}

						tsmi.ShortcutKeys = cmd.GetKeys();
					}
				}
			}

			UpdateMenuItems();
		}

		private void ReloadUI()
		{
			// Each open form gets a resource manager built from its own type, and the walk
			// reapplies resource values to the form and all of its child controls. The configured
			// blocks are then refreshed.
			foreach (Form form in Application.OpenForms)
			{
				ApplyControlResources(new ComponentResourceManager(form.GetType()), form);
			}

			// A block type is refreshed once for each matching entry, so a block listed twice is
			// refreshed twice.
			foreach (BlockType blockType in UIOptions.BlockCollection)
			{
				if (blockType.TouristBlockOptionsSpecified)
				{
					touristBlock.ReloadUI();
				}

				if (blockType.ServiceBlockOptionsSpecified)
				{
					serviceBlock.ReloadUI();
				}

				if (blockType.DetailedAmountBlockOptionsSpecified)
				{
					// The detailed amounts block is reset rather than reloaded.
					detailedAmountsBlock.ResetUI();
				}
			}

			UpdateMenuItems();
		}

		// Retrieve all the controls under the form
		private void ApplyControlResources(ComponentResourceManager resourceManager, Control control)
		{
			// The form's own values are stored under the key $this, while each child control uses
			// its Name as the key.
			if (control is Form)
			{
				resourceManager.ApplyResources(control, "$this");
			}
			else
			{
				resourceManager.ApplyResources(control, control.Name);
			}

			// Every control that has children is walked, so nested controls get their resources
			// applied as well.
			if (control.HasChildren)
			{
				foreach (Control childControl in control.Controls)
				{
					ApplyControlResources(resourceManager, childControl);
				}
			}
		}


		/// <summary>
		/// 
		/// </summary>
		public void LoadDefaultSettings()
		{
			// Copies desk data into every block type listed in the collection. Countries, services
			// and shop data all come from DeskInfo.
			foreach (BlockType blockType in UIOptions.BlockCollection)
			{
				if (blockType.TouristBlockOptionsSpecified)
				{
					// The same country list goes into both Countries and PassPortIssuingCountries
					// before the tourist options load.
					touristBlock.Countries = DeskInfo.Countries;
					touristBlock.PassPortIssuingCountries = DeskInfo.Countries;
					touristBlock.LoadOptions(blockType.TouristBlockOptions, showOptionalFields);
				}

				if (blockType.ServiceBlockOptionsSpecified)
				{
					serviceBlock.LoadOptions(blockType.ServiceBlockOptions, showOptionalFields);
					serviceBlock.InvoiceConfig_ = invoiceConfig;

					// Countries and services are filled only when the block has none yet, so lists
					// that are already set are kept.
					if (serviceBlock.Countries.Count < 1)
					{
						serviceBlock.Countries = DeskInfo.Countries;
					}

					// Without child shops, the desk's own shop is wrapped as a single-entry list
					// with its desk, shop, legacy and country fields. With child shops, that list
					// is handed to the block as is.
					if (Object.Equals(deskInfo.ChildShops, null) || deskInfo.ChildShops.Count == 0)
					{
						if (serviceBlock.Services.Count < 1)
						{
							serviceBlock.Services = DeskInfo.Services;
						}

						List<ShopResponse> shops = new List<ShopResponse>();

						ShopResponse sr = new ShopResponse
						{
							ShopCode = DeskInfo.ShopData.ShopCode
							,
							ShopName1 = DeskInfo.ShopData.ShopName1
							,
							ShopInformation = new ShopInformation
							{
								DeskID = DeskInfo.ShopData.DeskID
								,
								ShopID = DeskInfo.ShopData.ShopID
								,
								DeskLegacyID = DeskInfo.ShopData.DeskLegacyID
								,
								ShopLegacyID = DeskInfo.ShopData.ShopLegacyID
								,
								ShopCountryCode = DeskInfo.ShopData.ShopCountryCode
							}
						};

						shops.Add(sr);
						serviceBlock.ShopData = shops;
					}
					else
					{
						serviceBlock.SetChildShops(deskInfo.ChildShops);
						serviceBlock.ShopData = deskInfo.ChildShops;

					}

					if (serviceBlock != null)
					{
						// The free-text label depends only on the desk's own shop country code
						// compared with 392. Every other code gets the other label.
						if (DeskInfo.ShopData.ShopCountryCode == 392)
						{	// if Japan is selected in ServiceBlock
							serviceBlock.SetLabFreeTextText(UILocals.labFreeTextJapan);
						}
						else
						{	// Default to if NORDIC is selected in ServiceBlock
							serviceBlock.SetLabFreeTextText(UILocals.labFreeTextNordic);
						}

					}
				}

				if (blockType.DetailedAmountBlockOptionsSpecified)
				{
					// When a detailed amounts block is configured, both amount-mode flags are
					// cleared.
					basicAmountsConfig = false;
					nordicAmounts = false;
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		public void LoadBlockSettings(BlockType blockType)
		{
			// A null block type changes nothing, and the panel is not cleared either.
			if (!Object.Equals(blockType, null))
			{
				// The panel is emptied first. In table mode the table layout is put back and then
				// filled, and the wizard menu item is hidden. In wizard mode LoadWizardStyle
				// places each block instead.
				MainPanel.Controls.Clear();

				if (!useWizardStyle)
				{
					MainPanel.Controls.Add(tlpUI);
					tlpUI.Dock = System.Windows.Forms.DockStyle.Fill;
					wizardToolStripMenuItem.Visible = false;
				}

				if (blockType.TouristBlockOptionsSpecified)
				{
					if (useWizardStyle)
					{
						LoadWizardStyle(touristBlock);
					}
					else
					{
						/* Update position of touristBlock */
						blockType.TouristBlockOptions.Position.SetPosition(tlpUI, touristBlock);
					}

					// These static flags are what EntriesValid checks later, so a block that is
					// never loaded here is never validated.
					TouristBlock.FormIsLoaded = true;
					if (useWizardStyle)
					{
						touristBlock.SelectFirstControl();
					}
				}

				// Load New Alternative Address Option
				serviceBlock.LoadAlternativeAddress(blockType.AlternativeAddressBlockOptions,showOptionalFields);

				// Load Vat off parameters
				serviceBlock.LoadVatOffParameter(blockType.VatOffParameterBlockOptions, showOptionalFields);

				// Load New Credit Card Option
				if (blockType.CreditCardBlockOptionsSpecified)
				{
					// Alternative address and VAT-off options are passed on in every case, but
					// credit card and bank transfer options load only when they are specified.
					serviceBlock.LoadCreditCardOptions(blockType.CreditCardBlockOptions, showOptionalFields);
				}
				
				// Load New Bank Transfer Option

				if (blockType.BankTransferBlockOptionsSpecified)
				{
					serviceBlock.LoadBankTransferBlock(blockType.BankTransferBlockOptions, showOptionalFields);
				}

				if (blockType.ServiceBlockOptionsSpecified)
				{
					if (useWizardStyle)
					{
						LoadWizardStyle(serviceBlock);
					}
					else
					{
						/* Update position of serviceBlock */
						blockType.ServiceBlockOptions.Position.SetPosition(tlpUI, serviceBlock);
					}

					ServiceBlock.FormIsLoaded = true;

					if (useWizardStyle)
					{
						serviceBlock.SelectFirstControl();
					}
				}

				if (blockType.DetailedAmountBlockOptionsSpecified)
				{
					if (useWizardStyle)
					{
						LoadWizardStyle(detailedAmountsBlock);
					}
					else
					{
						/* Update position of detailedAmountsBlock */
						blockType.DetailedAmountBlockOptions.Position.SetPosition(tlpUI, detailedAmountsBlock);
					}

					// Layout is suspended while options load and rows may be cleared, then resumed
					// and refreshed once, so the grid redraws only after all changes are done.
					detailedAmountsBlock.SuspendLayout();
					detailedAmountsBlock.LoadOptions(this, blockType.DetailedAmountBlockOptions, uiOptions.EnableValidationForUniqueReceiptNumbers, uiOptions.UsePreFillReceiptDetails, deskInfo.Is24HoursShop, uiOptions.CurrencyFormat);
					// A block that was not already filled is cleared, while a filled block keeps
					// its entered rows through the reload.
					if (!detailedAmountsBlock.Filled)
					{
						detailedAmountsBlock.Clear();
					}

					// New rows are pushed into the binding source here, and again at the end of
					// the method after AddAmountDataSources runs.
					detailedAmountsBlock.AddNewRowsToBindingSource(dsList);
					detailedAmountsBlock.ResumeLayout();
					detailedAmountsBlock.Refresh();
					DetailedAmountsBlock.FormIsLoaded = true;
					if (useWizardStyle)
					{
						detailedAmountsBlock.SelectFirstControl();
					}
				}

				if (blockType.ReceiptBlockOptionsSpecified)
				{
					// Receipt options go to only one of the two amount blocks. They go to
					// nordicdetailedAmountsBlock when its options are also specified, and to the
					// detailed amounts block otherwise.
					if (blockType.NordicBlockOptionsSpecified)
					{
						nordicdetailedAmountsBlock.LoadBlockSettings(blockType, EditableConfigValues);
					}
					else
					{
						detailedAmountsBlock.LoadBlockSettings(blockType, EditableConfigValues);
					}
				}

				if (blockType.NordicBlockOptionsSpecified)
				{
					// ViewGrid decides whether the grid part loads. FormIsLoadedNordic is set only
					// when it is true, and that flag makes ResetValidation, EntriesValid and
					// ClearAllFields work with this block instead of the detailed amounts block.
					Boolean nordicGridFalse = blockType.NordicBlockOptions.ViewGrid;

					if (nordicGridFalse == true)
					{
						NordicBlock.FormIsLoadedNordic = true;
					}

					if (useWizardStyle)
					{
						LoadWizardStyle(nordicdetailedAmountsBlock);
					}
					else
					{
						blockType.NordicBlockOptions.Position.SetPosition(tlpUI, nordicdetailedAmountsBlock);
					}

					nordicdetailedAmountsBlock.CurrencyFormat = this.uiOptions.CurrencyFormat;

					if (nordicGridFalse == true)
					{
						nordicdetailedAmountsBlock.SuspendLayout();
						nordicdetailedAmountsBlock.LoadOptions(this, blockType.NordicBlockOptions, uiOptions.EnableValidationForUniqueReceiptNumbers, uiOptions.UsePreFillReceiptDetails, deskInfo.Is24HoursShop, uiOptions.CurrencyFormat);
						if (!nordicdetailedAmountsBlock.Filled)
						{
							nordicdetailedAmountsBlock.Clear();
						}
						nordicdetailedAmountsBlock.ResumeLayout();
						nordicdetailedAmountsBlock.Refresh();
						NordicBlock.FormIsLoaded = true;
					}
					// VATs load whether or not the grid is shown, and FormIsLoaded is set in both
					// cases, so this block is always validated once it is configured.
					nordicdetailedAmountsBlock.N_LoadVATs(blockType.NordicBlockOptions.ViewGrid, dsList);
					NordicBlock.FormIsLoaded = true;
					if (useWizardStyle)
					{
						nordicdetailedAmountsBlock.SelectFirstControl();
					}
				}


				/* Load RefundAmounts Block */

				if (blockType.RefundAmountBlockOptionsSpecified)
				{
					// This flag is set before the wizard step count below, where it takes one step
					// off the total.
					RefundAmounts.FormIsLoaded = true;

					refundAmounts.CurrencyFormat = this.uiOptions.CurrencyFormat;
					refundAmounts.LoadOptions(blockType.RefundAmountBlockOptions, this.showOptionalFields);

					refundAmounts.Visible = true;

					refundAmounts.TravellerFeeBaseRounding = uiOptions.TravellerFeeBaseRounding;
				}


				// The tab order is fixed, whatever positions the options give the blocks.
				touristBlock.TabIndex = 0;
				serviceBlock.TabIndex = 1;
				detailedAmountsBlock.TabIndex = 3;
				nordicdetailedAmountsBlock.TabIndex = 4;

				//buttons
				cmdWizardPrevious.Enabled = uiOptions.BlockCollection.CurrentPosition > 0;
				// Previous is enabled only after the first step, which is position 0.
				btnPrevious.Enabled = cmdWizardPrevious.Enabled;

				if (useWizardStyle)
				{
					// Example: a StepCount of 6 with refund amounts loaded becomes 5, so position
					// 4 is the last step and shows Finish, while positions 0 to 3 show Next.
					int stepCount = uiOptions.BlockCollection.StepCount;

					// Exclusion since now REFUNDAMOUNT is a 6th logicalBlock but like an extra section.
					if (RefundAmounts.FormIsLoaded)                        
					{
						stepCount = stepCount - 1;                        
					}

					if (stepCount.Equals(uiOptions.BlockCollection.CurrentPosition + 1))
					{
						btnNext.Text = UILocals.cmdWizardFinish;
						cmdWizardNext.Text = UILocals.cmdWizardFinish;

						//if cheque printing is not enabled disable the last next to finish.
						if (!uiOptions.CommandBarCollection.GetEnabledState(cmdPrintCheque))
						{
							cmdWizardNext.Enabled = false;
						}
					}
					else
					{
						btnNext.Text = UILocals.cmdWizardNext;
						cmdWizardNext.Text = UILocals.cmdWizardNext;
						// On the other steps Next is disabled when its command-bar entry is
						// disabled. This code only disables the button and never re-enables it.
						if (!uiOptions.CommandBarCollection.GetEnabledState(cmdWizardNext))
						{
							cmdWizardNext.Enabled = false;
						}
					}
				}
				else
				{
					// Outside wizard mode all blocks share one page, so the button always reads
					// Finish.
					btnNext.Text = UILocals.cmdWizardFinish;
					cmdWizardNext.Text = UILocals.cmdWizardFinish;
				}

				AddAmountDataSources();

				// Add any possible freshly remade detailedamountentry rows
				detailedAmountsBlock.AddNewRowsToBindingSource(dsList);

			}
		}

		/// <summary>
		/// 
		/// </summary>
		public void ResetValidation()
		{
			// The tourist and service blocks are always reset. Of the two amount blocks, only the
			// one chosen by FormIsLoadedNordic is reset.
			touristBlock.ResetValidation();
			serviceBlock.ResetValidation();
			if (NordicBlock.FormIsLoadedNordic)
			{
				nordicdetailedAmountsBlock.ResetValidation();
			}
			else
			{
				detailedAmountsBlock.ResetValidation();
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public bool EntriesValid()
		{
			// A cell still being edited is committed first, so the last typed value is included in
			// validation.
			if (NordicBlock.FormIsLoadedNordic)
			{
				nordicdetailedAmountsBlock.Grid.EndEdit();
			}
			else
			{
				detailedAmountsBlock.Grid.EndEdit();
			}

			// Validity starts as true and each check ANDs into it, so every loaded block's
			// EntriesValid still runs after an earlier one fails. With null options the method
			// returns true without any checks.
			bool valid = true;
			if (!Object.Equals(uiOptions, null))
			{
				if (ServiceBlock.FormIsLoaded)
				{
					valid &= serviceBlock.EntriesValid();
				}

				if (TouristBlock.FormIsLoaded)
				{
					valid &= touristBlock.EntriesValid();
				}

				if (DetailedAmountsBlock.FormIsLoaded)
				{
					valid &= detailedAmountsBlock.EntriesValid();

					// The goods-type checks run only if everything so far passed. Luxury or
					// standard goods fail validation with an error when the service block cannot
					// select a matching service.
					if (valid)
					{
						if (detailedAmountsBlock.ContainsLuxuryGoods && !serviceBlock.SelectLuxuryService())
						{
							ErrorMsg.Show(new ApplicationException(UILocals.ExNoLuxuryAvailable));
							valid = false;
						}

						if (detailedAmountsBlock.ContainsStandardGoods && !serviceBlock.SelectStandardService())
						{
							ErrorMsg.Show(new ApplicationException(UILocals.ExNoStandardAvailable));
							valid = false;
						}
					}
				}

				if (NordicBlock.FormIsLoaded)
				{
					valid &= nordicdetailedAmountsBlock.EntriesValid();

					// For this block the goods-type checks also require FormIsLoadedNordic.
					if (valid && NordicBlock.FormIsLoadedNordic)
					{
						if (nordicdetailedAmountsBlock.ContainsLuxuryGoods && !serviceBlock.SelectLuxuryService())
						{
							ErrorMsg.Show(new ApplicationException(UILocals.ExNoLuxuryAvailable));
							valid = false;
						}

						if (nordicdetailedAmountsBlock.ContainsStandardGoods && !serviceBlock.SelectStandardService())
						{
							ErrorMsg.Show(new ApplicationException(UILocals.ExNoStandardAvailable));
							valid = false;
						}
					}
				}

				#region Validate Refund Amounts Block

				// Refund amounts are validated whether or not that block was loaded.
				valid &= refundAmounts.EntriesValid();

				// Check minimum Purchase ammount (from service block)

				if (valid && serviceBlock.SelectedService.MinimumPurchase > 0 && refundAmounts.TotalPurchaseAmount.DecimalValue < serviceBlock.SelectedService.MinimumPurchase)
				{
					// Example: a minimum of 100 with a total of 80 fails and shows a warning with
					// both values. A minimum of 0 turns the check off.
					valid = false;

					MessageBox.Show(string.Format(UILocals.MsgMinimumPurchase, refundAmounts.TotalPurchaseAmount.DecimalValue, serviceBlock.SelectedService.MinimumPurchase), UILocals.CaptionError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

				if (valid && serviceBlock.IsVATOff)
				{
					// When VAT is off, any notification other than None from the refund block
					// makes the entries invalid.
					var result = refundAmounts.CheckNotification();

					if (!result.Equals(NotificationActions.None))
					{
						valid = false;
					}
				}
				#endregion
			}

			return valid;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public ITransactionSearchParameters GetSearchParameter()
		{
			// ExactMatch is set to false. Shop fields are filled only when a shop is selected, and
			// tourist fields only when tourist details exist; otherwise they keep their defaults.
			ITransactionSearchParameters request = new TransactionSearchParameters();
			request.ExactMatch = false;

			if (!Object.Equals(serviceBlock.SelectedShop, null))
			{
				request.ShopCountryCode = serviceBlock.SelectedShop.ShopInformation.ShopCountryCode;
				request.ShopID = serviceBlock.SelectedShop.ShopInformation.ShopID;
			}

			if (!Object.Equals(touristBlock.TouristDetails, null))
			{
				request.TouristFirstName = touristBlock.TouristDetails.FirstName;
				request.TouristLastName = touristBlock.TouristDetails.LastName;
				request.TouristPassportNumber = touristBlock.TouristDetails.PassportNumber;
			}

			return request;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="fieldName"></param>
		/// <returns></returns>
		public object GetFieldValue(string fieldName)
		{
			// Blocks are asked in a fixed order and the first non-null value is returned, so when
			// two blocks know a field name the earlier block wins. Refund amounts are asked last,
			// and their result is returned even if it is null.
			object retVal = null;

			retVal = touristBlock.GetFieldValue(fieldName);
			if (!Object.Equals(retVal, null))
			{
				return retVal;
			}

			retVal = serviceBlock.GetFieldValue(fieldName);
			if (!Object.Equals(retVal, null))
			{
				return retVal;
			}

			retVal = nordicdetailedAmountsBlock.GetFieldValue(fieldName);
			if (!Object.Equals(retVal, null))
			{
				return retVal;
			}

			retVal = detailedAmountsBlock.GetFieldValue(fieldName);
			if (!Object.Equals(retVal, null))
			{
				return retVal;
			}

			retVal = refundAmounts.GetFieldValue(fieldName);

			return retVal;
		}
		#endregion

		#region Event Handlers (Client Event, UI Event)
		/// <summary>
		/// 
		/// </summary>
		/// <param name="parameters"></param>
		/// <returns></returns>
		public ITransactionResultItem OnSearchTransaktion1205(ITransactionSearchItem parameters)
		{
			// Each On... wrapper raises its event directly and returns the handler's result, or
			// the last handler's result when several are attached. With no handler it returns
			// null, which callers must handle.
			if (!Object.Equals(SearchTransaktion1205, null))
			{
				return SearchTransaktion1205(this, new SearchTransaktionEventArgs(parameters));
			}

			return null;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		public ITouristDetails OnGetTourist(ITravellerRequest request)
		{
			if (!Object.Equals(GetTourist, null))
			{
				return GetTourist(this, new TokenRequestEventArgs(request));
			}

			return null;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="shopInfo"></param>
		/// <returns></returns>
		public IDeskConfiguration OnGetDeskConfiguration(ShopInformation shopInfo)
		{
			if (!Object.Equals(GetDeskConfiguration, null))
			{
				return GetDeskConfiguration(this, new GetDeskConfigurationEventArgs(shopInfo));
			}

			return null;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		public ITFSTransaction OnGetTransaktion(long request)
		{
			if (!Object.Equals(GetTransaktion, null))
			{
				return GetTransaktion(this, new GetTransaktionEventArgs(request));
			}

			return null;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		public ICheque OnGetTotals(IChequeRequest request)
		{
			if (!Object.Equals(GetTotals, null))
			{
				return GetTotals(this, new ChequeRequestEventArgs(request));
			}

			return null;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		public ICheque OnGetClientAmounts(IChequeRequest request)
		{
			if (!Object.Equals(GetClientAmounts, null))
			{
				return GetClientAmounts(this, new ChequeRequestEventArgs(request));
			}

			return null;
		}

		public DetailedAmounts[] OnGetReceiptSearchResult(POSServerInvokeEventArgs e)
		{
			if (!Object.Equals(GetReceiptSearchResult, null))
			{
				return GetReceiptSearchResult(this, e);
			}

			return null;
		}

		public List<ShopResponse> GetShopList()
		{
			// Unlike LoadDefaultSettings, the single-shop entry here copies only the shop code,
			// name, desk ID and shop ID. Child shops are copied into a new list, so adding to or
			// removing from the result does not change deskInfo's list.
			List<ShopResponse> shops = new List<ShopResponse>();

			if (Object.Equals(deskInfo.ChildShops, null) || deskInfo.ChildShops.Count == 0)
			{
				ShopResponse sr = new ShopResponse() { ShopCode = deskInfo.ShopData.ShopCode, ShopInformation = new ShopInformation() { DeskID = deskInfo.ShopData.DeskID, ShopID = deskInfo.ShopData.ShopID }, ShopName1 = deskInfo.ShopData.ShopName1 };
				shops.Add(sr);
			}
			else
			{
				foreach (ShopResponse child in deskInfo.ChildShops)
				{
					shops.Add(child);
				}
			}
			return shops;
		}

		/// <summary>
		/// When client data validation fails display warning.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Invalid property.</param>
		private void cdv_InvalidProperty(object sender, InvalidPropertyEventArgs e)
		{
			// A null argument is ignored. Otherwise the failing validation's action is shown, and
			// the remaining validations are cancelled.
			if (!object.Equals(e, null))
			{
				cdv.ShowMessageBox(e.Validation.Action);
				e.CancelOtherValidation = true;
			}
		}
		#endregion

		#region Private Helper Methods
		/// <summary>
		/// 
		/// </summary>
		private void ClearAllFields()
		{
			// Cached search results are dropped first, so nothing from an earlier transaction
			// carries over into the cleared form.
			searchResult = null;
			tokenSearchResult = null;
			touristBlock.Clear();
			// serviceBlock.Clear takes the free-text flag and returns it, so the block decides the
			// value used on the next clear.
			deleteFreeTextWhenClear = serviceBlock.Clear(deleteFreeTextWhenClear);
			if (NordicBlock.FormIsLoadedNordic)
			{
				nordicdetailedAmountsBlock.Clear();
			}
			else
			{
				detailedAmountsBlock.Clear();
			}

			List<IGood> tempGoods = deskInfo.Goods;
			List<IGood> goods = new List<IGood>();

			// The goods list gets a blank first entry followed by every desk good with a non-zero
			// GoodID. For example, desk goods with IDs 0, 5 and 7 give blank, 5, 7. With no desk
			// goods the list stays empty, without the blank entry.
			if (tempGoods != null && tempGoods.Count > 0)
			{
				goods.Add(new Good());
				goods[0].Description = string.Empty;

				for (int i = 0; i < tempGoods.Count; i++)
				{
					if (tempGoods[i].GoodID != 0)
					{
						goods.Add(tempGoods[i]);
					}
				}
			}

			detailedAmountsBlock.Goods = goods;
			detailedAmountsBlock.AddNewRowsToBindingSource(dsList);
			// nordicdetailedAmountsBlock is cleared in either branch above.
			nordicdetailedAmountsBlock.Clear();

			refundAmounts.Clear();

			if (TouristBlock.FormIsLoaded && !useWizardStyle)
			{
				this.ActiveControl = touristBlock;

				// Focus goes to the first selectable control of the tourist, service or detailed
				// amounts block, in that order, and to the form itself if none takes it. This
				// happens only in table mode with the tourist block loaded.
				if (!this.touristBlock.SelectFirstControl() &&
					 !this.serviceBlock.SelectFirstControl() &&
					 !this.detailedAmountsBlock.SelectFirstControl())
				{
					this.Focus();
				}
			}
		}
		private void cmdPreviousCustomer_Click(object sender, EventArgs e)
		{
			try
			{
				// Reloads the tourist from the last cheque request. A filled tourist block is
				// replaced only after the user confirms. If the user declines, the form is left as
				// is, but the token input below is still rebuilt.
				setFlgPrevChequePrevTraveller(true);
				this.HideCntgTokenOnClick_PrevTraveller_PrevCheque();

				if (touristBlock.Filled)
				{
					if (YNQuestion(UILocals.MsgQuestionClearFilledCheque))
					{
						resetForm();
						lastState = States.Nothing;
						this.LoadTouristData(lastRequest.ChequeRequest);
						// The token search result is rebuilt from the last request, because
						// LastRequest_PrevCheqPrevTravellerTokenInput builds the token input from
						// it.
						tokenSearchResult = new TokenSearchResult(lastRequest.ChequeRequest.TouristInfoI
							, lastRequest.ChequeRequest.IsIdentityChecked
							, lastRequest.ChequeRequest.SalesAssistantCode);

						// The purchase time is set to now only on the confirm path, after
						// resetForm has run.
						serviceBlock.PurchaseDateTime = DateTime.Now;
						touristBlock.DisableMandatoryFields();
					}
				}
				else
				{
					lastState = States.Nothing;
					this.LoadTouristData(lastRequest.ChequeRequest);
					tokenSearchResult = new TokenSearchResult(lastRequest.ChequeRequest.TouristInfoI
						, lastRequest.ChequeRequest.IsIdentityChecked
						, lastRequest.ChequeRequest.SalesAssistantCode);

					touristBlock.DisableMandatoryFields();
				}

				this.LastRequest_PrevCheqPrevTravellerTokenInput();
			}
			catch (Exception ex)
			{
				// Any exception is shown to the user instead of propagating.
				ErrorMsg.Show(ex);
			}
		}

		/// <summary>
		/// Add the prev-cheq-prev-traveller to the system for the corresponding input fields.
		/// </summary>
		/// <returns></returns>
		private TokenInput LastRequest_PrevCheqPrevTravellerTokenInput()
		{
			// Returns null and leaves currentTokenField unchanged when there is no tourist token.
			TokenInput ti = null;
			if (!Object.Equals(tokenSearchResult, null)
				&& !Object.Equals(tokenSearchResult.Tourist, null)
				&& !Object.Equals(tokenSearchResult.Tourist.TokenI, null)
				)
			{
				ti = new TokenInput();
				ti.SetToken(tokenSearchResult.Tourist.TokenI);
				if (tokenSearchResult.Tourist.TokenI.TokenType.Equals("G"))
				{
					short cc = -1;
					// A failed parse leaves cc at 0, and any code of 0 or below skips the prefix.
					short.TryParse(tokenSearchResult.Tourist.CountryCode.ToString(), out cc);

					if (cc > 0)
					{
						// The prefix is added only to a lookup value with no '+' in it. For
						// example, country 12 with lookup value ABC gives G+12+ABC, and a value
						// that already contains '+' is kept. Only the displayed token's copy is
						// changed.
						if (tokenSearchResult.Tourist.TokenI.TokenLookupValue.Split('+').Length == 1)
							ti.DisplayToken.Token.TokenLookupValue = "G+" + cc.ToString() + "+" + tokenSearchResult.Tourist.TokenI.TokenLookupValue;
					}
				}
				currentTokenField.PrevChequePrevTravellerTokenInput = ti;
			}

			return ti;
		}

		/// <summary>
		/// 
		/// </summary>
		private void HideCntgTokenOnClick_PrevTraveller_PrevCheque()
		{
			// Contingency issuing is switched off. A token of the contingency type is removed from
			// the last request and the token field is cleared, while any other token becomes the
			// displayed contingency token.
			touristBlock.IsContingencyIssuing = false;

			if (isContingencyTokenType())
			{
				//Button: Cleared
				lastRequest.ChequeRequest.TouristInfoI.TokenI = null;
				touristBlock.Token.Clear();
			}
			else
			{
				//Button: Not Cleared
				touristBlock.DisplayContgToken = lastRequest.ChequeRequest.TouristInfoI.TokenI;
			}
		}

		/// <summary>
		/// Checks if Contingency Token type is set.
		/// </summary>
		/// <returns></returns>
		private bool isContingencyTokenType()
		{
			// True only when the request, the tourist info and the token are all non-null and the
			// token type equals T.
			if (!Object.Equals(lastRequest.ChequeRequest, null)
			 && !Object.Equals(lastRequest.ChequeRequest.TouristInfoI, null)
			 && !Object.Equals(lastRequest.ChequeRequest.TouristInfoI.TokenI, null)
			 && !string.IsNullOrEmpty(lastRequest.ChequeRequest.TouristInfoI.TokenI.TokenType)
			 && lastRequest.ChequeRequest.TouristInfoI.TokenI.TokenType == "T")
				return true;
			else return false;

		}

		public bool TouristCountryValid(IChequeRequest request)
		{
			// When blocked countries are ignored, the check is skipped and the method returns
			// true.
			if (!uiOptions.IgnoreBlockedCountries)
			{
				// test downloaded blocked countries
				if (Object.Equals(blockedCountries, null))
				{
					// The blocked list is fetched from the host only once and then cached. If no
					// handler is attached, this call throws, and it needs the GetBlockedCountries event. A null
					// result makes the loop below throw.
					blockedCountries = GetBlockedCountries(this, new ChequeRequestEventArgs(request));
				}

				// check if tourist country is blocked
				for (int i = 0; i < blockedCountries.BlockedCountry.Length; i++)
				{
					// A match on the tourist's country code shows a warning and returns false at
					// once. If no country matches, the method returns true.
					if (touristBlock.TouristDetails.CountryCode == blockedCountries.BlockedCountry[i].CountryCode)
					{
						MessageBox.Show(UILocals.ExTouristCountryNotEligable, UILocals.MsgCaptionWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
					}

				}
			}

			return true;
		}
		#endregion

		private void cmdVoidLastIssuedChequeToolStripMenuItem_Click(object sender, EventArgs e)
		{

			// Looks up the last issued document by its numeric identifier and keeps the result for
			// voiding. It then runs the void handler with a null sender and null arguments.
			tmp_searchResult_ToVoid = new SearchResults(OnSearchTransaktion1205(GetDetailedItemFromDocID(lastNumericDocIdentifier)));

			cmdVoidLastIssuedCheque_Click(null, null);
		}
	}
}
