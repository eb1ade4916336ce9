/*
 * Checks a CustomerResource against FluentValidation rules that the constructor registers, and
 * IsSatisfiedby runs them by calling Validate. All rules sit inside one When block, so they run
 * only when the model's runtime type is exactly CustomerResource. Name, Type and PersonId are
 * required. Size, Link, FileId, Category, Source and UniqueId are checked only when they are
 * non-empty. A separate rule on Name checks the current user through the injected security context
 * and ignores the Name value.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX;
using System;

namespace TagValidators
{
    public class IsACustomerResource : ITagSpecificValidator<CustomerResource>
    {
        #region Constructor
        public IsACustomerResource(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // The check compares types exactly, so an instance of a subclass skips every rule and
            // Validate reports it as valid.
            When(model => model.GetType() == typeof(CustomerResource), () =>
            {
                // This is a separate rule from the Name chain below, so Stop does not link them,
                // and a logged-out user with an empty Name gets both messages.
                RuleFor(model => model.Name)
                    .Cascade(CascadeMode.Stop)
                    .Must(IsLoginUser).WithMessage("YOU_ARE_NOT_LOGGED_IN");

                // Stop halts the chain at the first failure: a null Name reports only
                // ERR_MSG_REQUIRED, never the string or length messages.
                RuleFor(p => p.Name)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                    .Must(ValidatorHelpers.IsLengthMaxFiveHundred).WithMessage("ERR_MSG_MAX_LENGTH_FIVE_HUNDRED");

                RuleFor(p => p.Type)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                    .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");

                // PersonId has no length checks; after the presence and string checks it must
                // parse as a GUID.
                RuleFor(p => p.PersonId)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_GUID_STRING");

                // AllValidators puts the condition on every check in the chain, so a null or ""
                // Size is skipped entirely and never reaches IsLengthMinOne.
                RuleFor(p => p.Size)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                    .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                    .When(p => !String.IsNullOrEmpty(p.Size), ApplyConditionTo.AllValidators);

                // Link has no length limit here, only the string and site-URL checks, and only
                // when it is non-empty.
                RuleFor(p => p.Link)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsValidSiteUrl).WithMessage("ERR_MSG_SITE_URL")
                    .When(p => !String.IsNullOrEmpty(p.Link), ApplyConditionTo.AllValidators);

                RuleFor(p => p.FileId)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_GUID_STRING")
                    .When(p => !String.IsNullOrEmpty(p.FileId), ApplyConditionTo.AllValidators);

                RuleFor(p => p.Category)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                    .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                    .When(p => !String.IsNullOrEmpty(p.Category), ApplyConditionTo.AllValidators);

                RuleFor(p => p.Source)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                    .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                    .When(p => !String.IsNullOrEmpty(p.Source), ApplyConditionTo.AllValidators);

                RuleFor(p => p.UniqueId)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                    .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                    .When(p => !String.IsNullOrEmpty(p.UniqueId), ApplyConditionTo.AllValidators);
            });
        }
        #endregion

        private readonly IValidationRepository validationRepository;
        /// <summary>
        /// The provider is queried on each validation rather than at construction, so each Validate
        /// call sees the security context current at that time.
        /// </summary>
        private readonly ISecurityContextProvider siteToken;

        #region ExtendedValidationMethods
        /// <summary>
        /// The signature matches the (model, property value) predicate form of Must; both arguments
        /// are ignored and only whether UserId is non-null decides the result.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Failures come back in the returned result rather than as an exception, so callers must
        /// inspect IsValid.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(CustomerResource entity)
        {
            return Validate(entity);
        }
        #endregion
    }
}
