namespace CyroNia.common.tfs
{
    /// <summary>
    /// contains amounts data for a refund
    /// </summary>
    public class Amount
    {
        /// <summary>
        /// All three amounts are plain doubles that are stored separately. Nothing keeps gross
        /// equal to net plus VAT.
        /// </summary>
        private double grossAmount;
        private double netAmount;
        private double vatAmount;

        /// <summary>
        /// gets or sets Net Amount
        /// </summary>
        public double NetAmount
        {
            get { return netAmount; }
            set { netAmount = value; }
        }

        /// <summary>
        /// gets or sets Gross Amount
        /// </summary>
        public double GrossAmount
        {
            get { return grossAmount; }
            set { grossAmount = value; }
        }

        /// <summary>
        /// gets or sets Vat Amount
        /// </summary>
        public double VatAmount
        {
            get { return vatAmount; }
            set { vatAmount = value; }
        }
    }
}
