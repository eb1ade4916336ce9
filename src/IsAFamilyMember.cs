/*
 * Checks a family member record with FluentValidation. The constructor keeps its dependencies and
 * registers the field rules from InternalValidate behind a runtime type condition. IsSatisfiedby
 * runs those rules through Validate and returns the result, whose errors are message codes.
 */
using FluentValidation;
using Microsoft.Extensions.Logging;
using Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsAFamilyMember: ITagSpecificValidator<FamilyMember>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsAFamilyMember(IValidationRepository validationRepository,
            ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // The rules exist only inside this condition, so they run only when the model's
            // runtime type is exactly FamilyMember. An instance of a subclass gets no field checks
            // at all.
            When(model => model.GetType() == typeof(FamilyMember), InternalValidate);
        }


        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            // True whenever the current security context carries a user id. Neither parameter is
            // read.
            return siteToken.GetSecurityContext().UserId != null;
        }

        
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(FamilyMember entity)
        {
            // Validate evaluates whatever the constructor registered, so the type condition there
            // decides whether any field is checked.
            return Validate(entity);
        }

        /// <summary>
        /// Cascade Stop makes each property report only its first failing check, and a trailing
        /// When guards every check before it in the chain. An empty Email or PhoneNumber skips its
        /// rules. A PhoneNumber failing the format check never reaches the 17 limit. Dialcode is
        /// required only once PhoneNumber is set. A null FileIds skips both array checks. Name,
        /// Relation and Gender carry no condition.
        /// </summary>
        private void InternalValidate()
        {
            //Email
            RuleFor(p => p.Email).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                .Must(ValidatorHelpers.IsValidEmail).WithMessage("ERR_MSG_EMAIL").When(p => !string.IsNullOrEmpty(p.Email));
                
            //DateOfBirth
            RuleFor(p => p.DateOfBirth).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidDateTime)
                .WithMessage("ERR_MSG_INVALID_DATE").When(p => p.DateOfBirth != null);

            //Name
            RuleFor(p => p.Name).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR");

            //Relation
            RuleFor(p => p.Relation).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");

            //Gender
            RuleFor(p => p.Gender).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");

            //ImageId
            RuleFor(p => p.ImageId).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_INVALID_ID")
                .When(p => !string.IsNullOrEmpty(p.ImageId));

            //PhoneNumber
            RuleFor(p => p.PhoneNumber).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidPhoneNumber).WithMessage("ERR_MSG_INVALID_PHONE_NUMBER")
              .Must((p, context) => DataValidationHelper.IsLengthUpToMax(p.PhoneNumber, 17)).WithMessage("ERR_MSG_MAX_LENGTH_SEVENTEEN").When(p => !string.IsNullOrEmpty(p.PhoneNumber));

            //Dialcode
            RuleFor(p => p.Dialcode).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED").When(p => !string.IsNullOrEmpty(p.PhoneNumber));

            //FileIds
            RuleFor(p => p.FileIds).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidArray).WithMessage("ERR_MSG_ARRAY").Must(ValidatorHelpers.IsValidGuidArray)
                .WithMessage("ERR_MSG_GUID_ARRAY").When(p => p.FileIds != null);
        }
    }
}
