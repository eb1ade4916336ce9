using FluentValidation;
using FluentValidation.Results;
using Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using TagValidators;

namespace TagValidators
{
    /// <summary>
    /// Validates a Resource with FluentValidation rules set up in the constructor; the rules check
    /// that a user is logged in, that Type and Name are present, and the format of the optional
    /// fields.
    /// </summary>
    public class IsAResource : ITagSpecificValidator<Resource>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsAResource(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            // The rules run only when the runtime type is exactly Resource, so an instance of a
            // derived type gets none of these checks and passes them.
            When(model => model.GetType() == typeof(Resource), () =>
            {
                // This is a separate rule from the Name checks below, so an anonymous request with
                // an empty Name reports both YOU_ARE_NOT_LOGGED_IN and ERR_MSG_REQUIRED.
                RuleFor(model => model.Name).Cascade(CascadeMode.Stop).Must(IsLoginUser)
                    .WithMessage("YOU_ARE_NOT_LOGGED_IN");
                // With Cascade Stop, the first failing check ends the chain, so a null Type
                // reports only ERR_MSG_REQUIRED.
                RuleFor(p => p.Type)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE");
                RuleFor(p => p.Name)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE");
                // The trailing When covers every check in this chain, so a null or empty ProductId
                // skips all of them; the same holds for Link, FileId, Size and Category.
                RuleFor(p => p.ProductId)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_GUID_STRING").When(p => !string.IsNullOrEmpty(p.ProductId));
                RuleFor(p => p.Link)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsValidSiteUrl).WithMessage("ERR_MSG_SITE_URL").When(p => !string.IsNullOrEmpty(p.Link));
                RuleFor(p => p.FileId)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_GUID_STRING").When(p => !string.IsNullOrEmpty(p.FileId));
                RuleFor(p => p.Size)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").When(p => !string.IsNullOrEmpty(p.Size));
                RuleFor(p => p.Category)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").When(p => !string.IsNullOrEmpty(p.Category));
            });
        }

        /// <summary>
        /// Both arguments are ignored; the result depends only on whether the current security
        /// context has a non-null UserId.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }

        /// <summary>
        /// Runs every rule above and returns all failures together; callers read IsValid and Errors
        /// from the result.
        /// </summary>
        public override ValidationResult IsSatisfiedby(Resource entity)
        {
            return Validate(entity);
        }
    }
}
