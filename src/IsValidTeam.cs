/*
 * Rejects a GameTeam whose TeamName is null, empty or only whitespace, and reports the message
 * "PELROMEX.TEAM.INVALID". Because of the exact-type check, other entities, including GameTeam
 * subclasses, pass with no errors. IsSatisfiedby just runs these rules.
 */
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.PELROMEX;

namespace TagValidators
{
    public class IsValidTeam : ITagSpecificValidator
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public IsValidTeam(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            When(model => model.GetType() == typeof(GameTeam), () =>
            {
                RuleFor(model => ((GameTeam)model).TeamName).Cascade(CascadeMode.Stop).Must(IsNotEmpty).WithMessage("PELROMEX.TEAM.INVALID");
            });
        }
        /// <summary>
        /// Example: null, "" and "   " fail, while " Red " passes because it holds a non-space
        /// character.
        /// </summary>
        private bool IsNotEmpty(string arg) { return !string.IsNullOrWhiteSpace(arg); }
        public override ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return Validate(entity);
        }
    }
}
