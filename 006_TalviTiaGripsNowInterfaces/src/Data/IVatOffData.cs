namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// This is the VatOff data attached to a transaction.
    /// </summary>
    public interface IVatOffData
    {
        /// <summary>
        /// Gets or sets a value indicating whether the shop takes risk or not.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the shop takes the risk; otherwise, <c>false</c>.
        /// </value>
        bool ShopTakesRisk { get; set; }

        /// <summary>
        /// Gets or sets the traveller fee.
        /// </summary>
        /// <value>
        /// The traveller fee.
        /// </value>
        ITravellerFee TravellerFeeI { get; set; }
    }
}
