/*
 * Validates a Quotation with FluentValidation rules declared in the constructor, and returns the
 * outcome through IsSatisfiedby. The first rule, on the whole quotation, requires a user id in the
 * current security context. The others check client and group names, currency, amount, delegate
 * counts and travel dates through shared helper predicates, and check the destination and hotel
 * lists through private predicates of this class. Destinations are mandatory and must be
 * non-empty, whereas hotels are optional, but any hotel that is given is checked down to each of
 * its rooms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.IDM;
using Dalsalix.Ecap.Entities.PrimaryEntities.IDM.Basic;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsAQuotation : ITagSpecificValidator<Quotation>
    {
        private readonly ISecurityContextProvider siteToken;
        private readonly IValidationRepository validationRepository;

        public IsAQuotation(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {

            this.siteToken = siteToken;

            this.validationRepository = validationRepository;

            RuleFor(p => p).Cascade(CascadeMode.Stop).Must(IsLoggedInUser).WithMessage("You need to login first.");

            // Under CascadeMode.Stop the length check runs only after IsValid passes, so a name
            // failing IsValid reports just ERR_MSG_REQUIRED and never also ERR_MSG_CHAR_EXCEED.
            RuleFor((Quotation p) => p.QuotationInfo.ClientName).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED").Must(ValidatorHelpers.IsTextLength40)
     .WithMessage("ERR_MSG_CHAR_EXCEED");

            RuleFor((Quotation p) => p.QuotationInfo.GroupName).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED").Must(ValidatorHelpers.IsTextLength40)
         .WithMessage("ERR_MSG_CHAR_EXCEED");

            RuleFor((Quotation p) => p.QuotationInfo.Currency).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");

            RuleFor((Quotation p) => p.QuotationInfo.Amount).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");

            RuleFor((Quotation p) => p.NumberOfDelegates.TotalPAX).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");

            RuleFor((Quotation p) => p.NumberOfDelegates.TotalStaff).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");

            RuleFor((Quotation p) => p.Destination).Cascade(CascadeMode.Stop).Must(IsValidListOfDestination)
                .WithMessage("ERR_MSG_INVALID_DESTINATION");


            RuleFor((Quotation p) => p.PeriodOfTravelling.StartTime).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");

            RuleFor((Quotation p) => p.PeriodOfTravelling.EndTime).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");

            RuleFor((Quotation p) => p.Hotel).Cascade(CascadeMode.Stop).Must(IsValidListOfHotel)
                .WithMessage("ERR_MSG_INVALID_HOTEL_INFO");


        }

        /// <summary>
        /// Passes whenever the security context carries a non-null UserId; the quotation argument
        /// itself is not read.
        /// </summary>
        private bool IsLoggedInUser(Quotation arg)
        {
            var userId = siteToken.GetSecurityContext().UserId;
            if (userId == null)
            {
                return false;
            }
            return true;
        }

        private bool IsValidListOfDestination(List<Area> destinationList)
        {
            // A null or empty list fails, and otherwise every Area must pass IsValidDestination;
            // for example, two areas where the second has an empty Address fail the whole rule.
            if (destinationList == null)
            {
                return false;
            }

            var destination = destinationList.ToArray();
            if (destination.Length != 0 && Array.TrueForAll(destination, IsValidDestination))
            {
                return true;
            }

            return false;
        }

        private bool IsValidDestination(Area area)
        {
            if (!string.IsNullOrEmpty(area.Country) && !string.IsNullOrEmpty(area.Address))
            {
                return true;
            }
            return false;
        }

        private bool IsValidListOfHotel(List<HotelInfo> hotelList)
        {
            // A missing hotel list passes, unlike destinations, and an empty one also passes
            // because Array.TrueForAll returns true for an empty array.
            if (hotelList == null)
            {
                return true;
            }

            var hotelInfo = hotelList.ToArray();
            if (Array.TrueForAll(hotelInfo, IsValidHotel))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The period of staying is read but never checked here, so reversed or missing hotel dates
        /// still pass. A hotel with no period of staying at all fails.
        /// </summary>
        private bool IsValidHotel(HotelInfo hotel)
        {
            if (hotel.PeriodOfStaying == null)
            {
                return false;
            }

            var startTime = hotel.PeriodOfStaying.StartTime;
            var endTime = hotel.PeriodOfStaying.EndTime;

            // Besides a period of staying, each hotel needs a non-empty HotelId and at least one
            // room, every one of which must pass IsValidHotelRoom.
            if (string.IsNullOrEmpty(hotel.HotelId))
            {
                return false;
            }

            if (hotel.HotelRooms == null || hotel.HotelRooms.Count == 0 || !Array.TrueForAll(hotel.HotelRooms.ToArray(), IsValidHotelRoom))
            {
                return false;
            }
            return true;
        }

        private bool IsValidHotelRoom(QuotationHotelRoom room)
        {
            // Zero is accepted for both NumberOfRoom and CostPerRoom, since only negative values
            // fail; Type and Currency must be non-empty.
            if (string.IsNullOrEmpty(room.Type) || room.NumberOfRoom < 0)
            {
                return false;
            }
            if (string.IsNullOrEmpty(room.Currency) || room.CostPerRoom < 0)
            {
                return false;
            }
            return true;
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Quotation entity)
        {
            // Validate runs this validator's rules against the entity and gathers each failure
            // message into the returned result.
            return Validate(entity);
        }
    }
}
