/*
 * Validates a LeanDocument by requiring a signed-in user and non-null, non-empty FileName,
 * ProjectName and SiteName. Every rule is registered in the constructor, and IsSatisfiedby
 * evaluates them all through Validate. A missing field produces a message naming the field and
 * this validator.
 */
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsValidLeanDocument : ITagSpecificValidator<LeanDocument>
    {
        private readonly IValidationRepository _validationRepository;
        private readonly ISecurityContextProvider _siteToken;
        public IsValidLeanDocument(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this._validationRepository = validationRepository;
            _siteToken = siteToken;
            // The value passed in is ignored, so this rule fails only when the security context's
            // UserId is null, even if FileId is empty.
            RuleFor(model => model.FileId).Cascade(CascadeMode.Stop)
                .Must(IsLoginUser).WithMessage("You are not LoggedIn user (IsValidLeanDocument)");
            // Stop makes a null FileName fail only at NotNull. The message that follows belongs to
            // NotEmpty, so it is shown only for an empty name.
            RuleFor(model => model.FileName).Cascade(CascadeMode.Stop).NotNull().NotEmpty()
                .WithMessage("FileName require (IsValidLeanDocument)");
            RuleFor(model => model.ProjectName).Cascade(CascadeMode.Stop).NotNull().NotEmpty()
                .WithMessage("ProjectName require (IsValidLeanDocument)");
            RuleFor(model => model.SiteName).Cascade(CascadeMode.Stop).NotNull().NotEmpty()
                .WithMessage("SiteName require (IsValidLeanDocument)");
        }
        /// <summary>
        /// Neither argument is read. The answer comes solely from the security context at the
        /// moment validation runs.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return _siteToken.GetSecurityContext().UserId != null;
        }
        /// <summary>
        /// Returns the result of Validate, which holds every failure found instead of throwing.
        /// </summary>
        public override ValidationResult IsSatisfiedby(LeanDocument entity)
        {
            return Validate(entity);
        }
    }
}
