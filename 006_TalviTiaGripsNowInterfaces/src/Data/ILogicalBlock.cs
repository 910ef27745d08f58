using System;
using System.Xml.Serialization;

namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// A named configuration block that services and payment methods refer to.
    /// </summary>
    public interface ILogicalBlock
    {
        /// <summary>
        /// description of logical block's purpose
        /// </summary>
        String BlockDescription { get; set; }

        /// <summary>
        /// unique ID for logical block
        /// </summary>
        String BlockID { get; set; }

        /// <summary>
        /// type of the logical block
        /// </summary>
        String BlockType { get; set; }

        /// <summary>
        /// name of the logical block
        /// </summary>
        String Name { get; set; }
    }
}
