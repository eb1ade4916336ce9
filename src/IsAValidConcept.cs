/*
 * Validates a Concept. The caller must have a logged-in user, every UI design entry must be
 * complete, and the concept's active cross references must not clash with those of any other
 * active concept. The cross-reference check reads other concepts through the validation
 * repository, so it is the only rule here that looks beyond the entity itself. IsSatisfiedby runs
 * the rules set up in the constructor and returns the FluentValidation result.
 */
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.Jaldenix;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TagValidators
{
    public class IsAValidConcept : ITagSpecificValidator<Concept>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider securityContextProvider;
        public IsAValidConcept(IValidationRepository validationRepository, ISecurityContextProvider securityContextProvider)
        {
            this.validationRepository = validationRepository;
            this.securityContextProvider = securityContextProvider;

            // As in the tenant validator, these rules run only when the runtime type is exactly
            // Concept.
            When(model => model.GetType() == typeof(Concept), () =>
            {

                // The ItemId value plays no part; the rule fails only when the security context
                // has no user id.
                RuleFor(model => model.ItemId)
                    .Cascade(CascadeMode.Stop)
                    .Must(IsLoginUser).WithMessage("You are not LoggedIn user");

                RuleFor(model => model.UIDesignProperties)
                    .Cascade(CascadeMode.Stop)
                    .Must(IsValidUIDesignProperties).WithMessage("UI Design Properties must have LastModifiedDate, ItemId  and All Media must have StorageServiceId");

                RuleFor(model => model.ConceptCrossReferences)
                    .Cascade(CascadeMode.Stop)
                    .Must(IsValidCrossReferences).WithMessage("Cannot have more than one matching Cross Reference per concept");


            });

        }

        /// <summary>
        /// Receives the whole concept and its cross-reference list. The rule passes when the
        /// concept has no active cross references, when no other concept has any, or when the
        /// lookup throws. Otherwise it fails if an active reference of this concept shares a
        /// GroupId with an active reference of another concept and the two also share at least one
        /// article cross reference.
        /// </summary>
        private bool IsValidCrossReferences(
         Concept concept,
         List<ConceptCrossReference> crossReferences)
        {
            if (crossReferences == null
                || !crossReferences.Any(x => !x.IsMarkedForDelete))
            {
                return true;
            }

            try
            {
                var selfArticleCrfs = crossReferences
                    .Where(x => !x.IsMarkedForDelete);

                // Other concepts are those not marked to delete, with at least one active cross
                // reference and a different ItemId, so a concept is never compared with its own
                // stored copy.
                var otherConcepts = validationRepository
                    .GetItems<Concept>(x => !x.IsMarkedToDelete
                        && x.ConceptCrossReferences != null
                        && x.ConceptCrossReferences.Any(y => !y.IsMarkedForDelete)
                        && x.ItemId != concept.ItemId)
                    .AsEnumerable();

                if (otherConcepts == null || !otherConcepts.Any())
                {
                    return true;
                }

                var otherConceptCrfs = otherConcepts.SelectMany(x => x.ConceptCrossReferences
                    .Where(crf => !crf.IsMarkedForDelete));

                // Example: this concept has a reference with GroupId 5 and articles [A, B], and
                // another concept has one with GroupId 5 and [B]. B is shared and the groups
                // match, so the rule fails. If the other side had GroupId 6, or articles [C], it
                // would pass.
                return !selfArticleCrfs.Where(self => otherConceptCrfs
                                .Any(other => self.ArticleCrossReferences.Any(selfCrf => other.ArticleCrossReferences.Contains(selfCrf)) && self.GroupId == other.GroupId) ).Any();
            }
            catch (Exception)
            {
                // Any exception during the lookup or the comparison counts as passing, so an error
                // here never produces this rule's failure message.
                return true;
            }
        }
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Dalsalix.Ecap.Entities.PrimaryEntities.Jaldenix.Concept entity)
        {
            return this.Validate(entity);
        }

        private bool IsValidUIDesignProperties(List<UIDesign> uiDesignProperties)
        {
            // Null or empty passes. Otherwise the first entry missing a date, an ItemId or a media
            // StorageServiceId ends the check with false.
            if (uiDesignProperties == null || !uiDesignProperties.Any())
            {
                return true;
            }

            foreach (UIDesign uIDesignProperty in uiDesignProperties)
            {
                // default(DateTime) is DateTime.MinValue, so an unassigned date fails.
                if (uIDesignProperty.LastModifiedDate == default(DateTime))
                {
                    return false;
                }

                if (string.IsNullOrWhiteSpace(uIDesignProperty.ItemId))
                {
                    return false;
                }

                // Every media item in the entry needs a non-blank StorageServiceId; a single blank
                // one fails the whole list.
                if (uIDesignProperty.MediaList.Where(x => string.IsNullOrWhiteSpace(x.StorageServiceId)).Any())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Same login check as the tenant validator: both arguments are ignored, and only the
        /// security context's user id decides.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return this.securityContextProvider.GetSecurityContext().UserId != null;
        }
    }
}
