namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// Eligibility is checked from only a card number prefix plus the shop country, so the full
    /// card number is not needed.
    /// </summary>
    public interface ITouristEligibleRequest
    {
        /// <summary>
        /// Gets or sets the card number prefix.
        /// </summary>
        /// <value>
        /// The card number prefix.
        /// </value>
        string CardNumberPrefix
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the shop country code.
        /// </summary>
        /// <value>
        /// The shop country code.
        /// </value>
        int ShopCountryCode
        {
            get;
            set;
        }
    }
}
