using System;

namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// These are the tourist's identity, address, travel and passport details held on a
    /// transaction.
    /// </summary>
    public interface ITouristDetails
    {
        string Address
        {
            get;
            set;
        }

        /// <summary>
        /// ArrivalDate and DepartureDate are non-nullable DateTime values, so unset dates read as
        /// DateTime.MinValue.
        /// </summary>
        DateTime ArrivalDate
        {
            get;
            set;
        }

        string City
        {
            get;
            set;
        }

        string Street
        {
            get;
            set;
        }

        /// <summary>
        /// CountryCode is the tourist's home country, while FinalDestinationCountryCode may differ
        /// from it.
        /// </summary>
        int CountryCode
        {
            get;
            set;
        }

        string CountryName
        {
            get;
            set;
        }

        DateTime DepartureDate
        {
            get;
            set;
        }

        string FirstName
        {
            get;
            set;
        }

        string LastName
        {
            get;
            set;
        }

        string PassportNumber
        {
            get;
            set;
        }

        string Zip
        {
            get;
            set;
        }

        string PassportIssuedBy
        {
            get;
            set;
        }

        /// <summary>
        /// PassportNumISOCode is kept apart from PassportIssuedBy, which is free text.
        /// </summary>
        string PassportNumISOCode
        {
            get;
            set;
        }

        /// <summary>
        /// FullName is read-only and is expected to be built from FirstName and LastName.
        /// </summary>
        string FullName
        {
            get;
        }

        int FinalDestinationCountryCode
        {
            get;
            set;
        }

        string FinalDestinationCountryName
        {
            get;
            set;
        }

        string EmailAddress
        {
            get;
            set;
        }

        /// <summary>
        /// TokenI links the tourist to the traveller token used for lookups.
        /// </summary>
        ITravellerToken TokenI
        {
            get;
            set;
        }

        /// <summary>
        /// Date of birth (optional)
        /// </summary>
        DateTime? DateOfBirth
        {
            get;
            set;
        }

        /// <summary>
        /// Read from TouristData. As of version 11.05
        /// Either 'temporary stay' or 'permanent residence'
        /// </summary>
        string StatusOfResidence
        {
            get;
            set;
        }
            
        /// <summary>
        /// Read from TouristData. As of version 11.05.
        /// Where the tourist enters the country for his stay (legal term: place of entry)
        /// </summary>
        string PortOfEntry
        {
            get;
            set;
        }
    }
}
