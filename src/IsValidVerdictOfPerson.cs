using System.Linq;
using FluentValidation;
using FluentValidation.Results;
using Dalsalix.Ecap.Entities.PrimaryEntities.PELROMEX;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    /// <summary>
    /// Accepts a Connection only when its parent is an existing Person and its child is a Verdict
    /// tagged "Is-Valid-Verdict".
    /// </summary>
    public class IsValidVerdictOfPerson : ITagSpecificValidator
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public IsValidVerdictOfPerson(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            // Exact type match, so subclasses of Connection skip both rules and pass.
            When(model => model.GetType() == typeof(Connection), () =>
            {
                // Parent and child are checked independently, so a bad link can report both
                // messages at once.
                RuleFor(model => ((Connection)model).ParentEntityID).Cascade(CascadeMode.Stop).Must(IsParentExists).WithMessage("Invalid Parent");
                RuleFor(model => ((Connection)model).ChildEntityID).Cascade(CascadeMode.Stop).Must(IsChildExits).WithMessage("Invalid Child");
            });
        }
        /// <summary>
        /// A missing person counts as an invalid parent.
        /// </summary>
        private bool IsParentExists(string parentEntityID)
        {
            var person = validationRepository.GetFullItemById(parentEntityID, "Person", typeof(Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService.Person));

            return person != null;
        }
        private bool IsChildExits(string childEntityID)
        {
            // The cast throws if the repository returns something other than a Verdict for this
            // id.
            Verdict? verdict = (Verdict)validationRepository.GetFullItemById(childEntityID, nameof(Verdict), typeof(Verdict));

            if (verdict == null || verdict.Tags == null) { return false; }
            return verdict.Tags.Contains("Is-Valid-Verdict");
        }
        public override ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return Validate(entity);
        }
    }
}
