/*
 * Validates a ProjectSite with FluentValidation rules set up in the constructor. It requires a
 * logged-in user, a non-empty site name, city, zip and address, a site name of at most 50
 * characters and an address of at most 256. IsSatisfiedby runs all rules through Validate, so one
 * call reports every failed field together. Login status comes from the injected security context
 * at the moment validation runs.
 */
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;

namespace TagValidators
{
    public class IsValidProjectSite : ITagSpecificValidator<ProjectSite>
    {
        private readonly IValidationRepository _validationRepository;
        private readonly ISecurityContextProvider _siteToken;
        private readonly IRepository repository;
        public IsValidProjectSite(IValidationRepository validationRepository, ISecurityContextProvider siteToken, IRepository repo)
        {
            _validationRepository = validationRepository;
            _siteToken = siteToken;
            repository = repo;

            // Hooking the login check onto SiteName means its failure appears under that property.
            // The Stop cascade does not suppress the field rules that follow.
            RuleFor(model => model.SiteName)
                .Cascade(CascadeMode.Stop)
                .Must(IsLoginUser)
                .WithMessage("You are not LoggedIn user (IsValidProjectSite)");

            RuleFor(model => model.SiteName)
                .NotEmpty()
                .NotNull()
                .WithMessage("Site name require (IsValidProjectSite)");

            RuleFor(model => model.City)
                .NotEmpty()
                .NotNull()
                .WithMessage("City require (IsValidProjectSite)");

            // Zip is checked only for presence; no format or length rule applies to it here.
            RuleFor(model => model.Zip)
                .NotEmpty()
                .NotNull()
                .WithMessage("Zip require (IsValidProjectSite)");

            RuleFor(model => model.SiteAddress)
                .NotEmpty()
                .NotNull()
                .WithMessage("site address require (IsValidProjectSite)");

            // Null passes, so a missing name yields only the required failure; 50 characters pass
            // and 51 fail.
            RuleFor(model => model.SiteName)
                .Must(siteName => siteName == null || siteName.Length <= 50)
                .WithMessage("Site name length should not be greater than 50");

            // Same null handling as the name limit but with a 256-character ceiling, so a
            // 257-character address fails.
            RuleFor(model => model.SiteAddress)
               .Must(address => address == null || address.Length <= 256)
               .WithMessage("Address length should not be greater than 256");
        }


        /// <summary>
        /// The arguments are unused, and the check passes only when the security context reports a
        /// non-null UserId.
        /// </summary>
        private bool IsLoginUser(ObvaRen.Genesis.Framework.PDS.Entity.EntityBase arg1, string arg2)
        {
            return _siteToken.GetSecurityContext().UserId != null;
        }

        /// <summary>
        /// Delegates to the inherited Validate, collecting failures from all rules declared in the
        /// constructor.
        /// </summary>
        public override ValidationResult IsSatisfiedby(ProjectSite entity)
        {
            return Validate(entity);
        }

        private bool IsValidTimeDuration(ProjectSite site)
        {


            var project = repository.GetItem<Project>(p => p.ItemId == site.ProjectId);

            if(project != null)
            {
                // Check if the project site's start date is before the project's start date
                if (project.StartDate > site.StartDate)
                {
                    return false;
                }
                // Check if the project site's end date is after the project's end date
                if (project.EndDate < site.EndDate)
                {
                    return false;
                }
            }

            return true;

        }
    }
}
