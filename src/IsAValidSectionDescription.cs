/*
 * Validates a SectionDescription through FluentValidation rules registered in the constructor,
 * each backed by a private predicate in this class. Callers enter through IsSatisfiedby, which
 * runs Validate over those rules. The concept id and preselected item checks query the injected
 * validation repository for stored records. The login check reads the security context for a user
 * id. The UI design and food schedule checks inspect the lists in memory, and food schedules are
 * also checked through their chain of child schedules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalsalix.Zalvalor.Entities.PrimaryEntities.Jaldenix;
using FluentValidation;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.Infrastructure;
using Dalsalix.Zalvalor.Entities.PrimaryEntities.DigitalSignage;

namespace TagValidators
{
    public class IsAValidSectionDescription : ITagSpecificValidator<SectionDescription>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider securityContextProvider;

        public IsAValidSectionDescription(IValidationRepository validationRepository, ISecurityContextProvider securityContextProvider)
        {
            this.validationRepository = validationRepository;
            this.securityContextProvider = securityContextProvider;
            // The rules apply only when the runtime type is exactly SectionDescription, so a
            // subclass instance passes with no rule checked. Each rule uses CascadeMode.Stop, so
            // it reports its message at most once.
            When(model => model.GetType() == typeof(SectionDescription), () =>
            {
                // IsLoginUser receives the model and its ItemId, but its result depends only on
                // the security context.
                RuleFor(model => model.ItemId).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("You are not LoggedIn user");

                RuleFor(model => model.ConceptId).Cascade(CascadeMode.Stop).Must(IsValidConceptId).WithMessage("ConceptId must be valid");

                RuleFor(model => model.UIDesignProperties).Cascade(CascadeMode.Stop).Must(IsValidUIDesignProperties).WithMessage("UI Design Properties must have LastModifiedDate, ItemId and All Media must have StorageServiceId");

                RuleFor(model => model.FoodSchedules).Cascade(CascadeMode.Stop).Must(IsValidFoodSchedules).WithMessage("Food Schedules must be valid. Moreover, each FoodSchedule must have an ItemId");

                RuleFor(model => model.PreselectedItems).Cascade(CascadeMode.Stop).Must(IsValidPreselectedItems).WithMessage("Preselected Items must be valid. Each Item should be present in SectionDescriptions. Moreover, max quantity must me greater or equal to the number of preselected items");
            });
        }
        /// <summary>
        /// Null or empty lists pass. Otherwise every id must exist as a stored SectionDescription,
        /// and the count must fit MaxQuantity.
        /// </summary>
        private bool IsValidPreselectedItems(SectionDescription section, List<string>? preselectedItems)
        {
            if (preselectedItems == null || !preselectedItems.Any())
            {
                return true;
            }

            // Reads back only the ids that match the requested list, so the two-way comparison
            // below checks that every requested id was found.
            var itemIdsInDb = validationRepository
                .GetItems<SectionDescription>(x => preselectedItems.Contains(x.ItemId))
                .Select(x => x.ItemId)
                .ToList();

            if (itemIdsInDb == null || !itemIdsInDb.Any())
            {
                return false;
            }

            // A MaxQuantity of zero or less means no cap. With MaxQuantity 2 and three preselected
            // ids, 2 >= 3 is false and the rule fails. Count includes duplicate ids, so ["a", "a"]
            // counts as two.
            return preselectedItems.All(x => itemIdsInDb.Contains(x)) 
                && itemIdsInDb.All(x => preselectedItems.Contains(x))
                && (section.MaxQuantity <= 0 || section.MaxQuantity >= preselectedItems.Count());
        }


        /// <summary>
        /// Each listed ScheduleType has its own required slot data. NumericSlots must be non-empty
        /// and inside the given inclusive range.
        /// </summary>
        private bool IsValidFoodScheduleBasedOnScheduleType(FoodSchedule schedule)
        {
            // For type 3, every numeric slot must be between 1 and 5. For example, [2, 6] fails
            // because of the 6.
            if(schedule.ScheduleType == 3)
            {
                if(schedule.NumericSlots == null || !schedule.NumericSlots.Any() || schedule.NumericSlots.Any(x => x < 1 || x > 5))
                {
                    return false;
                }
            }
            else if(schedule.ScheduleType == 5) {
                // Type 5 passes if either specific date slots or date ranges has at least one
                // entry.
                if ((schedule.SpecificDateSlots == null || !schedule.SpecificDateSlots.Any()) && (schedule.DateRanges == null || !schedule.DateRanges.Any()))
                {
                    return false;
                }
            }
            else if(schedule.ScheduleType == 4)
            {
                if (schedule.NumericSlots == null || !schedule.NumericSlots.Any() || schedule.NumericSlots.Any(x => x < 0 || x > 6))
                {
                    return false;
                }
            }
            else if(schedule.ScheduleType == 2)
            {
                if (schedule.NumericSlots == null || !schedule.NumericSlots.Any() || schedule.NumericSlots.Any(x => x < 1 || x > 12))
                {
                    return false;
                }
            }
            else if(schedule.ScheduleType == 1)
            {
                if (schedule.NumericSlots == null || !schedule.NumericSlots.Any() || schedule.NumericSlots.Any(x => x < 1 || x > 52))
                {
                    return false;
                }
            }
            else if(schedule.ScheduleType == 8)
            {
                if (schedule.SpecificDateSlots == null || !schedule.SpecificDateSlots.Any())
                {
                    return false;
                }
            }
            else if(schedule.ScheduleType == 7)
            {
                if (schedule.NumericSlots == null || !schedule.NumericSlots.Any() || schedule.NumericSlots.Any(x => x < 1 || x > 31))
                {
                    return false;
                }
            }

            // Schedule types not listed above need no slot data here.
            return true;
        }


        private bool IsValdidDateRanges(List<TimeSlot>? dateRanges)
        {
            if(dateRanges != null && dateRanges.Any())
            {
                foreach(var range in dateRanges)
                {
                    // StartTime must be set. A default EndTime is accepted as an open end, but a
                    // set EndTime must be strictly after StartTime.
                    if(range.StartTime == default || (range.EndTime != default && range.StartTime >= range.EndTime))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        private bool IsValidTimeSlots(List<TimeSlot>? timeSlots)
        {
            if(timeSlots != null && timeSlots.Any())
            {
                foreach(var slot in timeSlots)
                {
                    // Only the time of day is compared, so a slot from 22:00 to 02:00 fails, and
                    // so does a slot whose start equals its end.
                    if(slot.StartTime.TimeOfDay >= slot.EndTime.TimeOfDay)
                    {
                        return false;
                    }
                }
            }
            
            return true;
        }

        private bool IsValidFoodSchedules(List<FoodSchedule>? foodSchedules)
        {
            // Null or empty schedule lists pass. Otherwise the first invalid schedule fails the
            // whole rule.
            if(foodSchedules == null || !foodSchedules.Any())
            {
                return true;
            }

            foreach (var foodSchedule in foodSchedules)
            {
                if (!IsValidFoodSchedule(foodSchedule))
                {
                    return false;
                }
            }

            return true;
        }

        private bool IsValidFoodSchedule(FoodSchedule? foodSchedule)
        {
            // A null schedule passes, which also ends the recursion through ChildFoodSchedule.
            if(foodSchedule == null)
            {
                return true;
            }

            if(foodSchedule.LastModifiedDate == default)
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(foodSchedule.ItemId))
            {
                return false;
            }

            if (!IsValdidDateRanges(foodSchedule.DateRanges))
            {
                return false;
            }

            if(!IsValidTimeSlots(foodSchedule.TimeSlots))
            {
                return false;
            }

            if(!IsValidFoodScheduleBasedOnScheduleType(foodSchedule))
            {
                return false;
            }

            // Recursing into the child applies the same date, id, slot and type checks at each
            // level of the chain.
            if(!IsValidFoodSchedule(foodSchedule.ChildFoodSchedule))
            {
                return false;
            }

            return true;
        }

        private bool IsValidUIDesignProperties(List<UIDesign>? uiDesignProperties)
        {
            if(uiDesignProperties == null || !uiDesignProperties.Any())
            {
                return true;
            }

            foreach (var uiDesignProperty in uiDesignProperties)
            {
                if (uiDesignProperty.LastModifiedDate == default)
                {
                    return false;
                }

                if (string.IsNullOrWhiteSpace(uiDesignProperty.ItemId))
                {
                    return false;
                }

                // Any media entry with a blank StorageServiceId fails the whole UI design list.
                if (uiDesignProperty.MediaList.Where(x => string.IsNullOrWhiteSpace(x.StorageServiceId)).Any()) {
                    return false;
                }
            }

            return true;
        }

        private bool IsValidConceptId(SectionDescription section, string conceptId)
        {
            // A blank concept id passes. A non-blank one must match a stored Concept ItemId.
            if (!string.IsNullOrWhiteSpace(conceptId) && !validationRepository.GetItems<Concept>(x => x.ItemId == conceptId).Any())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs the rules registered in the constructor against the entity and returns their
        /// combined result.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(SectionDescription entity)
        {
            return Validate(entity);
        }

        private bool IsLoginUser(EntityBase model,string sectionId)
        {                    
            // Passes whenever the current security context has a user id, whatever the model
            // holds.
            if (securityContextProvider.GetSecurityContext().UserId != null)
                return true;

            return false;
        }
    }
}
