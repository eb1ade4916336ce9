/*
 * Makes sure that a KonsHubCommissionTransport's IdName is unique among stored records before it
 * is saved. The only rule looks up an existing record by its IdName property and passes if there
 * is none, or if the record found is the entity itself. This lets an update that keeps its IdName
 * go through. Otherwise the result carries the error code IDNAME_EXISTS.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity.KonsHub;

namespace TagValidators
{
    public class IsValidKonsHubCommissionTransport : ITagSpecificValidator<KonsHubCommissionTransport>
    {
        private readonly IValidationRepository validationRepository;

        public IsValidKonsHubCommissionTransport(IValidationRepository validationRepository)
        {
            this.validationRepository = validationRepository;

            // Despite its name, IdNameExists returns true when the IdName is free, so Must passes
            // in that case.
            RuleFor(model => model).Cascade(CascadeMode.Stop)
                .Must(IdNameExists).WithMessage("IdName already exists.").WithErrorCode("IDNAME_EXISTS");
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(KonsHubCommissionTransport entity)
        {
            return Validate(entity);
        }

        /// <summary>
        /// Example: saving item 7 with IdName "A" passes if no "A" is stored, or if the stored "A"
        /// is item 7; it fails if the stored "A" is item 9.
        /// </summary>
        private bool IdNameExists(KonsHubCommissionTransport konsHubCommissionTransport)
        {
            KonsHubCommissionTransport dbKonsHubCommissionTransport =
                (KonsHubCommissionTransport)
                    validationRepository.GetFullItemByPropertyName(konsHubCommissionTransport.IdName,
                                                                   "KonsHubCommissionTransport",
                                                                   typeof(KonsHubCommissionTransport),
                                                                   "IdName");
            // Matching ItemId treats the stored record as the entity itself being re-saved, not as
            // a duplicate.
            return dbKonsHubCommissionTransport == null ||
                   dbKonsHubCommissionTransport.ItemId == konsHubCommissionTransport.ItemId;
        }
    }
}
