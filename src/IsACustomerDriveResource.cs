/*
 * Validates a CustomerResource with FluentValidation rules registered once in the constructor. One
 * rule on Name checks the current security context for a user id. The other rules check field
 * formats through ValidatorHelpers, and each chain stops at its first failure. Name and PersonId
 * are checked on every run, while the other string fields are checked only when they hold text.
 * IsSatisfiedby runs all the rules and returns the combined result.
 */
using FluentValidation;
using FluentValidation.Results;
using Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using System;
using System.Linq.Expressions;

namespace TagValidators
{
    public class IsACustomerDriveResource : ITagSpecificValidator<CustomerResource>
    {
        private readonly IValidationRepository validationRepository;
        /// <summary>
        /// Supplies the security context whose UserId IsLoginUser reads on each validation.
        /// </summary>
        private readonly ISecurityContextProvider siteToken;
        public IsACustomerDriveResource(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            // The exact-type comparison means an instance of a class derived from CustomerResource
            // passes through with no rules applied.
            When(model => model.GetType() == typeof(CustomerResource), () =>
            {

                // Kept as a separate rule, so a missing login is reported alongside, not instead
                // of, any Name format error.
                RuleFor(model => model.Name)
                    .Cascade(CascadeMode.Stop)
                    .Must(IsLoginUser)
                .WithMessage("YOU_ARE_NOT_LOGGED_IN");

                // With CascadeMode.Stop, a Name that fails IsValid yields only ERR_MSG_REQUIRED,
                // not errors from the later checks too.
                RuleFor(p => p.Name).Cascade(CascadeMode.Stop)
               .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED").
                 Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_INVALID_STRING").
                 Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").
                 Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");

                // The trailing When covers the whole chain, so a null or empty Type produces no
                // errors at all. Size, FileId, Category, Source and UniqueId follow the same
                // pattern.
                RuleFor(p => p.Type)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_INVALID_STRING").
                 Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").
                 Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                .When(p => !String.IsNullOrEmpty(p.Type));

                // PersonId has no When guard, unlike the optional fields, so it is checked on
                // every run, empty or not.
                RuleFor(p => p.PersonId).Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED").
                 Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_INVALID_STRING").
                 Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_INVALID_ID");

                RuleFor(p => p.Size).Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_INVALID_STRING").
                 Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").
                 Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                .When(p => !String.IsNullOrEmpty(p.Size));

                // FileId gets no length checks and is checked as a GUID only when it is non-empty.
                RuleFor(p => p.FileId).Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_INVALID_STRING").
                 Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_INVALID_ID")
                .When(p => !String.IsNullOrEmpty(p.FileId));

                RuleFor(p => p.Category).Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_INVALID_STRING").
                 Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").
                 Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                .When(p => !String.IsNullOrEmpty(p.Category));

                RuleFor(p => p.Source).Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_INVALID_STRING").
                 Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").
                 Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                 .When(p => !String.IsNullOrEmpty(p.Source));

                RuleFor(p => p.UniqueId).Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_INVALID_STRING").
                 Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").
                 Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                 .When(p => !String.IsNullOrEmpty(p.UniqueId));
            });
        }

        /// <summary>
        /// Both arguments, the entity and the Name value, are ignored. The result depends only on
        /// whether the current security context has a non-null UserId.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
                return siteToken.GetSecurityContext().UserId != null;
        }
        /// <summary>
        /// Returns the ValidationResult, and callers read its IsValid and Errors instead of
        /// catching an exception.
        /// </summary>
        public override ValidationResult IsSatisfiedby(CustomerResource entity)
        {
            return this.Validate(entity);
        }
    }
}
