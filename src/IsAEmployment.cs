/*
 * Validates an Employment entity with FluentValidation rules that the constructor registers, so
 * the rule set is fixed once an instance is built. IsSatisfiedby runs them all through Validate
 * and returns the ValidationResult carrying the message key of each failure. Designation,
 * Industry, CompanyName, Type and EmployedSince are checked on every call. The end date, person id
 * and employer address fields are checked only under conditions. The security context provider is
 * read only by IsLoginUser.
 */
using FluentValidation;
using FluentValidation.Results;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;


namespace TagValidators
{
    public class IsAEmployment: ITagSpecificValidator<Employment>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ILogger<IsAEmployment> ecapLogger;
        private readonly ISecurityContextProvider siteToken;
        /// <summary>
        /// Dependencies arrive by constructor injection, and rule registration happens in the same
        /// constructor, so every rule exists before the first call to IsSatisfiedby.
        /// </summary>
        public IsAEmployment(IValidationRepository validationRepository, ILogger<IsAEmployment> ecapLogger, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
             this.ecapLogger = ecapLogger;
            this.siteToken = siteToken;
            // The outer condition compares exact runtime types, so for an instance of a class
            // derived from Employment none of these rules run and they add no failures.
            When(model => model.GetType() == typeof(Employment), () =>
            {
                // With CascadeMode.Stop each property reports at most one failure. For example, a
                // Designation that fails IsValid gets only ERR_MSG_REQUIRED, and the length checks
                // after it are not run.
                RuleFor(p => p.Designation)
                       .Cascade(CascadeMode.Stop)
                       .Must(ValidatorHelpers.IsValid)
                       .WithMessage("ERR_MSG_REQUIRED")
                       .Must(ValidatorHelpers.IsLengthMinOne)
                       .WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                       .Must(ValidatorHelpers.IsLengthMaxThirty)
                       .WithMessage("ERR_MSG_MAX_LENGTH_THIRTY");

                RuleFor(p => p.Industry)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid)
                    .WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsLengthMinOne)
                    .WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                    .Must(ValidatorHelpers.IsLengthMaxThirty)
                    .WithMessage("ERR_MSG_MAX_LENGTH_THIRTY");

                RuleFor(p => p.CompanyName)
                       .Cascade(CascadeMode.Stop)
                       .Must(ValidatorHelpers.IsValid)
                       .WithMessage("ERR_MSG_REQUIRED")
                       .Must(ValidatorHelpers.IsLengthMinOne)
                       .WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                       .Must(ValidatorHelpers.IsLengthMaxThirty)
                       .WithMessage("ERR_MSG_MAX_LENGTH_THIRTY");

                RuleFor(p => p.Type)
                       .Cascade(CascadeMode.Stop)
                       .Must(ValidatorHelpers.IsValid)
                       .WithMessage("ERR_MSG_REQUIRED");

                // NotNull runs before IsValidDateTime, so a missing start date is reported as
                // ERR_MSG_REQUIRED rather than as an invalid date.
                RuleFor(p => p.EmployedSince)
                        .Cascade(CascadeMode.Stop)
                        .NotNull()
                        .WithMessage("ERR_MSG_REQUIRED")
                        .Must(ValidatorHelpers.IsValidDateTime)
                        .WithMessage("ERR_MSG_VALID_DATE");

                // The trailing When applies to the whole chain, so the end date is required and
                // checked only when IsStillWorking equals false. When IsStillWorking is true, a
                // null EmployedTill passes.
                RuleFor(p => p.EmployedTill)
                        .Cascade(CascadeMode.Stop)
                        .NotNull()
                        .WithMessage("ERR_MSG_REQUIRED")
                        .Must(ValidatorHelpers.IsValidDateTime)
                        .WithMessage("ERR_MSG_VALID_DATE")
                        .When(p => p.IsStillWorking == false);

                // PersonId is optional: a null or empty value skips the rule, and any other value
                // must pass IsValidGuid or it fails with ERR_MSG_INVALID_ID.
                RuleFor(p => p.PersonId)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidGuid)
                    .WithMessage("ERR_MSG_INVALID_ID")
                    .When(p => !string.IsNullOrEmpty(p.PersonId));

                // The three employer address fields share one pattern: null or empty values skip
                // the rule, and other values must pass IsLengthMinOne and then IsLengthMaxFifty.
                RuleFor(p => p.EmployerStreet)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsLengthMinOne)
                    .WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                    .Must(ValidatorHelpers.IsLengthMaxFifty)
                    .WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                    .When(p => !string.IsNullOrEmpty(p.EmployerStreet));

                RuleFor(p => p.EmployerPostcode)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsLengthMinOne)
                    .WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                    .Must(ValidatorHelpers.IsLengthMaxFifty)
                    .WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                    .When(p => !string.IsNullOrEmpty(p.EmployerPostcode));

                RuleFor(p => p.EmployerAddress)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsLengthMinOne)
                    .WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                    .Must(ValidatorHelpers.IsLengthMaxFifty)
                    .WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                    .When(p => !string.IsNullOrEmpty(p.EmployerAddress));
            });
        }
        /// <summary>
        /// Returns true when the current security context has a non-null UserId. Both arguments are
        /// ignored.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null ? true : false;
        }

        /// <summary>
        /// Runs every rule registered in the constructor against the entity and returns the
        /// collected result.
        /// </summary>
        public override ValidationResult IsSatisfiedby(Employment entity)
        {           
            return this.Validate(entity);
        }
    }
}
