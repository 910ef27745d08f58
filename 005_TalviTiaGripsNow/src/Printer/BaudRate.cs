namespace TalviTia.GripsNow.Printer
{
    /// <summary>
    /// ENUM represents baud rates
    /// </summary>
    public enum BaudRate
    {
        /// <summary>
        /// None
        /// </summary>
        BRNone=0, 

        /// <summary>
        /// 300bps
        /// </summary>
        BR300=300,

        /// <summary>
        /// 600bps
        /// </summary>
        BR600=600,

        /// <summary>
        /// 1200bps
        /// </summary>
        BR1200=1200,

        /// <summary>
        /// 1800bps
        /// </summary>
        BR1800=1800,

        /// <summary>
        /// 2400bps
        /// </summary>
        BR2400=2400,

        /// <summary>
        /// 3600bps
        /// </summary>
        BR3600=3600,

        /// <summary>
        /// 4800bps
        /// </summary>
        BR4800=4800,    
        
        /// <summary>
        /// 7200bps
        /// </summary>
        BR7200=7200,

        /// <summary>
        /// 9600bps
        /// </summary>
        BR9600=9600,

        /// <summary>
        /// 14400bps
        /// </summary>
        BR14400=14400,

        /// <summary>
        /// 19200bps
        /// </summary>
        BR19200=19200,

        /// <summary>
        /// 28800bps
        /// </summary>
        BR28800=28800,

        /// <summary>
        /// 38400bps
        /// </summary>
        BR38400=38400,

        /// <summary>
        /// 57600
        /// </summary>
        BR57600=57600,
    };
    
}
