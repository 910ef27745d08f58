namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// These are the shop's settings for VatOff, the card-based instant refund.
    /// </summary>
    public interface IVatOffConfiguration
    {
        /// <summary>
        /// Gets or sets the name of the not supported card behaviour.
        /// </summary>
        /// <value>
        ///   The not supported card behaviour.
        /// </value>
        string NotSupportedCardBehaviour { get; set; }

        /// <summary>
        /// Gets or sets the notification amount.
        /// </summary>
        /// <value>
        ///   The notification amount.
        /// </value>
        decimal NotificationAmount { get; set; }

        /// <summary>
        /// Gets or sets the notification phone number.
        /// </summary>
        /// <value>
        ///   The notification phone number.
        /// </value>
        string NotificationPhoneNumber { get; set; }

        /// <summary>
        /// TravellerFeeI has only a getter here, so callers cannot replace the fee configuration
        /// through this interface.
        /// </summary>
        ITravellerFeeConfiguration TravellerFeeI { get; }

        /// <summary>
        /// Gets or sets the amount at which VatOff is only applied.
        /// </summary>
        /// <value>
        ///   The vat off plus notification amount.
        /// </value>
        decimal VatOffPlusNotificationAmount { get; set; }

        /// <summary>
        /// Gets or sets the name of the use card holder name type.
        /// </summary>
        /// <value>
        /// The name of the use card holder name type.
        /// </value>
        string UseCardHolderName { get; set; }

        /// <summary>
        /// HideCreditCardBlock hides the card entry block on the form.
        /// </summary>
        bool HideCreditCardBlock
        {
            get;
            set;
        }
    }
}
