/*
 * Orders Country entries by ascending numeric code: 0 for equal codes, -1 when x's code is lower
 * and 1 when it is higher.
 */
using System.Collections;
using System.Collections.Generic;
using CyroNia.common.util.xml;

namespace CyroNia.common.util.xml
{
    class CountryComparer : IComparer<Country>
    {
        public int Compare(Country x, Country y)
        {
            if (x.code == y.code)
            {
                return 0;
            }

            if(x.code >= y.code)
            {
                return 1;
            }

            return -1;
        }
    }
}
