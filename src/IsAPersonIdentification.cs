/*
 * Validates a person identification record. The constructor registers rules that require a
 * logged-in user and a Type, PersonId and IdentificationNo that each pass their required and
 * string checks, followed by a minimum-length or GUID check. IssuedDate, IssuedPlace, ValidityDate
 * and FileId are checked only when present. The login check reads the current user from the
 * security context given to the constructor. IsSatisfiedby runs all the rules on one record and
 * returns each failure with its message key.
 */
using System;
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsAPersonIdentification : ITagSpecificValidator<Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX.PersonIdentification>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public IsAPersonIdentification(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // The exact type comparison means a derived type matches no rule at all.
            When(model => model.GetType() == typeof(Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX.PersonIdentification), () => {
// The login rule ignores the Type value and only borrows the property to report against.
RuleFor(model => model.Type).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("YOU_ARE_NOT_LOGGED_IN");
RuleFor(p => p.Type).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED").Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE");
RuleFor(p => p.PersonId).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED").Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_GUID_STRING");
RuleFor(p => p.IdentificationNo).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED").Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE");
// With AllValidators, the HasValue condition guards the whole chain, so a null IssuedDate makes
// the field optional and produces no error.
RuleFor(p => p.IssuedDate).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_VALID_DATE").When(p => p.IssuedDate.HasValue, ApplyConditionTo.AllValidators);
// A null or "" IssuedPlace produces no error. Any other value goes to IsString and then
// IsLengthMinTwo, and the chain stops at the first failure.
RuleFor(p => p.IssuedPlace).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthMinTwo).WithMessage("ERR_MSG_MIN_LENGTH_TWO").When(p => !String.IsNullOrEmpty(p.IssuedPlace), ApplyConditionTo.AllValidators);
RuleFor(p => p.ValidityDate).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_VALID_DATE").When(p => p.ValidityDate.HasValue, ApplyConditionTo.AllValidators);
// A null FileId skips both checks. Otherwise the array check runs first, so the per-element GUID
// check only sees a value that passed it.
RuleFor(p => p.FileId).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidArray).WithMessage("ERR_MSG_ARRAY").Must(ValidatorHelpers.IsValidGuidArray).WithMessage("ERR_MSG_GUID_ARRAY").When(p => p.FileId != null, ApplyConditionTo.AllValidators);

            });
        }
        /// <summary>
        /// Both arguments are unused, so the result depends only on whether the security context
        /// carries a UserId. It is the same whichever property the rule is attached to.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX.PersonIdentification entity)
        {
            return Validate(entity);
        }
    }
}
