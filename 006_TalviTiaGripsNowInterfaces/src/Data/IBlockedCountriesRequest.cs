namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// This interface is internal, so it is not part of the public contract.
    /// </summary>
    internal interface IBlockedCountriesRequest
    {
        /// <summary>
        ///  Tourist's country iso code
        /// </summary>
        int BlockedCountriesRequest { get; set; }
    }
}
