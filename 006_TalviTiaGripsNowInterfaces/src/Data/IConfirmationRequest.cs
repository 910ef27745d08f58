using System;
namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// Confirms that a shop has received the cheque with the given numeric identifier.
    /// </summary>
    public interface IConfirmationRequest
    {
        /// <summary>
        /// Shop informations
        /// </summary>
        IShopInformation ShopInformationI { get; set; }

        /// <summary>
        /// The cheque numeric identifier
        /// </summary>
        String NumericDocIdentifier { get; set; }
    }
}
