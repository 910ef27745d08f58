using System;

namespace TalviTia.GripsNow.Helper
{
    /// <summary>
    /// Standard keyword definitions
    /// </summary>
	public struct Keywords
    {
        /// <summary>
        /// Input Keyword. Value="input"
        /// </summary>
        internal const string Input = "input";

        /// <summary>
        /// Output keyword. Value="output"
        /// </summary>
        internal const string Output = "output";

        /// <summary>
        /// Action keyword. Value="action"
        /// </summary>
        internal const string Action = "action";

        /// <summary>
        /// Performance keyword. Value="performance"
        /// </summary>
        internal const string Performance = "performance";
        
        /// <summary>
        /// Print keyword. Value="print"
        /// </summary>
        internal const string Print = "print";

        /// <summary>
        /// Help keyword. Value="?"
        /// </summary>
        internal const string Help1 = "?";

        /// <summary>
        /// Help keyword. Value="help"
        /// </summary>
        internal const string Help = "help";
    }
}
