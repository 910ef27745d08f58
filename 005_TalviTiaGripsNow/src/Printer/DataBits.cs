namespace TalviTia.GripsNow.Printer
{
    /// <summary>
    /// ENUM represents data bits
    /// </summary>
    public enum DataBits
    {
        /// <summary>
        /// None
        /// </summary>
        DBNone=0,

        /// <summary>
        /// 5 bits
        /// </summary>
        DB5=5,

        /// <summary>
        /// 6 bits
        /// </summary>
        DB6=6,

        /// <summary>
        /// 7 bits
        /// </summary>
        DB7=7,

        /// <summary>
        /// 8 bits
        /// </summary>
        DB8=8,
    };
}
