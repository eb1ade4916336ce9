/*
 * Makes sure that each WareHouseSiteResponsiblePerson's Email is unique among stored records. The
 * single rule asks the validation repository for a record whose Email property equals the incoming
 * email. The entity passes if no record comes back, or if the one found has the same ItemId, which
 * is the case of editing an existing person. Any other match fails with the code EMAIL_EXISTS.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;


namespace TagValidators
{
    public class IsValidWareHouseSiteResponsiblePerson : ITagSpecificValidator<WareHouseSiteResponsiblePerson>
    {
        private readonly IValidationRepository validationRepository;
        public IsValidWareHouseSiteResponsiblePerson(IValidationRepository validationRepository)
        {
            this.validationRepository = validationRepository;
            
            // EmailExists returns true when the email is unused, so a true result means the rule
            // passes.
            RuleFor(model => model).Cascade(CascadeMode.Stop)
                .Must(EmailExists).WithMessage("E-mail already exists.").WithErrorCode("EMAIL_EXISTS");
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(WareHouseSiteResponsiblePerson entity)
        {
            return Validate(entity);
        }

        /// <summary>
        /// Example: person 5 saved with an Email already held by person 5 passes; the same Email
        /// held by person 8 fails.
        /// </summary>
        private bool EmailExists(WareHouseSiteResponsiblePerson wareHouseSiteResponsible)
        {
            WareHouseSiteResponsiblePerson dbWareHouseSiteResponsible =
                (WareHouseSiteResponsiblePerson)
                    validationRepository.GetFullItemByPropertyName(wareHouseSiteResponsible.Email,
                                                                   "WareHouseSiteResponsiblePerson",
                                                                   typeof(WareHouseSiteResponsiblePerson),
                                                                   "Email");
            // Comparing ItemId lets a record keep its own email on update while still blocking
            // another record from taking it.
            return dbWareHouseSiteResponsible == null ||
                   wareHouseSiteResponsible.ItemId == dbWareHouseSiteResponsible.ItemId;
        }
    }
}
