/*
 * Checks a LeanDocument before it is accepted. The constructor registers one rule that requires a
 * signed-in user and three rules that require FileName, ProjectName and SiteName to be non-null
 * and non-empty. IsSatisfiedby runs these rules through Validate, and each rule chain stops at its
 * first failing check.
 */
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsValidBimDocument : ITagSpecificValidator<LeanDocument>
    {
        private readonly IValidationRepository _validationRepository;
        private readonly ISecurityContextProvider _siteToken;
        public IsValidBimDocument(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this._validationRepository = validationRepository;
            _siteToken = siteToken;
            // IsLoginUser ignores both FileId and the root object, so this rule fails only when
            // the security context has no UserId, whatever the document holds.
            RuleFor(model => model.FileId).Cascade(CascadeMode.Stop)
                .Must(IsLoginUser).WithMessage("You are not LoggedIn user (IsValidBimDocument)");
            // With Stop, a null FileName fails at NotNull alone. The message below is attached to
            // NotEmpty, so only an empty value reports it.
            RuleFor(model => model.FileName).Cascade(CascadeMode.Stop).NotNull().NotEmpty()
                .WithMessage("FileName require (IsValidBimDocument)");
            RuleFor(model => model.ProjectName).Cascade(CascadeMode.Stop).NotNull().NotEmpty()
                .WithMessage("ProjectName require (IsValidBimDocument)");
            RuleFor(model => model.SiteName).Cascade(CascadeMode.Stop).NotNull().NotEmpty()
                .WithMessage("SiteName require (IsValidBimDocument)");
        }
        /// <summary>
        /// Both arguments are unused. The security context is read each time validation runs, not
        /// once at construction.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return _siteToken.GetSecurityContext().UserId != null;
        }
        /// <summary>
        /// Returns the ValidationResult from Validate, which carries the failures instead of
        /// throwing them.
        /// </summary>
        public override ValidationResult IsSatisfiedby(LeanDocument entity)
        {
            return Validate(entity);
        }
    }
}
