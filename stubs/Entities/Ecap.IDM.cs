// Stand-in for the entity package Dalsalix.Ecap.Entities.PrimaryEntities.IDM: hotels, restaurants,
// quotations, service experiences, calendar events and customers, with only the members the
// validators read.
using Dalsalix.Ecap.Entities.PrimaryEntities.IDM.Basic;
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.PrimaryEntities.IDM
{
    public class BasicInformation
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Type { get; set; }
    }

    public class Location
    {
        public string Country { get; set; }
        public string Address { get; set; }
    }

    public class Information
    {
        public double MinimumPrice { get; set; }
        public double MaximumPrice { get; set; }
    }

    public class ContactInformation
    {
        public string Email { get; set; }
        public string Website { get; set; }
    }

    public class Hotel : EntityBase
    {
        public BasicInformation BasicInformation { get; set; }
        public Location Location { get; set; }
        public Information Information { get; set; }
        public ContactInformation ContactInformation { get; set; }
    }

    public class Restaurant : EntityBase
    {
        public BasicInformation BasicInformation { get; set; }
        public Location Location { get; set; }
        public Information Information { get; set; }
        public ContactInformation ContactInformation { get; set; }
    }

    public class QuotationInfo
    {
        public string ClientName { get; set; }
        public string GroupName { get; set; }
        public string Currency { get; set; }
        public double? Amount { get; set; }
    }

    public class NumberOfDelegates
    {
        public int TotalPAX { get; set; }
        public int TotalStaff { get; set; }
    }

    public class Period
    {
        public string StartTime { get; set; }
        public string EndTime { get; set; }
    }

    public class QuotationHotelRoom
    {
        public string Type { get; set; }
        public int NumberOfRoom { get; set; }
        public string Currency { get; set; }
        public double CostPerRoom { get; set; }
    }

    public class HotelInfo
    {
        public string HotelId { get; set; }
        public Period PeriodOfStaying { get; set; }
        public List<QuotationHotelRoom> HotelRooms { get; set; }
    }

    public class Quotation : EntityBase
    {
        public QuotationInfo QuotationInfo { get; set; }
        public NumberOfDelegates NumberOfDelegates { get; set; }
        public List<Area> Destination { get; set; }
        public Period PeriodOfTravelling { get; set; }
        public List<HotelInfo> Hotel { get; set; }
    }

    public class ServiceExperience : EntityBase
    {
    }

    public class IDMCalendarEvent : EntityBase
    {
        public string Title { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
    }

    public class IDMCustomer : EntityBase
    {
        public string Salutation { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Designation { get; set; }
        public string CompanyName { get; set; }
        public Location Location { get; set; }
        public List<string> ContactEmails { get; set; }
        public List<string> ContactMobileNumbers { get; set; }
    }
}
