using System;
using System.Windows.Forms;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.UserInterface.Controls;

namespace TalviTia.GripsNow.UserInterface
{
	/// <summary>
	/// Enum representing the state of a transaction
	/// </summary>
	public enum States
	{
		/// <summary>
		/// Nothing to do yet
		/// </summary>
		Nothing,

		/// <summary>
		/// Transaction has already been issued
		/// </summary>
		Issued,

		/// <summary>
		/// Issued transaction has already been reissued
		/// </summary>
		ReIssued,

		/// <summary>
		/// Issued transaction has already been amended
		/// </summary>
		Amended,

		/// <summary>
		/// Issued transaction has already been consolidated
		/// </summary>
		Consolidated,

		/// <summary>
		/// Issued transaction has already been voided
		/// </summary>
		Voided
	}

	/// <summary>
	/// Enum representing the behavior of the transaction
	/// </summary>
	public enum PrintBehaviors
	{
		/// <summary>
		/// Transaction has to be issued
		/// </summary>
		Issue,

		/// <summary>
		/// Transaction has to be reissued
		/// </summary>
		ReIssue,

		/// <summary>
		/// Transaction has to be amended
		/// </summary>
		Amend,

		/// <summary>
		/// Transaction has to be consolidated
		/// </summary>
		Consolidate,

		/// <summary>
		/// Transaction has to be reprinted
		/// </summary>
		Reprint,

		/// <summary>
		/// Transaction has to be voided
		/// </summary>
		Voiding
	}

	/// <summary>
	/// Enum representing the result of a printing
	/// </summary>
	public enum PrintResultEnum
	{
		/// <summary>
		/// chequeid
		/// </summary>
		Successfull,

		/// <summary>
		/// printing error, try again
		/// </summary>
		Reprint,

		/// <summary>
		/// no printing available, void cheque
		/// </summary>
		Void
	}

	/// <summary>
	/// Eventhandler for the UAccountNumberControl
	/// </summary>
	public delegate void IsTouristEligibleEventHandler(object sender, EventArgs e);

	/// <summary>
	/// Eventhandler for POS server login requests
	/// </summary>
	public delegate void LoginRequestEventHandler(object sender, POSServerInvokeEventArgs e);

	/// <summary>
	/// Eventhandler thrown after the invoking of the POS server has been cancelled.
	/// </summary>
	public delegate void LoginCancelEventArgs(object sender, EventArgs e);

	/// <summary>
	/// Eventhandler for POS server issue requests
	/// </summary>
	public delegate void IssueChequeRequestEventHandler(object sender, ChequeRequestEventArgs e);

	/// <summary>
	/// Eventhandler for POS server amend cheque request
	/// </summary>
	public delegate void AmendChequeRenderedRequestEventHandler(object sender, AmendChequeRenderedRequestEventArgs e);

	/// <summary>
	/// Eventhandler for POS server consolidate cheque
	/// </summary>
	public delegate void ConsolidateChequeRequestEventHandler(object sender, ConsolidateChequeRequestEventArgs e);

	/// <summary>
	/// Eventhandler for POS server re-print cheque
	/// </summary>
	public delegate void ReprintChequeEventHandler(object sender, EventArgs e);

	/// <summary>
	/// Eventhandler for POS server re-issue cheque
	/// </summary>
	public delegate void ReissueChequeRequestEventHandler(object sender, ReissueRequestEventArgs e);

	/// <summary>
	/// Eventhandler for POS server void cheque request
	/// </summary>
	public delegate IVoidResult VoidRequestEventHandler(object sender, VoidRequestEventArgs e);

	/// <summary>
	/// Eventhandler handling re-rendered issue requests.
	/// </summary>
	public delegate void IssueRenderedChequeRequestEventHandler(object sender, ChequeRequestEventArgs e);

	/// <summary>
	/// Eventhandler handling re-rendered reissue requests.
	/// </summary>
	public delegate void ReissueRenderedChequeRequestEventHandler(object sender, ReissueRequestEventArgs e);

	/// <summary>
	/// UserInterface event handler.
	/// </summary>
	public delegate void POSUIEventHandler(object sender, POSUIEventArgs args);

	/// <summary>
	/// Delegate for the handling of confirm changes
	/// </summary>
	public delegate void ConfirmationRequestEventHandler(object sender, ConfirmationEventArgs e);

	/// <summary>
	/// Delegate for event handling changing configurations.
	/// </summary>
	public delegate void ChangeConfigurationEventHandler(object sender, ChangeConfigurationEventArgs e);

	/// <summary>
	/// Enum to check the IndexChangeEvent of the GoodsTypeCombobox
	/// </summary>
	public enum EnumGoodsTypeIndex
	{
		/// <summary>
		/// Values match the GoodsTypeCombobox item indexes, so the combobox item order must stay
		/// the same.
		/// </summary>
		AllGoods = 0,
		StandardGoods = 1,
		LuxuryGoods = 2
	}

	/// <summary>
	/// Diese Klasse stellt die Eventhandler zur Verfügung, die Daten zurück geben.
	/// </summary>
	public delegate void GetGenericEventHandler(object sender, GenericEventArgs e);

	/// <summary>
	/// Event delegates that return a result let the raising control get data back synchronously
	/// from the handler.
	/// </summary>
	public delegate ITransactionResultItem SearchTransaktionEventHandler(object sender, SearchTransaktionEventArgs e);

	public delegate ITFSTransaction GetTransaktionEventHandler(object sender, GetTransaktionEventArgs e);

	public delegate ITouristDetails GetTouristEventHandler(object sender, TokenRequestEventArgs e);

	public delegate IDeskConfiguration GetDeskConfigurationEventHandler(object sender, GetDeskConfigurationEventArgs e);

	/// <summary>
	/// Totals and client amounts share ChequeRequestEventArgs and both return the computed cheque.
	/// </summary>
	public delegate ICheque GetTotalsEventHandler(object sender, ChequeRequestEventArgs e);

	public delegate ICheque GetClientAmountsEventHandler(object sender, ChequeRequestEventArgs e);

	/// <summary>
	/// Lets the handler return the blocked-country response for a cheque request.
	/// </summary>
	public delegate BlockedCountryResponse GetBlockedCountriesEventHandler(object sender, ChequeRequestEventArgs e);

	public delegate void ReadItemsEventHandler(object sender, EventArgs e);

	/// <summary>
	/// Toggles a POS UI switch by the given flag.
	/// </summary>
	public delegate void SwitchPOSUIchalterEventHandler(bool schalter);

	public delegate void InvalidPropertyEventHandler(object sender, InvalidPropertyEventArgs e);

	/// <summary>
	/// Same shape as IBlockControl.GetFieldValue, so that method can be passed as this delegate.
	/// </summary>
	public delegate object GetFieldValue(string fieldName);

	/// <summary>
	/// Describes the different states of the voluntary VAT refund receipt.
	/// </summary>
	public enum VATOffStates
	{
		/// <summary>
		/// No problems.
		/// </summary>
		Valid,

		/// <summary>
		/// Data wrong.
		/// </summary>
		InValid,

		/// <summary>
		/// Internal server base problem.
		/// </summary>
		ShopTakesRisk
	}

	/// <summary>
	/// Describes the three types of transaction forms that differ in length.
	/// </summary>
	internal enum TransactionTypes
	{
		/// <summary>
		/// Indicates the default transaction form (PTFS aka C-Form).
		/// </summary>
		pTFS,

		/// <summary>
		/// Indicates the extended transaction form (XTFS aka C-Form second copy).
		/// </summary>
		xTFS,

		/// <summary>
		/// Indicates the extensive transaction form (ETFS aka BIZ form).
		/// </summary>
		eTFS
	}
}

namespace TalviTia.GripsNow.UserInterface.Controls
{
	/// <summary>
	/// Eventhandler for returning the receipt
	/// </summary>
	public delegate DetailedAmounts[] ReceiptRequestEventHandler(object sender, POSServerInvokeEventArgs e);

	/// <summary>
	/// Delegate to set the amount fields to zero
	/// </summary>
	public delegate void AmountChangedEventHandler(object sender, EventArgs e);

	/// <summary>
	/// Raised when a field value changes, with the details in FieldValueChangeEventArgs.
	/// </summary>
	public delegate void FieldValueChangeEventHandler(object sender, FieldValueChangeEventArgs e);

	/// <summary>
	/// Tells a receiver what to do after a notification: nothing, reset or stop.
	/// </summary>
	public enum NotificationActions
	{
		None = 0,
		Reset = 1,
		Stop = 2
	}
}
