namespace TalviTia.GripsNow.UserInterface.DisplayOptions
{
	using System;
	using System.Xml.Serialization;
	
	/// <summary>
	/// The menu commands.
	/// </summary>
	[Serializable]
	public enum Command
	{
        /// <summary>
        /// Cheque command.
        /// </summary>
        [XmlEnum(Name = "cmdNewCheque")] cmdNewCheque,

        /// <summary>
        /// Cheque for previous customer command.
        /// </summary>
        [XmlEnum(Name = "cmdNewChequePrevCustomer")] cmdNewChequePrevCustomer,

        /// <summary>
        /// Print cheque.
        /// </summary>
        [XmlEnum(Name = "cmdPrintCheque")] cmdPrintCheque,

        /// <summary>
        /// Edit cheque.
        /// </summary>
        [XmlEnum(Name = "cmdEditCheque")] cmdEditCheque,

        /// <summary>
        /// Amend cheque.
        /// </summary>
        [XmlEnum(Name = "cmdAmendCheque")] cmdAmendCheque,

        /// <summary>
        /// Reprint cheque.
        /// </summary>
        [XmlEnum(Name = "cmdReprintCheque")] cmdReprintCheque,

        /// <summary>
        /// Void cheque command.
        /// </summary>
        [XmlEnum(Name = "cmdVoidCheque")] cmdVoidCheque,

        /// <summary>
        /// Customer search command.
        /// </summary>
        [XmlEnum(Name = "cmdCustomerSearch")] cmdCustomerSearch,

        /// <summary>
        /// Cheque search command.
        /// </summary>
        [XmlEnum(Name = "cmdChequeSearch")] cmdChequeSearch,

        /// <summary>
        /// Previous cheque command.
        /// </summary>
        [XmlEnum(Name = "cmdPreviousCheque")] cmdPreviousCheque,

        /// <summary>
        /// Previous customer command.
        /// </summary>
        [XmlEnum(Name = "cmdPreviousCustomer")] cmdPreviousCustomer,

        /// <summary>
        /// Edit configuration file.
        /// </summary>
        [XmlEnum(Name = "cmdConfigure")] cmdConfigure,

        /// <summary>
        /// Terminate this application.
        /// </summary>
        [XmlEnum(Name = "cmdExit")] cmdExit,

        /// <summary>
        /// About box.
        /// </summary>
        [XmlEnum(Name = "cmdAbout")] cmdAbout,

        /// <summary>
        /// Goto next step.
        /// </summary>
        [XmlEnum(Name = "cmdWizardNext")] cmdWizardNext,

        /// <summary>
        /// Goto previous step.
        /// </summary>
        [XmlEnum(Name = "cmdWizardPrevious")] cmdWizardPrevious,

        /// <summary>
        /// Cancel wizard.
        /// </summary>
        [XmlEnum(Name = "cmdWizardCancel")] cmdWizardCancel,

        /// <summary>
        /// Report command.
        /// </summary>
        [XmlEnum(Name = "cmdGripsMXReport")] cmdGripsMXReport,

        ///<summary>
        /// Execute refund calculation involving VAT-termnals
        /// </summary>
        [XmlEnum(Name = "cmdCalculateRefund")] cmdCalculateRefund
    }
}
