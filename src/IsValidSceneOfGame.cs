/*
 * Checks that a Connection links a tagged Game parent to a tagged Scene child. The two rules apply
 * only when the entity's runtime type is exactly Connection. IsParentExists loads ParentEntityID
 * as a Game, and IsChildExits loads ChildEntityID as a Scene. A failure reports "Invalid Parent"
 * or "Invalid Child". Entities of any other type, including Connection subclasses, skip both rules
 * and pass.
 */
using System.Linq;
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.PELROMEX;

namespace TagValidators
{
    public class IsValidSceneOfGame : ITagSpecificValidator
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public IsValidSceneOfGame(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            When(model => model.GetType() == typeof(Connection), () =>
            {
                RuleFor(model => ((Connection)model).ParentEntityID).Cascade(CascadeMode.Stop).Must(IsParentExists).WithMessage("Invalid Parent");
                RuleFor(model => ((Connection)model).ChildEntityID).Cascade(CascadeMode.Stop).Must(IsChildExits).WithMessage("Invalid Child");
            });
        }
        private bool IsParentExists(string parentEntityID)
        {
            // The cast throws if the repository returns something other than a Game. A null item
            // or a null Tags collection fails the check, as does a Game whose tags lack
            // "Is-Valid-Game".
            Game? game = (Game)validationRepository.GetFullItemById(parentEntityID, nameof(Game), typeof(Game));

            if (game == null || game.Tags == null) { return false; }
            return game.Tags.Contains("Is-Valid-Game");
        }
        private bool IsChildExits(string childEntityID)
        {
            Scene? scene = (Scene)validationRepository.GetFullItemById(childEntityID, nameof(Scene), typeof(Scene));

            if (scene == null || scene.Tags == null) { return false; }
            return scene.Tags.Contains("Is-Valid-Scene");
        }
        public override ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return Validate(entity);
        }
    }
}
