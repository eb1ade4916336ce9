/*
 * Rejects a Tournament whose Name is null, empty or only whitespace, and reports the message
 * "PELROMEX.TOURNAMENT.INVALID". The rule applies only when the runtime type is exactly
 * Tournament, and anything else passes with no errors.
 */
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.PELROMEX;

namespace TagValidators
{
    public class IsValidTournament : ITagSpecificValidator
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public IsValidTournament(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            When(model => model.GetType() == typeof(Tournament), () =>
            {
                RuleFor(model => ((Tournament)model).Name).Cascade(CascadeMode.Stop).Must(IsNotEmpty).WithMessage("PELROMEX.TOURNAMENT.INVALID");
            });
        }
        /// <summary>
        /// This has the same shape as the other IsNotEmpty checks: null, "" and "\t" fail, while
        /// "Cup" passes.
        /// </summary>
        private bool IsNotEmpty(string arg) { return !string.IsNullOrWhiteSpace(arg); }
        public override ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return Validate(entity);
        }
    }
}
