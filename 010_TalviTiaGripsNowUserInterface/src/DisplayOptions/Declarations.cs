namespace TalviTia.GripsNow.UserInterface.DisplayOptions
{
    /// <summary>
    /// Provides defintion constants to document structures.
    /// </summary>
    public struct Declarations
    {
        /// <summary>
        /// Schema version.
        /// </summary>
        public const string SchemaVersion = @"";
    }
}
