/*
 * Loads country records from an XML string held in the project resources and looks them up by one
 * of four fields. The reader is created with the object, and CountryLoad walks it forward once,
 * filling the list that CountrySearch scans. Searching before loading finds nothing and returns
 * the fallback record. Because the reader cannot rewind, a second CountryLoad call adds no
 * records.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using log4net;
using log4net.Config;

namespace I1UserInterface
{
    public class CountryManager
    {
        public struct CountryData
        {
            public string Alfa1Code;
            public string Alfa2Code;
            public int NumericCode;
            public string Name;
        }
        private XmlReader xr = XmlReader.Create(new StringReader(I1UserInterface.Properties.Resources.Country));
        private List<CountryData> CountryList = new List<CountryData>();

        public void CountryLoad()
        {
            // One struct value is reused for every record, and Add stores a copy, so a field
            // missing from a later record keeps the previous record's value.
            CountryData Country = new CountryData();
            while (xr.Read())
            {
                if (xr.NodeType == XmlNodeType.Element)
                {
                    // Each ReadToFollowing moves forward only, so the four tags must appear in
                    // this order. If one is absent, the reader reaches the end, the node type is
                    // no longer Element and the field is skipped.
                    xr.ReadToFollowing("alpha1");
                    if (xr.NodeType == XmlNodeType.Element) { Country.Alfa1Code = xr.ReadElementContentAsString(); }
                    xr.ReadToFollowing("alpha2");
                    if (xr.NodeType == XmlNodeType.Element) { Country.Alfa2Code = xr.ReadElementContentAsString(); }
                    xr.ReadToFollowing("code");
                    if (xr.NodeType == XmlNodeType.Element) { Country.NumericCode = xr.ReadElementContentAsInt(); }
                    xr.ReadToFollowing("name");
                    if (xr.NodeType == XmlNodeType.Element) { Country.Name = xr.ReadElementContentAsString(); }
                    CountryList.Add(Country);
                }
            }
        }

        public CountryData CountrySearch(string search, int search_field)
        {
            // Uppercasing applies to all four fields, so names match only if they are stored in
            // uppercase; a null search throws here.
            search = search.ToUpper();
            if (search == "276") { search = "280"; }

            switch (search_field)
            {
                case 0:
                    foreach (CountryData item in CountryList)
                    {
                        if (item.Alfa1Code == search)
                            return item;
                    }
                    break;
                case 1:
                    foreach (CountryData item in CountryList)
                    {
                        if (item.Alfa2Code == search)
                            return item;
                    }
                    break;
                case 2:
                    foreach (CountryData item in CountryList)
                    {
                        // This compares decimal text, either unpadded or in the three-digit
                        // form with leading zeros, such as "040".
                        if (Convert.ToString(item.NumericCode) == search || item.NumericCode.ToString("D3") == search)
                            return item;
                    }
                    break;
                case 3:
                    foreach (CountryData item in CountryList)
                    {
                        if (item.Name == search)
                            return item;
                    }
                    break;
            }

            // Returned when nothing matches or search_field is outside 0 to 3; NumericCode 999
            // marks this no-match result.
            CountryData Country;
            Country.Alfa1Code = "";
            Country.Alfa2Code = "";
            Country.Name = "";
            Country.NumericCode = 999;
            return Country;
        }
    }
}
