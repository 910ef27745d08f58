using TalviTia.GripsNow.Interfaces;

namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    ///  Event args class to pass into the GetDeskConfiguration of UserInterface class.
    /// </summary>
    public class GetDeskConfigurationEventArgs
    {
        private ShopInformation shopInfo;
        /// <summary>
        /// Defaults to false when the single-argument constructor is used.
        /// </summary>
        bool _forceOverwrite;

        /// <summary>
        /// GetDeskConfigurationEverntArgs Constructor 
        /// </summary>
        /// <param name="shopInfo"></param>
        public GetDeskConfigurationEventArgs(ShopInformation shopInfo)
        {
            this.shopInfo = shopInfo;
        }
        /// <summary>
        ///  GetDeskConfigurationEventArgs Constructor 
        /// </summary>
        /// <param name="shopInfo"></param>
        /// <param name="forceOverwrite"></param>
        public GetDeskConfigurationEventArgs(ShopInformation shopInfo, bool forceOverwrite)
        {
            this._forceOverwrite = forceOverwrite;
            this.shopInfo = shopInfo;
        }

        /// <summary>
        /// Gets/Sets the shop information
        /// </summary>
        public ShopInformation ShopInformation
        {
            get { return shopInfo; }
            set { shopInfo = value; }
        }

        /// <summary>
        /// Gets/Sets whether the columns are rereshed
        /// </summary>
        public bool ForceOverwrite
        {
            get { return _forceOverwrite; }
            set { _forceOverwrite = value; }
        }
    }
}
