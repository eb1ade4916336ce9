/*
 * Checks a Candidate's Experience against field-of-work records in the validation repository. The
 * constructor registers one rule: Experience must be present and IsValidExperiences must accept
 * it. Cascade Stop keeps the custom check from running on an empty Experience. IsValidExperiences
 * first checks the field-of-work ids of up to three experience slots, then checks each present
 * slot's function and speciality ids, and stops at the first failure. Both helpers count the
 * repository matches and compare that count with the number of ids asked for.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using FluentValidation;
using FluentValidation.Results;
using Dalsalix.Ecap.Entities.PrimaryEntities.JobPortal;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsACandidateTagValidator : ITagSpecificValidator<Candidate>
    {
        private readonly IValidationRepository validationRepository;
        public IsACandidateTagValidator
        (
        IValidationRepository validationRepository       
        )
        {
            this.validationRepository = validationRepository;
            // A missing Experience reports the error code CANDIDATE_EXPERIENCE_REQUIRED, while a
            // failed content check reports the message INVALID_EXPERIENCES.
            RuleFor(model => model.Experience).Cascade(CascadeMode.Stop).NotEmpty().WithErrorCode("CANDIDATE_EXPERIENCE_REQUIRED").Must(IsValidExperiences).WithMessage("INVALID_EXPERIENCES");
        }

        private bool IsValidExperiences(Experience arg)
        {
            // The null filter drops empty slots and slots without a FieldOfWork, so a candidate
            // with one filled slot yields a one-element list.
            var allFieldOfWorksIds = new List<string>() { arg.ExperienceOnFoW1?.FieldOfWork?.ItemId, arg.ExperienceOnFoW2?.FieldOfWork?.ItemId, arg.ExperienceOnFoW3?.FieldOfWork?.ItemId }.Where(id => id != null).ToList();
            // Duplicate ids fail here: two slots naming the same field of work give a list of 2
            // but only 1 matching repository item.
            if (!CheckFOWValid(allFieldOfWorksIds)) return false;

            if (arg.ExperienceOnFoW1 is not null)
            {
                var f1 = arg.ExperienceOnFoW1.FunctionIds;
                // Function and speciality ids are also looked up as FieldOfWork items, so each
                // must be the ItemId of an existing field-of-work record; an empty list passes
                // because 0 matches equals 0 ids.
                if (!CheckFOWIDsValid(f1)) return false;

                var s1 = arg.ExperienceOnFoW1.SpecialityIds;
                if (!CheckFOWIDsValid(s1)) return false;

                var functionIdsDb = arg.ExperienceOnFoW1.Functions.Select(i => i.Activity.ItemId).ToList();
                // The ids must match the activity ids of the attached Functions in any order and
                // in the same count; for example FunctionIds [a, b] against activities [b, a]
                // passes, while [a, b] against [a] fails.
                var functionsMatch = f1.All(functionIdsDb.Contains) && functionIdsDb.Count == f1.Count;
                if (!functionsMatch) return false;

                var specialityIdsDb = arg.ExperienceOnFoW1.Specialities.Select(i => i.Activity.ItemId).ToList();
                var specialitiesMatch = s1.All(specialityIdsDb.Contains) && specialityIdsDb.Count == s1.Count;
                if (!specialitiesMatch) return false;
            }

            // Slots 2 and 3 repeat the slot 1 checks on their own lists.
            if (arg.ExperienceOnFoW2 is not null)
            {
                var f2 = arg.ExperienceOnFoW2.FunctionIds;
                if (!CheckFOWIDsValid(f2)) return false;

                var s2 = arg.ExperienceOnFoW2.SpecialityIds;
                if (!CheckFOWIDsValid(s2)) return false;

                var functionIdsDb = arg.ExperienceOnFoW2.Functions.Select(i => i.Activity.ItemId).ToList();
                var functionsMatch = f2.All(functionIdsDb.Contains) && functionIdsDb.Count == f2.Count;
                if (!functionsMatch) return false;

                var specialityIdsDb = arg.ExperienceOnFoW2.Specialities.Select(i => i.Activity.ItemId).ToList();
                var specialitiesMatch = s2.All(specialityIdsDb.Contains) && specialityIdsDb.Count == s2.Count;
                if (!specialitiesMatch) return false;
            }

            if (arg.ExperienceOnFoW3 is not null)
            {
                var f3 = arg.ExperienceOnFoW3.FunctionIds;
                if (!CheckFOWIDsValid(f3)) return false;

                var s3 = arg.ExperienceOnFoW3.SpecialityIds;
                if (!CheckFOWIDsValid(s3)) return false;

                var functionIdsDb = arg.ExperienceOnFoW3.Functions.Select(i => i.Activity.ItemId).ToList();
                var functionsMatch = f3.All(functionIdsDb.Contains) && functionIdsDb.Count == f3.Count;
                if (!functionsMatch) return false;

                var specialityIdsDb = arg.ExperienceOnFoW3.Specialities.Select(i => i.Activity.ItemId).ToList();
                var specialitiesMatch = s3.All(specialityIdsDb.Contains) && specialityIdsDb.Count == s3.Count;
                if (!specialitiesMatch) return false;
            }

            return true;
        }

        private bool CheckFOWValid(List<string> fieldOfWorks)
        {
            // An empty list reaches the query and returns true, since no items match and 0 equals
            // 0.
            if (fieldOfWorks.Count > 3) return false;
            var fows = validationRepository.GetItems<FieldOfWork>(x => fieldOfWorks.Contains(x.ItemId)).ToList();

            return fows.Count==fieldOfWorks.Count;
        }

        private bool CheckFOWIDsValid(List<string> fieldOfWorks)
        {
            var fows = validationRepository.GetItems<FieldOfWork>(x => fieldOfWorks.Contains(x.ItemId)).ToList();
            return fows.Count == fieldOfWorks.Count;
        }

        /// <summary>
        /// Runs the rules registered in the constructor against the candidate.
        /// </summary>
        public override ValidationResult IsSatisfiedby(Candidate entity)
        {
            return Validate(entity);
        }
    }
}
