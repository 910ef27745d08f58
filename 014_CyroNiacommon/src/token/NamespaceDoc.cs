namespace CyroNia.common.token
{
    /// <summary>
    /// TokenTypes Enumeration
    /// </summary>
    class NamespaceDoc 
    {
    }
}
