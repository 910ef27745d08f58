/*
 * Builds TouristDetails objects with every listed property preset to an empty string, zero or the
 * current time, plus a public identifier field.
 */
using System;

namespace I1UserInterface
{
    public class SITouristDetails : TalviTia.GripsNow.Interfaces.TouristDetails
    {
        public string identifier = "";

        public SITouristDetails()
        {
            Address = "";
            // Both dates start at the local time of construction rather than a real travel date,
            // so callers must overwrite them.
            ArrivalDate = DateTime.Now;
            City = "";
            CountryCode = 0;
            CountryName = "";
            DepartureDate = DateTime.Now;
            EmailAddress = "";
            FinalDestinationCountryCode = 0;
            FinalDestinationCountryName = "";
            FirstName = "";
            LastName = "";
            PassportIssuedBy = "";
            PassportNumber = "";
            PassportNumISOCode = "";
            ProfileId = 0;
            Zip = "";
            identifier = "";
            Street = "";
        }
    }
}
