/*
 * Validates SnApplication entities and also checks that a user is logged in. That check is
 * attached to ItemId. Several string fields are required and some have minimum lengths, and
 * CustomerId gets a GUID check. The same exact-type guard as the announcement validator decides
 * whether any rule runs. IsLoginUser reads the security context each time validation runs, not at
 * construction, so the outcome depends on the caller's context.
 */
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Zalvalor.Entities.PrimaryEntities.SLSN;
using System.Security.Cryptography;


namespace TagValidators
{
    public class IsASnApplication : ITagSpecificValidator<SnApplication>
    {

        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsASnApplication(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            When(model => model.GetType() == typeof(SnApplication), () =>
            {


                // The ItemId value itself is never examined. The rule fails when the current
                // context has no UserId, and the failure is reported under ItemId.
                RuleFor(model => model.ItemId)
                .Cascade(CascadeMode.Stop)
                .Must(IsLoginUser).WithMessage("YOU_ARE_NOT_LOGGED_IN");


                // The rule has no When guard, so an empty Title still passes through IsValid. The
                // checks run in order: required, then string, then at least five characters, and
                // only the first failure is reported.
                RuleFor(p => p.Title)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                .Must(ValidatorHelpers.IsLengthMinFive).WithMessage("ERR_MSG_MIN_LENGTH_FIVE");

                RuleFor(p => p.Customer)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING");

                // CustomerId is checked only by IsValidGuid, and a failure is reported with the
                // required message.
                RuleFor(p => p.CustomerId)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_REQUIRED");


                RuleFor(p => p.AdvisorName)
               .Cascade(CascadeMode.Stop)
               .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
               .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING");

                // Status uses the same required-then-string chain as Title, with a minimum length
                // of three.
                RuleFor(p => p.Status)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                .Must(ValidatorHelpers.IsLengthMinThree).WithMessage("ERR_MSG_MIN_LENGTH_THREE");
            });

        }


        /// <summary>
        /// The (EntityBase, string) signature fits the Must overload that receives the root object
        /// and the property value; both arguments are ignored. The method returns true only when
        /// the fetched security context has a non-null UserId.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            if (siteToken.GetSecurityContext().UserId != null)
                return true;

            return false;
        }

        /// <summary>
        /// Runs the constructor's rules against entity, including the login check, and returns
        /// their ValidationResult.
        /// </summary>
        public override ValidationResult IsSatisfiedby(SnApplication entity)
        {
            return this.Validate(entity);
        }

    }
}
