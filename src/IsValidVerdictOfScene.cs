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
    /// Accepts a Connection only when its parent is a Tournament tagged "Is-Valid-Tournament" and
    /// its child is a GameTeam tagged "Is-Valid-Team".
    /// </summary>
    public class IsValidVerdictOfScene : ITagSpecificValidator
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public IsValidVerdictOfScene(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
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
        /// A missing tournament or a null tag list both count as an invalid parent.
        /// </summary>
        private bool IsParentExists(string parentEntityID)
        {
            // The cast throws if the repository returns something other than a Tournament for this
            // id.
            Tournament? tournament = (Tournament)validationRepository.GetFullItemById(parentEntityID, nameof(Tournament), typeof(Tournament));

            if (tournament == null || tournament.Tags == null) { return false; }
            return tournament.Tags.Contains("Is-Valid-Tournament");
        }
        private bool IsChildExits(string childEntityID)
        {
            // The cast throws if the repository returns something other than a GameTeam for this
            // id.
            GameTeam? team = (GameTeam)validationRepository.GetFullItemById(childEntityID, nameof(GameTeam), typeof(GameTeam));

            if (team == null || team.Tags == null) { return false; }
            return team.Tags.Contains("Is-Valid-Team");
        }
        public override ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return Validate(entity);
        }
    }
}
