using System;

namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// EventArgs class containing values for the reconfiguration of the Desk.
    /// </summary>
    public class ChangeConfigurationEventArgs : EventArgs
    {
        /// <summary>
        /// All flags default to false when the parameterless constructor is used.
        /// </summary>
        private bool showDetailDescription;
        private bool showLuxury;
        private bool _invoiceVisible;
        private bool showPortofEntryGrid;
        private bool showQtyBaseCalcAdvTab;
        /// <summary>
        /// Defaults to "Line"; the other selection is "Description". Neither constructor changes
        /// it.
        /// </summary>
        private string quantityBaseItemType = "Line";
        /// <summary>
        /// -1 is the default when no shop id is given.
        /// </summary>
        private long _shopId = -1;

        /// <summary>
        /// ChangeConfigurationEventArgs Constructor
        /// </summary>
        public ChangeConfigurationEventArgs()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="shopId"></param>
        /// <param name="invoiceVisible"></param>
        /// <param name="showLuxury"></param>
        /// <param name="showDetailDescription"></param>
        /// <param name="showPortofEntryGrid"></param>
        public ChangeConfigurationEventArgs(long shopId,
            bool invoiceVisible,
            bool showLuxury,
            bool showDetailDescription,
            bool showPortofEntryGrid,
            bool showQtyBaseCalcAdvTab)
        {
            this.showLuxury = showLuxury;
            this._shopId = shopId;
            this._invoiceVisible = invoiceVisible;
            this.showDetailDescription = showDetailDescription;
            this.showPortofEntryGrid = showPortofEntryGrid;
            this.showQtyBaseCalcAdvTab = showQtyBaseCalcAdvTab;
        }

        /// <summary>
        /// Gets/Sets the unique id identifying the shop to display
        /// </summary>
        public long ShopId
        {
            get { return _shopId; }
            set { _shopId = value; }
        }

        /// <summary>
        /// Gets/Sets a value which indicates whether the invoice is visible
        /// </summary>
        public bool InvoiceVisible
        {
            get { return _invoiceVisible; }
            set { _invoiceVisible = value; }
        }

        /// <summary>
        /// Gets/Sets whether the luxury tab is visible to the user or not
        /// </summary>
        public bool ShowLuxury
        {
            get { return showLuxury; }
            set { showLuxury = value; }
        }

        /// <summary>
        /// Gets whether the detail description tab is visible to the user or not
        /// </summary>
        public bool ShowDetailDescription
        {
            // Read-only, so it can only be set through the constructor.
            get { return showDetailDescription; }
        }

        /// <summary>
        /// Gets/Sets whether the port of entry grid is visible.
        /// </summary>
        public bool ShowPortofEntryGrid
        {
            get { return showPortofEntryGrid; }
            set { showPortofEntryGrid = value; }
        }

        /// <summary>
        /// Gets whether the Advanced tab is visible to the user or not
        /// </summary>
        public bool ShowQtyBaseCalcAdvTab
        {
            // Read-only, so it can only be set through the constructor.
            get
            {
                return showQtyBaseCalcAdvTab;
            }
        }

        /// <summary>
        /// Gets/Sets the Quantity Base Item Type selection (Line or Description)
        /// </summary>
        public string QuantityBaseItemType
        {
            get { return quantityBaseItemType; }
            set { quantityBaseItemType = value; }
        }
    }
}
