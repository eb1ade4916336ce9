/*
 * Validates a TradeLicence with FluentValidation rules that the constructor registers once and
 * that IsSatisfiedby runs by passing the entity to the inherited Validate. Six text fields each
 * get the same pair of length checks, and IssuedOn gets a date check. Each check is skipped when
 * its value is null or empty, so every field is optional here. Failures carry message keys such as
 * ERR_MSG_MIN_LENGTH_ONE rather than display text.
 */
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.Infrastructure;

namespace TagValidators
{
    public class IsATradeLicence: ITagSpecificValidator<TradeLicence>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsATradeLicence(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // The outer condition compares the exact runtime type. An instance of a class derived
            // from TradeLicence therefore skips every rule below and comes back with no errors.
            When(model => model.GetType() == typeof(TradeLicence), () =>
            {

                // Cascade Stop runs the max-length check only after the min-length check passes,
                // so a field reports at most one of the two keys. The trailing When guards both
                // checks, so a null or empty value produces no error at all.
                RuleFor(p => p.CompanyIDNumber).
                Cascade(CascadeMode.Stop).
                Must(ValidatorHelpers.IsLengthMinOne).
                 WithMessage("ERR_MSG_MIN_LENGTH_ONE").
                 Must(ValidatorHelpers.IsLengthMaxFifty).
                 WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                 .When(p => !string.IsNullOrEmpty(p.CompanyIDNumber));

                RuleFor(p => p.VATIDNumber).
                Cascade(CascadeMode.Stop).
                Must(ValidatorHelpers.IsLengthMinOne).
                 WithMessage("ERR_MSG_MIN_LENGTH_ONE").
                 Must(ValidatorHelpers.IsLengthMaxFifty).
                 WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                 .When(p => !string.IsNullOrEmpty(p.VATIDNumber));

                RuleFor(p => p.CompanyVATIDNumber).
                Cascade(CascadeMode.Stop).
                Must(ValidatorHelpers.IsLengthMinOne).
                 WithMessage("ERR_MSG_MIN_LENGTH_ONE").
                 Must(ValidatorHelpers.IsLengthMaxFifty).
                 WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                 .When(p => !string.IsNullOrEmpty(p.CompanyVATIDNumber));

                 RuleFor(p => p.ScopeOfBusiness).
                Cascade(CascadeMode.Stop).
                Must(ValidatorHelpers.IsLengthMinOne).
                 WithMessage("ERR_MSG_MIN_LENGTH_ONE").
                 Must(ValidatorHelpers.IsLengthMaxFifty).
                 WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                 .When(p => !string.IsNullOrEmpty(p.ScopeOfBusiness));

                 RuleFor(p => p.IssuedBy).
                Cascade(CascadeMode.Stop).
                Must(ValidatorHelpers.IsLengthMinOne).
                 WithMessage("ERR_MSG_MIN_LENGTH_ONE").
                 Must(ValidatorHelpers.IsLengthMaxFifty).
                 WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                 .When(p => !string.IsNullOrEmpty(p.IssuedBy));

                 // IssuedOn is checked only when it is set, so a missing issue date passes, while
                 // a set value must satisfy IsValidDateTime or yield ERR_MSG_INVALID_DATE.
                 RuleFor(p => p.IssuedOn).
                Cascade(CascadeMode.Stop).
                Must(ValidatorHelpers.IsValidDateTime).
                 WithMessage("ERR_MSG_INVALID_DATE")
                 .When(p => p.IssuedOn != null);

                 RuleFor(p => p.ReferenceNum).
                Cascade(CascadeMode.Stop).
                Must(ValidatorHelpers.IsLengthMinOne).
                 WithMessage("ERR_MSG_MIN_LENGTH_ONE").
                 Must(ValidatorHelpers.IsLengthMaxFifty).
                 WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                 .When(p => !string.IsNullOrEmpty(p.ReferenceNum));
            });

        }

        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }

        /// <summary>
        /// Callers enter here; the result comes only from the rules built in the constructor, with
        /// no further checks added.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(TradeLicence entity)
        {
            return Validate(entity);
        }
    }
}
