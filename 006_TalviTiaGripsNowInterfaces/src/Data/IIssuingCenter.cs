using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// Contains all configuration data for a complete airport. Shops available in an airport will use the same goods.
    /// Contains data per each available shop
    /// </summary>
    public interface IIssuingCenter
    {
        /// <summary>
        /// The issuing center number
        /// </summary>
        String IssuingCenterId { get; set; }

        /// <summary>
        /// The name of the issuing center
        /// </summary>
        String Name { get; set; }

        /// <summary>
        /// The shops of the issuing center.
        /// </summary>
        List<IShopResponse> Shops { get; set; }
    }
}
