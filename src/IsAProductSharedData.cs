/*
 * Checks a ProductSharedData entity with FluentValidation rules that the constructor sets up once.
 * Callers go through IsSatisfiedby, which runs every rule and returns the collected failures as
 * message keys. Four fields are required and four text fields are checked only when they are
 * non-empty. A login check reads the current user from the security context on each run.
 */
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX;
using ObvaRen.Genesis.Framework.Infrastructure;

namespace TagValidators
{
    public class IsAProductSharedData : ITagSpecificValidator<ProductSharedData>
    {
        private readonly IValidationRepository validationRepository;
        /// <summary>
        /// Supplies the security context whose UserId decides the login rule; it is read at each
        /// validation, not once at construction.
        /// </summary>
        private readonly ISecurityContextProvider siteToken;

        public IsAProductSharedData(IValidationRepository validationRepository, 
            ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            // Uses an exact type match, so an instance of a subclass of ProductSharedData skips
            // every rule below and passes.
            When(model => model.GetType() == typeof(ProductSharedData), () =>
            {
                // The ProductId value is ignored here, since IsLoginUser only checks the user.
                // Because this rule is separate from the next one, a missing user and a bad
                // ProductId can both be reported.
                RuleFor(model => model.ProductId)
                    .Cascade(CascadeMode.Stop)
                    .Must(IsLoginUser)
                    .WithMessage("YOU_ARE_NOT_LOGGED_IN");

                // With CascadeMode.Stop, the first failing Must ends this chain. For example, if
                // IsValid fails, IsString and IsValidGuid do not run and only ERR_MSG_REQUIRED is
                // reported.
                RuleFor(p => p.ProductId)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_GUID_STRING");

                RuleFor(p => p.ProductName)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsLengthMinTwo).WithMessage("ERR_MSG_MIN_LENGTH_TWO");

                RuleFor(p => p.PartnerId)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_GUID_STRING");

                RuleFor(p => p.PartnerName)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsLengthMinTwo).WithMessage("ERR_MSG_MIN_LENGTH_TWO");

                // A null or empty MarketName is accepted as absent, and no required check applies.
                // Any other value must pass both checks below. The same pattern holds for the next
                // three fields.
                When(p => !string.IsNullOrEmpty(p.MarketName), () =>
                {
                    RuleFor(p => p.MarketName)
                        .Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                        .Must(ValidatorHelpers.IsLengthMinTwo).WithMessage("ERR_MSG_MIN_LENGTH_TWO");
                });

                When(p => !string.IsNullOrEmpty(p.MarketTag), () =>
                {
                    RuleFor(p => p.MarketTag)
                        .Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                        .Must(ValidatorHelpers.IsLengthMinTwo).WithMessage("ERR_MSG_MIN_LENGTH_TWO");
                });

                When(p => !string.IsNullOrEmpty(p.ProductCategory), () =>
                {
                    RuleFor(p => p.ProductCategory)
                        .Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                        .Must(ValidatorHelpers.IsLengthMinTwo).WithMessage("ERR_MSG_MIN_LENGTH_TWO");
                });

                When(p => !string.IsNullOrEmpty(p.ProductSubCategory), () =>
                {
                    RuleFor(p => p.ProductSubCategory)
                        .Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                        .Must(ValidatorHelpers.IsLengthMinTwo).WithMessage("ERR_MSG_MIN_LENGTH_TWO");
                });
            });
        }

        /// <summary>
        /// Uses the (entity, property value) overload of Must, but both arguments go unused.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return this.siteToken.GetSecurityContext().UserId != null;
        }

        /// <summary>
        /// Runs all rules through Validate and returns the result as is. An empty error list means
        /// the entity passed.
        /// </summary>
        public override ValidationResult IsSatisfiedby(ProductSharedData entity)
        {
            return Validate(entity);
        }
    }
}
