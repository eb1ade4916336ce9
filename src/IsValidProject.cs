/*
 * Validates a Project with FluentValidation rules declared in the constructor: the current user
 * must be logged in, and the project and client names must be present and at most 50 characters.
 * IsSatisfiedby runs every declared rule through Validate and returns the collected failures, so a
 * caller receives all broken rules at once rather than only the first. The login check reads the
 * injected security context each time validation runs, not when the validator is built.
 */
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;
using System.Linq;

namespace TagValidators
{
    public class IsValidProject : ITagSpecificValidator<Project>
    {
        private readonly IValidationRepository _validationRepository;
        private readonly ISecurityContextProvider _siteToken;
        private readonly IRepository repository;
        public IsValidProject(IValidationRepository validationRepository, ISecurityContextProvider siteToken, IRepository repo)
        {
            _validationRepository = validationRepository;
            _siteToken = siteToken;
            repository = repo;


            // The login check is attached to ProjectName, so its failure is reported under that
            // property. CascadeMode.Stop affects only this rule chain, so the name rules below
            // still run even when no user is logged in.
            RuleFor(model => model.ProjectName)
                .Cascade(CascadeMode.Stop)
                .Must(IsLoginUser)
                .WithMessage("You are not LoggedIn user (IsValidProject)");

            RuleFor(model => model.ProjectName)
                .NotEmpty()
                .NotNull()
                .WithMessage("Project name require (IsValidProject)");

            RuleFor(model => model.ClientName)
                .NotEmpty()
                .NotNull()
                .WithMessage("ClientName name require (IsValidProject)");

            // A null name passes here, so a missing value reports only the required-name failure;
            // 50 characters pass and 51 fail.
            RuleFor(model => model.ProjectName)
                .Must(name => name == null || name.Length <= 50)
                .WithMessage("Project name length should not be greater than 50");

            RuleFor(model => model.ClientName)
                .Must(name => name == null || name.Length <= 50)
                .WithMessage("Client name length should not be greater than 50");
        }

        /// <summary>
        /// Both arguments are ignored, and the result depends only on whether the current security
        /// context carries a user id. For example, a context whose UserId is null fails.
        /// </summary>
        private bool IsLoginUser(ObvaRen.Genesis.Framework.PDS.Entity.EntityBase arg1, string arg2)
        {
            return _siteToken.GetSecurityContext().UserId != null;
        }

        /// <summary>
        /// Delegates to the inherited Validate, which evaluates the constructor's rules in
        /// declaration order.
        /// </summary>
        public override ValidationResult IsSatisfiedby(Project entity)
        {
            return Validate(entity);
        }

        private bool IsValidTimeDuration(Project project)
        {


            var sites = repository.GetItems<ProjectSite>(s => s.ProjectId == project.ItemId).ToList();

            if (sites != null && sites.Count > 0)
            {
                foreach (var site in sites)
                {
                    // Check if the project site's start date is before the project's start date
                    if (site.StartDate < project.StartDate)
                    {
                        return false;
                    }
                    // Check if the project site's end date is after the project's end date
                    if (site.EndDate > project.EndDate)
                    {
                        return false;
                    }
                }
            }

            // If all project sites are within the project's time duration, return true
            return true;
        }
    }
}
